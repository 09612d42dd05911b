using UnityEngine;

namespace DRADELOR.Battle
{
    /// <summary>Keeps the sorting layer the renderers of its object are drawn in.</summary>
    public class SortingOrderController : MonoBehaviour
    {
        public string SortingLayerName { get; set; }
    }
}
