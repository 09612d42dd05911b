using System;
using System.Collections;
using AssetBundlesEx;
using UniRx;
using UnityEngine;
using Object = UnityEngine.Object;

namespace DRADELOR {
    /// <summary>
    /// Loads the game's assets: prefabs shipped with the app (Load) and the downloaded asset
    /// bundles, by path. An asset of a bundle is taken from the loader the engine gives
    /// (Resources), which keeps what it has loaded, so a bundle loaded once stays cached.
    /// </summary>
    public static class Assets {
        public static T Load<T>(string path) where T : Object {
            return Resources.Load<T>(path);
        }

        /// <summary>An asset of a bundle that is already loaded; owner may be null.</summary>
        public static T LoadFromAssetBundle<T>(string path, Component owner) where T : Object {
            return (T)Resources.Load(path, typeof(T));
        }

        /// <summary>
        /// Loads the bundle of the path and gives its asset at the next frame, unless owner is
        /// destroyed by then. The cache flags and priority change nothing here: loaded assets are
        /// always kept.
        /// </summary>
        public static IObservable<T> LoadFromAssetBundleAsync<T>(this string path, Component owner, bool useAssetBundleCache = false, bool keepLoaded = false, AssetBundleManagerEx.LoadPriority priority = AssetBundleManagerEx.LoadPriority.Normal) where T : Object {
            return Observable.NextFrame()
                .Where(_ => (object)owner == null || owner != null)
                .Select(_ => LoadFromAssetBundle<T>(path, owner));
        }

        /// <summary>Loads the bundles one a frame, giving the share done after each (1 when there are none).</summary>
        public static IObservable<float> LoadAssetBundles(string[] paths, MonoBehaviour owner) {
            return Observable.FromCoroutine<float>((observer, token) => LoadAll(paths, owner, observer, token));
        }

        static IEnumerator LoadAll(string[] paths, MonoBehaviour owner, IObserver<float> observer, CancellationToken token) {
            for (int i = 0; i < paths.Length; i++) {
                yield return null;
                if (token.IsCancellationRequested || owner == null) yield break;
                LoadFromAssetBundle<Object>(paths[i], owner);
                observer.OnNext((i + 1f) / paths.Length);
            }
            if (paths.Length == 0) observer.OnNext(1f);
            observer.OnCompleted();
        }
    }
}
