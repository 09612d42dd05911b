/*
 * Holds a currency amount as a reactive value that Update overwrites and readers observe through
 * Total.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using DRADELOR.DTO;
using UniRx;
using System;

namespace DRADELOR.Model
{
    public class Currency : IDisposable
    {
        public Currency(int value)
        {
            total = new ReactiveProperty<int>(value);
            Total = total.ToReadOnlyReactiveProperty<int>();
        }

        public ReadOnlyReactiveProperty<int> Total { get; private set; }
        ReactiveProperty<int> total;

        public void Update(int newValue)
        {
            total.Value = newValue;
        }

        /// <summary>
        /// Returns true when value is at most the current total. With a total of 100, 100 can be
        /// consumed but 101 cannot.
        /// </summary>
        public bool CanConsume(int value)
        {
            return value <= Total.Value;
        }


        public void Dispose()
        {
            Total.Dispose();
            total.Dispose();
        }
    }
}
