/*
 * One tile of the mission map's background for a given area number. Init parents the tile, stacks
 * it vertically by area and scatters the given planet transforms at random. When the area has
 * symbol objects, Init also loads a background texture and places animations and symbols for one
 * of two area types. Clear removes the random and symbol content so the tile can be filled again,
 * and the parallax methods forward resets and offsets to every ParallaxObject child.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Linq;
using System.Collections.Generic;
using UniRx;
using DRADELOR.Mixin;
using DRADELOR.Master;

namespace DRADELOR.MissionMap
{
    public class ParallaxStageBackground : MonoBehaviour, IDisposable, InjectSetParent
    {
        /// <summary>
        /// Height of one area tile in local units; area N sits at (N - 1) * 1024, so area 3 is at y
        /// 2048.
        /// </summary>
        public const int BackgroundHeight = 1024;

        [SerializeField]
        private Transform backgroundParent;
        [SerializeField]
        private Transform randomObjectParent;
        [SerializeField]
        private Transform symbolObjectParent;
        [SerializeField]
        private Transform regularAnimationParent;
        [SerializeField]
        private GameObject underOffset;
        [SerializeField]
        private GameObject upperOffset;

        public void Dispose()
        {
            
        }

        public void Clear()
        {
            NGUITools.DestroyChildren(randomObjectParent);

            var symbolPositions = symbolObjectParent.GetComponentsInChildren<SymbolObjectPosition>();
            foreach(var v in symbolPositions) v.Clear();
        }

        public void Init(int areaNo, Transform parent, Transform[] randomPlanets, IEnumerable<QuestNormalMapObject> symbolObjects)
        {
            this.SetParentObject(parent, transform); 
            // The lower offset object is shown only for the first area.
            underOffset.SetActive(areaNo == 1);
            var offset = BackgroundHeight * (areaNo - 1);

            transform.localPosition = new Vector3(transform.localPosition.x, offset, transform.localPosition.z);

            // Alternates between 2 and 1: odd areas give 2 (3 % 2 + 1), even areas give 1.
            var areaType = areaNo % 2 + 1;

            // Planets are placed before the early return, so an area without symbol objects still
            // gets them but no background texture, animations or symbols.
            Place(randomObjectParent, randomPlanets);

            if (!symbolObjects.Any()) return;

            //　エリアの背景をセット
            Assets.LoadFromAssetBundleAsync<Texture>(Path.ToMissionMapBackground(areaType), this, useAssetBundleCache: true)
                .Subscribe(tex => backgroundParent.GetComponent<UITexture>().mainTexture = tex)
                .AddTo(this);
            PlaceRegularAnimation(areaType);
            PlaceSymbolObject(symbolObjectParent, symbolObjects);
        }


        public void MirrorHorizontal(Transform origTransform)
        {
            // Uses the given transform's scale rather than the current one, so calling it twice
            // does not flip the tile back.
            backgroundParent.localScale =
                new Vector3(-1 * origTransform.localScale.x, origTransform.localScale.y, origTransform.localScale.z);
        }

        public void MirrorVertical(Transform origTransform)
        {
            backgroundParent.localScale =
                new Vector3(origTransform.localScale.x, origTransform.localScale.y * (-1), origTransform.localScale.z);
        }


        /// <summary>
        /// This parameter receives the area type (1 or 2), not the area number, so
        /// RegularAnimationObject sees even for odd areas.
        /// </summary>
        void PlaceRegularAnimation(int areaType)
        {
            var objects = regularAnimationParent.GetComponentsInChildren<RegularAnimationObject>();
            foreach (RegularAnimationObject obj in objects) obj.Init(areaType);
        }

        void Place(Transform parent, Transform[] objects)
        {
            foreach(var obj in objects)
            {
                // Each object is reparented and placed at random in x -900..900 and y -500..500
                // with unit scale; the given transforms themselves move.
                obj.parent = parent;
                var x = UnityEngine.Random.Range(-900f, 900f);
                var y = UnityEngine.Random.Range(-500f, 500f);
                obj.transform.localPosition = new Vector2(x,y);
                obj.transform.localScale = Vector3.one;
            }
        }

        void PlaceSymbolObject(Transform parent, IEnumerable<QuestNormalMapObject> objects)
        {
            var positions = parent.GetComponentsInChildren<SymbolObjectPosition>();

            foreach(var obj in objects)
            {
                var targetPosition = obj.positionNo;
                // Single throws if no slot, or more than one, has the requested position number.
                var posObj = positions.Single(s => s.SymbolNo == targetPosition);
                posObj.transform.parent = parent;
                posObj.Draw(obj);
            }
        }
        //オブジェクトの座標を再配置する
        public void resetChildrenObjectPosition()
        {
            var objects = this.gameObject.GetComponentsInChildren<ParallaxObject>();
            foreach (var obj in objects)
            {
                obj.resetPosition();
            }
        }

        //各オブジェクトの変位を調整する
        public void animateChildrenObject(Vector2 delta)
        {
            var objects = this.gameObject.GetComponentsInChildren<ParallaxObject>();
            
            foreach (var obj in objects)
            {
                obj.move(delta); 
            }
        }
    }
}
