using System;
using System.Linq;
using DRADELOR.CustomEvent;
using DRADELOR.Tutorial;
using UniRx;
using UnityEngine;
using UnityEngine.EventSystems;

namespace DRADELOR {
    /// <summary>
    /// Base of each scene's manager, the scene's root object. Start makes the NGUI root that
    /// popups are put under ("UI Root/Camera"), loads what the scene needs (the player's data once
    /// per start: the title loads it, a scene opened on its own loads it here), then calls
    /// OnDataLoaded.
    /// </summary>
    public abstract class SceneManager : MonoBehaviour {
        /// <summary>True once API.Load has filled LocalUser.</summary>
        public static bool IsUserLoaded { get; private set; }

        void Start() {
            if (GameObject.Find("UI Root/Camera") == null) {
                var camera = new GameObject("Camera", typeof(Camera), typeof(UICamera));
                camera.transform.SetParent(new GameObject("UI Root").transform, false);
            }
            (IsUserLoaded || !NeedsUserData ? Observable.Return(UniRx.Unit.Default) : LoadMasterData().SelectMany(_ => LoadUser()))
                .Subscribe(_ => OnDataLoaded()).AddTo(this);
        }

        /// <summary>False for a scene that loads the player's data itself (the title).</summary>
        protected virtual bool NeedsUserData { get { return true; } }

        /// <summary>A scene opened on its own first brings the downloaded files and the master data up to date.</summary>
        static IObservable<UniRx.Unit> LoadMasterData() {
            if (MasterData.Instance.Version > 0) return Observable.Return(UniRx.Unit.Default);
            return AssetManager.Initialize()
                .SelectMany(_ => AssetManager.CheckFiles() ? AssetManager.Download().Where(p => p >= 1f).Take(1).AsUnitObservable() : Observable.Return(UniRx.Unit.Default))
                .Do(_ => MasterData.Instance.Load());
        }

        /// <summary>API.Load fills LocalUser and the tutorial step.</summary>
        public static IObservable<UniRx.Unit> LoadUser() {
            return API.Load().Select(r => {
                Model.LocalUser.Instance.Update(r.Response);
                TutorialStatus.CurrentTutorialScene.Value = (TutorialScene)r.Response.t_user_status.tutorial_scene;
                IsUserLoaded = true;
                return UniRx.Unit.Default;
            });
        }

        public virtual void OnDataLoaded() { }

        /// <summary>Tells every ISceneInitializedHandler in the scene that setup is done.</summary>
        protected void NotifyOnSceneInitialized() {
            var targets = FindObjectsOfType<MonoBehaviour>().OfType<ISceneInitializedHandler>()
                .Select(h => ((Component)h).gameObject).Distinct().ToList();
            foreach (var target in targets)
                ExecuteEvents.Execute<ISceneInitializedHandler>(target, null, (handler, _) => handler.OnSceneInitialized());
        }
    }
}
