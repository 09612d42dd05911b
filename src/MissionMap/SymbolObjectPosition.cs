/*
 * Map anchor that loads a symbol prefab by id asynchronously and places an instance at its own
 * origin, scaled by a percentage; Clear removes all placed children.
 */
using DRADELOR.Master;
using UniRx;
using UnityEngine;
namespace DRADELOR.MissionMap
{
    public class SymbolObjectPosition : MonoBehaviour
    {
        public int SymbolNo;

		private void Awake()
		{
		}

        public void Clear()
        {
            NGUITools.DestroyChildren(transform);
        }

        public void Draw(QuestNormalMapObject obj)
        {
            //リソースが読み込まれます
            Assets.LoadFromAssetBundleAsync<GameObject>(Path.ToMissionMapSymbolObject(obj.symbolId), this)
                  .Subscribe(
                      prefab => {
                                // The subscription ends with this component, so a load finishing
                                // after it is destroyed places nothing.
                                var go = GameObject.Instantiate(prefab);
                                go.transform.parent = transform;
                                go.transform.localPosition = Vector3.zero;
                                // scaleRate is a percentage applied to x and y only: 150 gives
                                // 1.5, and z stays 1.
                                var scale = obj.scaleRate / 100f;
                                go.transform.localScale = new Vector3(scale, scale, 1f);
                            }
                  ).AddTo(this);
        }
    }
}
