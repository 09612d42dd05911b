/*
 * Carries an operator's id, message and name for gacha effects. It resolves operator textures and
 * pilot cut-in prefabs from an id by filling the id into a path template.
 */
using System;
using UnityEngine;
using DRADELOR.DTO;
using DRADELOR.FSM;
namespace DRADELOR.GachaEffects
{
    public struct operator_effect
    {
        public int operator_id;
        public string message;
        public string name;
        public operator_effect(int operator_id, string message, string name)
        {
            this.operator_id = operator_id;
            this.message = message;
            this.name = name;
        }
    }
    public class OperatorEffectManager
    {
        static string pilotPrefabPath = "Prefabs/UI/Gacha/Pilot/{0}";
        static string operatorTexturePath = "TextureGachaOperator/{0}";

        public static Texture GetOperatorTextureById(int id)
        {
            var path = string.Format(operatorTexturePath, id.ToString());
            // For id 7 the path is TextureGachaOperator/7.
            return Assets.LoadFromAssetBundle<Texture>(path, null);
        }

        public static GachaPilot GetPilotCutinById(int id)
        {
            var path = string.Format(pilotPrefabPath, id.ToString());
            // Any exception during the load or instantiation yields null, as does a null instance,
            // so callers must handle a missing cut-in.
            try
            {
                var obj = GameObject.Instantiate(Assets.Load<GameObject>(path));

                if (obj == null)
                {
                    return null;
                }

                // Also null when the instantiated prefab has no GachaPilot component.
                return obj.GetComponent<GachaPilot>();
            }
            catch (System.Exception)
            {
                return null;
            }
           
        }

    }
}
