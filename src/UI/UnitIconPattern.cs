/*
 * Unit icon level display modes: show, hide, or showLevelWithLv.
 */
using UnityEngine;

namespace DRADELOR.UI{
	public enum UnitIconPattern{
		showLevel     =1,
		hideLevel     =2,
        showLevelWithLv = 3
	}
}
