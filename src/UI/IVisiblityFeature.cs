/*
 * Anything that can be shown or hidden.
 */
using UnityEngine;

namespace DRADELOR.UI{
	public interface IVisiblityFeature{
		void Hide();
		void Show();
	}
}
