/*
 * Builds a grid of present cells and turns their clicks into one stream of Present values.
 * LoadPresentGrid destroys the previous cells, creates one cell per present under the grid and
 * stores the array in a reactive property. OnPresentClicked watches that property and switches to
 * the newest array, so only the cells now shown report clicks.
 */
using System;
using System.Linq;
using DRADELOR.Model;
using UniRx;
using UnityEngine;

namespace DRADELOR.PresentBox
{
    public class PresentBoxContainer : MonoBehaviour
    {
        [SerializeField] UIGrid grid;
        public IObservable<Present> OnPresentClicked
        {
            get
            {
                // The stream is built on first read and then reused. Switch drops the previous
                // array's cell subscriptions whenever a new array is stored, and a null array is
                // skipped rather than clearing the stream.
                return onPresentClicked
                    ?? (onPresentClicked = cache.Where(cells => cells != null)
                    .Select(cells => cells.Select(cell => cell.OnClicked.Select(_ => cell.present)).Merge()).Switch());
            }
        }

        IObservable<Present> onPresentClicked = null;
        ReactiveProperty<PresentBoxCell[]> cache = new ReactiveProperty<PresentBoxCell[]>();
        
        void Awake()
        {
            cache.AddTo(this);
        }
        
        public void LoadPresentGrid(System.Collections.Generic.IEnumerable<Present> presentList)
        {
            if (cache.Value != null)
            {
                foreach (var cell in cache.Value)
                {
                    Destroy(cell.gameObject);
                }
            }

            // ToArray runs the Select once, so each cell is created exactly one time and not again
            // whenever the sequence is enumerated.
            cache.Value = presentList.Select(present =>
            {
                var presentBoxCell = PresentBoxCell.Create(present);
                presentBoxCell.Init(present);

                // Passing false keeps the cell's local position, rotation and scale relative to
                // the grid.
                presentBoxCell.transform.SetParent(grid.transform, false);
                return presentBoxCell;
            })
                // Immutableにする
                .ToArray();

            grid.repositionNow = true;
        }
    }
}
