/*
 * Daily mission panel that maps each mission model to a pre-placed DailyObject slot chosen by its
 * ObjectID. It shows only those slots and merges their click streams into OnClick and OnClickInfo.
 * Initialize runs only once and ignores later calls, so both streams stay null until it has run.
 */
using DRADELOR.Model;
using System;
using System.Linq;
using UniRx;
using UnityEngine;

namespace DRADELOR.MissionMap.UI
{
    public class DailyObjects : MonoBehaviour
    {
        [SerializeField]
        private UILabel lblOpenCount;
        [SerializeField]
        private UITexture textureBackground;

        [SerializeField]
        private DailyObject[] dailyObjects;

        [SerializeField]
        private UIGrid grid;

        DailyMissionList models;
        DailyObject[] activeObjects;

        public IObservable<DailyMission> OnClick { get; private set; }
        public IObservable<DailyMission> OnClickInfo { get; private set; }

        bool initialized;
        public void Initialize(DailyMissionList models)
        {
            if (initialized) return;

            Assets.LoadFromAssetBundleAsync<Texture>(Path.ToMissionMapBackground(1), this)
                .Subscribe(tex => textureBackground.mainTexture = tex)
                .AddTo(this);

            initialized = true;

            activeObjects = new DailyObject[models.Count];

            foreach (var v in dailyObjects) v.Hide();

            for(var i = 0; i < models.Count; ++i)
            {
                var model = models[i];
                // ObjectID is 1-based: ID 1 uses dailyObjects[0], and an ID outside the array
                // throws.
                var index = model.ObjectID - 1;
                var obj = dailyObjects[index];

                obj.Show();
                obj.SetModel(model);

                activeObjects[i] = obj;
            }

            OnClick = activeObjects
                .Select(obj => obj.OnClick.Select(o => o.Model))
                .Merge();
            OnClickInfo = activeObjects
                .Select(obj => obj.OnClickInfo.Select(o => o.Model))
                .Merge();

            Reposition();
        }

        void Reposition()
        {
            // Names follow mission Order, giving DailyObject0, DailyObject1 and so on, so a grid
            // set to sort alphabetically lays the slots out in that order.
            var list = activeObjects.OrderBy(obj => obj.Model.Order).ToArray();

            var i = 0;
            foreach(var v in list)
            {
                v.name = "DailyObject" + i;
                ++i;
            }

            grid.repositionNow = true;
        }

        public void SetOpenCount(int count)
        {
            // The denominator is fixed at 2, so a count of 1 shows "1/2".
            lblOpenCount.text = string.Format("{0}/{1}", count, 2);
        }

        public void SetBackgroundTexture(Texture tex)
        {
            textureBackground.mainTexture = tex;
        }
    }
}
