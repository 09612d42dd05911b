/*
 * Arrow that turns each frame to point at a world position captured once in Init, and does nothing
 * until Init has run.
 */
using UnityEngine;

namespace DRADELOR.MissionMap.UI
{
	public class LatestQuestArrow : MonoBehaviour
	{
        [SerializeField]
        private Transform ArrowPosition;
        /// <summary>
        /// A copy of the position at Init time; later movement of the target transform is not
        /// followed.
        /// </summary>
        private Vector3 LatestQuestPosition;

        private bool isInitialized = false;
		void Update () {

            if (isInitialized)
            {
                var distance_x = Mathf.Abs(LatestQuestPosition.x - ArrowPosition.position.x);

                // When the target is almost straight above or below (x gap at most 0.01), the
                // arrow is set to 0 or 180 degrees about z directly instead of using LookAt2D.
                if (distance_x > 0.01f)
                {
                    ArrowPosition.LookAt2D(LatestQuestPosition, Vector2.up);
                }
                else
                {
                    var rotation = Vector3.zero;
                    // Euler angles about z: 180 turns the up axis straight down, as LookAt2D does.
                    rotation.x = rotation.y = 0;

                    if (LatestQuestPosition.y < ArrowPosition.position.y)
                    {
                        rotation.z = 180;
                    }
                    else
                    {
                        rotation.z = 0;
                    }

                    ArrowPosition.rotation = Quaternion.Euler(rotation);
                }

                transform.rotation = ArrowPosition.rotation;
            }
		}

        public void Init(Transform latestQuestPosition)
        {
            LatestQuestPosition = latestQuestPosition.position;
            isInitialized = true;
        }
	}
}
