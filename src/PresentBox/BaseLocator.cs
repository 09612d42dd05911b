/*
 * Keeps one instance per type in a dictionary keyed by the type object: LoadOrReplace stores or
 * swaps the instance for T, and Get returns it by the same type argument.
 */
using System;
using System.Collections.Generic;

namespace DRADELOR.PresentBox {
    public abstract class BaseLocator : ILocator {
        protected Dictionary<object, object> cache = new Dictionary<object, object>();

        protected bool Contains<T>() {
            return this.cache.ContainsKey(typeof(T));
        }

        public void LoadOrReplace<T>(T component) {
            if (this.Contains<T>()) {
                this.cache.Remove(typeof(T));
            }
            this.cache.Add(typeof(T), component);
        }

        public T Get<T>() {
            T result;
            try {
                result = (T)this.cache[typeof(T)];
            } catch (Exception) {
                // A missing key and a failed cast both end here, raised as NotImplementedException
                // naming the type.
                throw new NotImplementedException(string.Format("{0} is not available.", typeof(T)));
            }
            return result;
        }
    }
}
