using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace DRADELOR.Model
{
    /// <summary>
    /// Base of the model lists filled from server rows.
    /// </summary>
    public class CustomList<T> : IEnumerable<T>, IDisposable
    {
        protected List<T> list = new List<T>();

        public int Count { get { return list.Count; } }

        public T this[int index] { get { return list[index]; } }

        /// <summary>
        /// Replaces the contents with one T per row, made by T's constructor that takes the row;
        /// null leaves the list empty. Lists that merge rows declare their own Update.
        /// </summary>
        public void Update<TRow>(IEnumerable<TRow> rows)
        {
            list.Clear();
            if (rows != null) list.AddRange(rows.Select(row => (T)Activator.CreateInstance(typeof(T), row)));
        }

        /// <summary>
        /// Merges rows in: an entry that matches a row is updated (or replaced when no update is
        /// given), other rows are appended. Null adds nothing.
        /// </summary>
        protected void Merge<TRow>(IEnumerable<TRow> rows, Func<T, TRow, bool> matches, Func<TRow, T> create, Action<T, TRow> update = null)
        {
            if (rows == null) return;
            foreach (var row in rows)
            {
                var i = list.FindIndex(item => matches(item, row));
                if (i < 0) list.Add(create(row));
                else if (update != null) update(list[i], row);
                else list[i] = create(row);
            }
        }

        public IEnumerator<T> GetEnumerator()
        {
            return list.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public virtual void Dispose()
        {
            list.Clear();
        }
    }
}
