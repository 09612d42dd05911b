/*
 * Fetches a JSON index of game assets over HTTP, caches it in a static field, and then either
 * checks or downloads the listed files under the app's persistent "Assets" folder. Initialize must
 * have delivered a value before CheckFiles or Download is called, because both read the cached
 * index and throw if it is still null. CheckFiles only reports whether any file is missing or has
 * a different MD5. Download fetches those files one by one and reports progress from 0 to 1.
 * Failures in Initialize and Download are turned into user prompts that can retry the same stream.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Text;
using UniRx;
using UniRx.Triggers;
using UnityEngine;

namespace DRADELOR
{
    public class AssetManager
    {
        /// <summary>
        /// Sizes derived from one index. For example, with loose asset sizes 100 and 200 and a
        /// matching bundle of 50, TotalSize is 350 and PartialSize is 300.
        /// </summary>
        public class AssetInfo
        {
            public int TotalSize { get; set; } // whole volume of Assets
            public int PartialSize { get; set; }
            public DTO.Asset_Index AssetIndex { get; set; }
        }

        /// <summary>
        /// Written only by Initialize's subscription, and read by CheckFiles and Download.
        /// </summary>
        private static AssetInfo assetInfo;

        public static IObservable<AssetInfo> Initialize()
        {
            // Declared before assignment so the Catch lambda below can capture and hand back this
            // same stream for a retry.
            IObservable<AssetInfo> stream = null;

            stream = Observable.Create<AssetInfo>(observer =>
            {
                int os_type = 2; // android

                return HTTPRequestUtil.Get(Environment.IMG_ROOT + "meta/info.txt", TimeSpan.FromSeconds(10))
                                .Select(bytes => Encoding.UTF8.GetString(bytes))
                                .Select(json => LitJson.JsonMapper.ToObject<DTO.Asset_Index>(json))
                                .Select(r =>
                                {
                                    AssetInfo info = new AssetInfo();
                                    // First throws if no bundle entry has this os_type, and that
                                    // error then reaches the general Catch.
                                    info.TotalSize = r.m_asset.Sum(m => m.size) +
                                                    r.m_asset_bundle.First(m => m.os_type == os_type).size;
                                    info.PartialSize = r.m_asset.Sum(m => m.size);
                                    info.AssetIndex = r;
                                    return info;
                                })
                                .Subscribe(_assetInfo =>
                                {
                                    assetInfo = _assetInfo;
                                    observer.OnNext(assetInfo);
                                }, observer.OnError,
                                () => observer.OnCompleted());
            }).DelayFrameSubscription(1).Catch((IllegalHashException e) =>
            {
                return HTTPRequestUtil.WaitUserInput<AssetInfo>(e, Localization.Get("lbl_system_loadingGameDataFailure"),
                                                Localization.Get("lbl_system_goToTitle"), () => HTTPRequestUtil.ResetToStart());
            }).Catch((Exception e) =>
            {
                return HTTPRequestUtil.WaitUserSelection<AssetInfo>(e, Localization.Get("lbl_system_networkErrorAskRetry"),
                                                Localization.Get("lbl_system_retry"), Localization.Get("lbl_system_goToTitle"), stream, () => HTTPRequestUtil.ResetToStart());
            });

            return stream;
        }

        /// <summary>
        /// Returns true as soon as one listed file is missing or its MD5 differs from the index,
        /// meaning a download is needed. It returns false only when every file matches, including
        /// when the list is empty.
        /// </summary>
        public static bool CheckFiles()
        {
            if (assetInfo == null) throw new Exception("AssetManager not initialized");

            for (int i = 0; i < assetInfo.AssetIndex.m_asset.Length; ++i)
            {
                DTO.m_asset m_asset = assetInfo.AssetIndex.m_asset[i];
                string outPath = GetAssetPath(m_asset.path);

                if (File.Exists(outPath))
                {
                    string hash = Util.MD5(outPath);
                    if (hash != m_asset.hash) return true;
                }
                else return true;
            }

            return false;
        }

        public static IObservable<float> Download()
        {
            if (assetInfo == null) throw new Exception("AssetManager not initialized");

            IObservable<float> stream = null;

            // Errors from DownloadCore come through observer.OnError rather than exceptions, so
            // these Catch operators can handle them the same way as in Initialize.
            stream = Observable.FromCoroutine<float>((o, token) => DownloadCore(o, token, assetInfo.AssetIndex.m_asset)).Catch((IllegalHashException e) =>
            {
                return HTTPRequestUtil.WaitUserInput<float>(e, Localization.Get("lbl_system_loadingGameDataFailure"), Localization.Get("lbl_system_goToTitle"), () => HTTPRequestUtil.ResetToStart());
            }).Catch((Exception e) =>
            {
                return HTTPRequestUtil.WaitUserSelection<float>(e, Localization.Get("lbl_system_networkErrorAskRetry"),
                                                Localization.Get("lbl_system_retry"), Localization.Get("lbl_system_goToTitle"), stream, () => HTTPRequestUtil.ResetToStart());
            });

            return stream;
        }

        private static IEnumerator DownloadCore(IObserver<float> observer, CancellationToken token, DTO.m_asset[] m_asset_list)
        {
            string parentDirectory = System.IO.Path.Combine(Application.persistentDataPath, "Assets");
            if (!Directory.Exists(parentDirectory)) Directory.CreateDirectory(parentDirectory);

            // Progress is measured in bytes over all listed assets, including ones skipped below.
            int totalSize = m_asset_list.Sum(m => m.size);
            int savedSize = 0;

            for (int i = 0; i < m_asset_list.Length; ++i)
            {
                DTO.m_asset m_asset = m_asset_list[i];
                string outPath = GetAssetPath(m_asset.path);

                // Rejects index paths that would resolve outside the Assets folder, for example
                // "../x", before anything is written.
                if (!IsInsideDirectory(outPath, parentDirectory))
                {
                    observer.OnError(new Exception("Invalid asset path: " + m_asset.path));
                    yield break;
                }

                if (File.Exists(outPath))
                {
                    string hash = null;
                    Exception md5Exception = null;
                    // MD5 runs off the main thread through Observable.Start, and the result is
                    // marshalled back with ObserveOnMainThread. Errors are kept in md5Exception so
                    // they can be sent to the observer.
                    yield return Observable.Start(() => Util.MD5(outPath)).ObserveOnMainThread().StartAsCoroutine(result => hash = result, e => md5Exception = e, token);
                    if (token.IsCancellationRequested) yield break;

                    if (md5Exception != null)
                    {
                        observer.OnError(md5Exception);
                        yield break;
                    }

                    // A file whose hash already matches is skipped without adding to savedSize.
                    if (hash == m_asset.hash) continue;
                }

                Directory.CreateDirectory(System.IO.Path.GetDirectoryName(outPath));

                string url = Environment.IMG_ROOT + "Assets/" + m_asset.path;

                Exception error = null;
                // Progress for a file is the bytes already saved plus this file's share. For
                // example, with a total of 300 and a second file of size 200 half done after 100
                // saved, the value is 100/300 + 200/300 × 0.5 ≈ 0.667.
                yield return HTTPRequestUtil.Download(url, outPath, 65536, TimeSpan.FromSeconds(10), m_asset.hash)
                                            .Do(progress => observer.OnNext(savedSize / (float)totalSize + (m_asset.size / (float)totalSize * progress)))
                                            .StartAsCoroutine(e => error = e, token);
                if (error != null)
                {
                    observer.OnError(error);
                    yield break;
                }

                if (token.IsCancellationRequested) yield break;

                savedSize += m_asset.size;
            }

            // Sent explicitly because skipped files never add to savedSize, so the last per-file
            // value can fall short of 1.
            observer.OnNext(1.0f);
            observer.OnCompleted();
        }

        public static string GetAssetPath(string relativePath)
        {
            return System.IO.Path.Combine(Application.persistentDataPath, "Assets/" + relativePath);
        }

        private static bool IsInsideDirectory(string path, string directory)
        {
            string fullPath = System.IO.Path.GetFullPath(path);
            // Normalizes the directory to end with exactly one separator so that a sibling such as
            // "Assets2" does not pass the prefix check. The check is ordinal, so it is
            // case-sensitive.
            string fullDirectory = System.IO.Path.GetFullPath(directory).TrimEnd(System.IO.Path.DirectorySeparatorChar, System.IO.Path.AltDirectorySeparatorChar) + System.IO.Path.DirectorySeparatorChar;
            return fullPath.StartsWith(fullDirectory, StringComparison.Ordinal);
        }
    }
}
