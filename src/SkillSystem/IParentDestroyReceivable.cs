/*
 * Receives a notice before its parent is destroyed.
 */
using UnityEngine;

namespace DRADELOR.SkillSystem{
    public interface IParentDestroyReceivable{
		void OnBeforeParentDestroy();
	}
}
