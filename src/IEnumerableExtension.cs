/*
 * Pairs items from two sequences with a selector and stops when either runs out, e.g. three and
 * two items give two results. Both enumerators are disposed on exit.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public static class IEnumerableExtension
{
	public static IEnumerable<TResult> Zip<TFirst, TSecond, TResult>(this IEnumerable<TFirst> first,
		IEnumerable<TSecond> second,
		Func<TFirst, TSecond, TResult> resultSelector)
	{
		using (IEnumerator<TFirst> firstEnumerator = first.GetEnumerator())
		using (IEnumerator<TSecond> secondEnumerator = second.GetEnumerator())
		{
			while (firstEnumerator.MoveNext() && secondEnumerator.MoveNext())
				yield return resultSelector(firstEnumerator.Current, secondEnumerator.Current);
		}
	}
}
