using UnityEngine;

namespace DRADELOR.SkillSystem
{
    /// <summary>The area a skill will strike, shown for displayTime seconds (with a countdown) before it begins.</summary>
    [AddComponentMenu("SkillSystem/Area")]
    public class Area : MonoBehaviour
    {
        [SerializeField, Tooltip("表示時間")]
        public float displayTime;

        public void Show()
        {
            gameObject.SetActive(true);
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }
    }
}
