/*
 * Holds a direction and a texture, assigned in the inspector or by other code.
 */
using UnityEngine;
using Unity.Linq;

namespace DRADELOR.GachaEffects
{
	public class GachaPilot : MonoBehaviour {
        public DIR dir;
        public UITexture texture;
	}
}
