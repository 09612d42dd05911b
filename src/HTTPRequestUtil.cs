using System;
using System.Collections;
using System.IO;
using DRADELOR.UI;
using UniRx;
using UnityEngine;

namespace DRADELOR {
    /// <summary>
    /// HTTP through the engine's WWW (the reply is read on the main thread, in a coroutine), and the
    /// popups through which request errors reach the player.
    /// </summary>
    public static class HTTPRequestUtil {
        public static IObservable<byte[]> Get(string url, TimeSpan timeout) {
            return Observable.FromCoroutine<byte[]>((observer, token) => Request(() => new WWW(url), timeout, www => www.bytes, null, observer, token));
        }

        public static IObservable<string> Post(string url, WWWForm form, TimeSpan timeout) {
            return Observable.FromCoroutine<string>((observer, token) => Request(() => new WWW(url, form), timeout, www => www.text, null, observer, token));
        }

        /// <summary>
        /// Saves the file at url to outPath and reports progress 0..1. A file whose MD5 differs
        /// from md5 (when one is given) is deleted and the stream fails with IllegalHashException.
        /// </summary>
        public static IObservable<float> Download(string url, string outPath, int bufferSize, TimeSpan timeout, string md5) {
            return Observable.FromCoroutine<float>((observer, token) => Request(() => new WWW(url), timeout, www => {
                using (var file = new FileStream(outPath, FileMode.Create, FileAccess.Write, FileShare.None, bufferSize)) {
                    for (int i = 0; i < www.bytes.Length; i += bufferSize) file.Write(www.bytes, i, Math.Min(bufferSize, www.bytes.Length - i));
                }
                if (!string.IsNullOrEmpty(md5) && !string.Equals(Util.MD5(outPath), md5, StringComparison.OrdinalIgnoreCase)) {
                    File.Delete(outPath);
                    throw new IllegalHashException(url);
                }
                return 1f;
            }, observer.OnNext, observer, token));
        }

        static IEnumerator Request<T>(Func<WWW> start, TimeSpan timeout, Func<WWW, T> result, Action<float> progress, IObserver<T> observer, CancellationToken token) {
            using (var www = start()) {
                var clock = System.Diagnostics.Stopwatch.StartNew();
                while (!www.isDone) {
                    if (token.IsCancellationRequested) yield break;
                    if (clock.Elapsed > timeout) {
                        observer.OnError(new TimeoutException("timed out: " + www.url));
                        yield break;
                    }
                    if (progress != null) progress(www.progress);
                    yield return null;
                }
                if (token.IsCancellationRequested) yield break;
                if (!string.IsNullOrEmpty(www.error)) {
                    observer.OnError(new IOException(www.url + ": " + www.error));
                    yield break;
                }
                T value;
                try {
                    value = result(www);
                } catch (Exception e) {
                    observer.OnError(e);
                    yield break;
                }
                observer.OnNext(value);
                observer.OnCompleted();
            }
        }

        /// <summary>Shows message with one button; when pressed, runs onClose and ends without a value.</summary>
        public static IObservable<T> WaitUserInput<T>(Exception e, string message, string button, Action onClose) {
            return Observable.Create<T>(observer => {
                Debug.Log("WaitUserInput: " + e.Message);
                var popup = AlertPopup.Create().SetMessage(message).SetPositiveLabel(button);
                UIPopup.Push(popup);
                return Observable.Merge(popup.OnYes, popup.OnClose).Take(1).Subscribe(_ => {
                    UIPopup.Pop();
                    UnityEngine.Object.Destroy(popup.gameObject);
                    if (onClose != null) onClose();
                    observer.OnCompleted();
                });
            });
        }

        /// <summary>Asks retry or cancel: retry continues with retryStream, cancel runs onCancel and ends.</summary>
        public static IObservable<T> WaitUserSelection<T>(Exception e, string message, string retry, string cancel, IObservable<T> retryStream, Action onCancel) {
            return Observable.Create<T>(observer => {
                Debug.Log("WaitUserSelection: " + e.Message);
                var popup = ConfirmPopup.Create().SetMessage(message).SetPositiveLabel(retry).SetNegativeLabel(cancel);
                UIPopup.Push(popup);
                return Observable.Merge(popup.OnYes.Select(_ => true), popup.OnNo.Select(_ => false)).Take(1)
                    .SelectMany(again => {
                        UIPopup.Pop();
                        UnityEngine.Object.Destroy(popup.gameObject);
                        if (again) return retryStream;
                        if (onCancel != null) onCancel();
                        return Observable.Empty<T>();
                    }).Subscribe(observer);
            });
        }

        /// <summary>
        /// The popup for a failed API call. Status 1 shows the server's message and ends the call;
        /// the other reply statuses say why and go back to the title; anything else (network,
        /// timeout, unreadable reply) offers retry or title.
        /// </summary>
        public static IObservable<T> ShowError<T>(Exception e, IObservable<T> retryStream) {
            var toTitle = Localization.Get("lbl_system_goToTitle");
            if (e is ContraryException) return WaitUserInput<T>(e, e.Message, "OK", null);
            if (e is MaintenanceException) return WaitUserInput<T>(e, e.Message, toTitle, ResetToStart);
            if (e is ForceUpdateException || e is SessionExpiredException || e is AccountIsNotAvailableException
                || e is RefusedException || e is LineVerifyException || e is MasterDataUpdateException)
                return WaitUserInput<T>(e, Localization.Get("lbl_system_" + e.GetType().Name.Replace("Exception", "")), toTitle, ResetToStart);
            return WaitUserSelection(e, Localization.Get("lbl_system_networkErrorAskRetry"), Localization.Get("lbl_system_retry"), toTitle, retryStream, ResetToStart);
        }

        /// <summary>Starts the game over from the title scene.</summary>
        public static void ResetToStart() {
            LevelManager.Instance.ChangeScene(Scene.Title);
        }
    }
}
