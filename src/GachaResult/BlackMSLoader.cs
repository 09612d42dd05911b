/*
 * Holds only a serialized BlackMS reference set in the inspector and has no behaviour.
 */
using UnityEngine;
using DRADELOR.Model;
using DRADELOR.Master;
using DRADELOR.GachaEffects.Unit;

namespace DRADELOR.GachaResult
{
	public class BlackMSLoader : MonoBehaviour
	{
		[SerializeField] BlackMS ms;
	}
}
