/*
 * A disposable buff lifetime that signals through OnExpire when it runs out.
 */
using System;
using UniRx;

namespace DRADELOR.Battle {
	public interface IBuffDuration : System.IDisposable {
		IObservable<Unit> OnExpire { get; }
	}
}
