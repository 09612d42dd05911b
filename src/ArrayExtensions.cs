/*
 * Static extension helpers: a shuffle that returns a new array in random order, a key-based
 * distinct filter that keeps the first element for each key, and a sum over obscured integers.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public static class ArrayExtensions
{
    /// <summary>
    /// 配列用 Shuffle
    /// </summary>
    public static T[] Shuffle<T>(this T[] Array)
    {
        // 配列の数
        var count = Array.Count();
        // 配列の数をもとにRangeで連番を返す
        var Num = Enumerable.Range(0, count);
        // 配列のバッファー用（ランダムかつ重複無しにする仕方なく使用）
        List<int> buf = new List<int>();         
        // 連番を配列の数だけランダムに返しShuffle的な挙動を再現
        var ShuffledArray = Num.Select(_ =>
        {
            // Draws indices until one is not yet in buf, so each source index is used exactly
            // once; e.g. with three elements, the third pick retries until it hits the one index
            // left.
            bool stat = false;
            int rand = -1;
            while(!stat)
            {
                //配列の中のランダムな値を求める
                rand = UnityEngine.Random.Range(0, count);
                //配列内の要素を確認し重複していたらやり直し
                stat = !buf.Exists(num => rand == num);
            }

            buf.Add(rand);
            UnityEngine.Debug.Log("array index is " + rand);
            return Array[rand];
        });
        // Select is lazy, so ToArray runs it once and fills buf. An empty array gives an empty
        // result without drawing.
        return ShuffledArray.ToArray();
    }


    public static IEnumerable<T> Distinct<T, TR>(this IEnumerable<T> source, Func<T, TR> selector)
    where TR : IEquatable<TR>
        
    {            
        // Keys already seen. Each element's key is compared with them by Equals in a linear scan,
        // and only the first element for each key is yielded, lazily.
        List<TR> currenlyContaining = new List<TR>();

        var enumerator = source.GetEnumerator();
        while(enumerator.MoveNext())
        {
            var compareValue = selector(enumerator.Current);

            if(!currenlyContaining.Any(selected => compareValue.Equals(selected)))
            {
                currenlyContaining.Add(compareValue);
                yield return enumerator.Current;
            }
        }

		currenlyContaining.Clear();
    }

    public static int Sum(this IList<CodeStage.AntiCheat.ObscuredTypes.ObscuredInt> list)
    {
        int result = 0;
        for(var i = 0 ; i < list.Count ; i++ )
        {
            result += (int)list[i];                
        }
        return result;
    }
}
