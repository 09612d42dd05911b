// Stand-in for Unity Standard Assets' ImageEffectBase: the base of a camera image effect, giving it a (blank) material.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
    public class ImageEffectBase : MonoBehaviour
    {
        Material m_Material;
        protected Material material => m_Material ?? (m_Material = (Material)Placeholders.Blank(typeof(Material), GetType().Name));
    }
}
