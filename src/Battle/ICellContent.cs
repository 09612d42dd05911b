/*
 * Something occupying a Cell, reporting its current cell and whether it can be traversed.
 */
using UnityEngine;

namespace DRADELOR.Battle {
	public interface ICellContent {
		Cell CurrentCell{get;}
		bool Traversable{get;}
	}
}
