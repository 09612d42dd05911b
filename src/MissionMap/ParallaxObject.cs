using UnityEngine;

namespace DRADELOR.MissionMap
{
    /// <summary>A background object that moves by a share of the map's movement, so it seems far away.</summary>
    public class ParallaxObject : MonoBehaviour
    {
        [SerializeField] float rate = 0.5f;

        Vector3 origin;

        void Start()
        {
            origin = transform.localPosition;
        }

        public void resetPosition()
        {
            transform.localPosition = origin;
        }

        public void move(Vector2 delta)
        {
            transform.localPosition += (Vector3)(delta * rate);
        }
    }
}
