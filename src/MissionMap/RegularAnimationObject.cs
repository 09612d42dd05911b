/*
 * Spawns one animation prefab under itself when its configured spawn type matches the parity of
 * the area type it is given, with a scale chosen per parity.
 */
using UnityEngine;

namespace DRADELOR.MissionMap
{
    public class RegularAnimationObject : MonoBehaviour
    {
        [SerializeField]
        private AnimationObjectType animationObjectType;
        [SerializeField]
        private SpawnType spawnType;

        readonly Vector3 OddAreaNoScale = new Vector3(3,2,0);
        readonly Vector3 EvenAreaNoScale = new Vector3(2,2,0);

        public void Init (int areaType)
        {
            // Gets the area type (1 or 2) from ParallaxStageBackground, so even means type 2, which is
            // an odd area number.
            var isEven = (areaType % 2 == 0);
            // Area type 2, from odd area numbers such as 1 or 3, spawns EvenAreaNo objects, and
            // type 1 spawns OddAreaNo ones, so the enum names follow the type, not the area
            // number.
            if(isEven && spawnType == SpawnType.EvenAreaNo)
            {
                var animation =  buildAnimationObject();
                animation.transform.localScale = EvenAreaNoScale;
            }
            
            if(!isEven && spawnType == SpawnType.OddAreaNo)
            {
                var animation = buildAnimationObject();
                animation.transform.localScale = OddAreaNoScale;
            }
        }

        GameObject buildAnimationObject()
        {
            // Each matching Init call adds another instance under this object.
            var original = Assets.Load<GameObject>(Path.ToAnimationObject(animationObjectType));
            var instance = GameObject.Instantiate(original);
            instance.transform.parent = transform;
            instance.transform.localPosition = Vector3.zero;

            return instance;
        }
    }
}
