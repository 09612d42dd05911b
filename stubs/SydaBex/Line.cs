// Stand-in for the SydaBex LINE SDK: sign-in (guest, or LINE by Server.StandInSettings.Login), the server roots, the profile, the LINE icon.
using System;
using UnityEngine;
using Settings = Server.StandInSettings;

namespace SydaBex.Line
{
    public enum LoginType { GUEST, LINE }

    public class Profile
    {
        public string mid;
        public string pictureUrl;
    }

    /// <summary>The game server and CDN roots the SDK hands out: the server stand-in on this machine.</summary>
    public class ServerInfo
    {
        public string GameServer => Settings.GameServer;
        public string CDNServer => Settings.CDNServer;
    }

    public class APIManager
    {
        public static APIManager Instance { get; } = new APIManager();

        public LoginType LoginType => Settings.Login == "LINE" ? LoginType.LINE : LoginType.GUEST;
        /// <summary>A LINE login has a made-up profile; a guest has no LINE profile, so its fields are empty.</summary>
        public Profile Profile => LoginType == LoginType.LINE
            ? new Profile { mid = "U0000000000000000000000000000001", pictureUrl = Settings.CDNServer + "line/profile.png" }
            : new Profile { mid = "", pictureUrl = "" };
        public ServerInfo Server { get; } = new ServerInfo();
    }

    public static class LineIcon
    {
        /// <summary>Fetches a LINE user's icon: a blank texture, delivered at the next frame.</summary>
        public static IObservable<Texture> GetTexture(string mid, string url, MonoBehaviour owner)
        {
            var result = new System.Reactive.Subjects.AsyncSubject<Texture>();
            EngineLoop.BeginPending();
            EngineLoop.PostCompleted(() => { result.OnNext((Texture)Placeholders.Blank(typeof(Texture2D), "LineIcon " + mid)); result.OnCompleted(); });
            return result;
        }
    }
}

namespace SydaBex.Line.Response
{
    /// <summary>A store product as the SDK reports it.</summary>
    public class ProductInfo { }
}
