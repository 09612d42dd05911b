/*
 * A tab that emits itself when selected and can be activated or deactivated.
 */
using System;
using UnityEngine;
using UniRx;

namespace DRADELOR.UI{
	public interface ITab{
		IObservable<ITab> OnSelected { get; }
		void SetActive      ();
		void SetDeactive    ();
	}	
}
