/*
 * Unity component version of the type-keyed locator. Awake runs the subclass's Init. Get first
 * looks in objectCache, and if the type is absent it calls the factory for that type in
 * methodCache and stores the result, so later calls for that type return the stored object.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DRADELOR.PresentBox {
    public abstract class BaseLocatorMonoBehaviour : MonoBehaviour, ILocator {
        protected abstract void Init();

        protected Dictionary<object, object> objectCache = new Dictionary<object, object>();
        /// <summary>
        /// A factory runs only when objectCache has no entry for its type, so it normally runs once
        /// per type.
        /// </summary>
        protected Dictionary<object, Func<object>> methodCache = new Dictionary<object, Func<object>>();

        protected virtual void Awake() {
            this.Init();
        }

        protected bool Contains<T>() {
            return this.objectCache.ContainsKey(typeof(T));
        }

        public void LoadOrReplace<T>(T component) {
            if (this.Contains<T>()) {
                this.objectCache.Remove(typeof(T));
            }
            this.objectCache.Add(typeof(T), component);
        }

        public T Get<T>() {
            T t;
            T result;
            try {
                if (!this.objectCache.ContainsKey(typeof(T))) {
                    t = (T)this.methodCache[typeof(T)]();
                    this.objectCache.Add(typeof(T), t);
                }
                result = (T)this.objectCache[typeof(T)];
            } catch (Exception) {
                // A missing factory, a throwing factory and a bad cast all end here, and the
                // message does not name the type.
                throw new NotImplementedException("Popup is not available.");
            }
            return result;
        }
    }
}
