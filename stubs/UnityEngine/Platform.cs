// Stand-in for the engine's platform services: Application, Debug and Social (with no platform
// activated there is no signed-in user and every report answers false).
using System;
using System.IO;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public enum SystemLanguage { English, French }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        /// <summary>French when LANG (or LANGUAGE) starts with "fr".</summary>
        public static SystemLanguage systemLanguage
        {
            get
            {
                string lang = Environment.GetEnvironmentVariable("LANGUAGE");
                if (string.IsNullOrEmpty(lang)) lang = Environment.GetEnvironmentVariable("LANG");
                return lang != null && lang.StartsWith("fr") ? SystemLanguage.French : SystemLanguage.English;
            }
        }

        /// <summary>A folder under $XDG_DATA_HOME, else under ~/.local/share.</summary>
        public static string persistentDataPath
        {
            get
            {
                string root = Environment.GetEnvironmentVariable("XDG_DATA_HOME");
                if (string.IsNullOrEmpty(root))
                    root = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local", "share");
                return Path.Combine(root, "hexboard");
            }
        }

        /// <summary>The stand-in cannot vouch for the build, so it is never genuine.</summary>
        public static bool genuine { get { return false; } }

        /// <summary>
        /// Fixed at NotReachable in this stub; Unity reports the device's actual connection.
        /// </summary>
        public static NetworkReachability internetReachability { get { return NetworkReachability.NotReachable; } }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public static class Social
    {
        class NoPlatform : ISocialPlatform, ILocalUser
        {
            public ILocalUser localUser { get { return this; } }
            public bool authenticated { get { return false; } }
            public void Authenticate(Action<bool> callback) { callback?.Invoke(false); }
            public void ReportProgress(string achievementID, double progress, Action<bool> callback) { callback?.Invoke(false); }
        }

        static ISocialPlatform active;

        public static ISocialPlatform Active
        {
            get { return active ?? (active = new NoPlatform()); }
            set { active = value; }
        }

        public static ILocalUser localUser { get { return Active.localUser; } }

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            Active.ReportProgress(achievementID, progress, callback);
        }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ReportProgress(string achievementID, double progress, Action<bool> callback);
    }

    public interface IScore
    {
        int rank { get; }
    }
}
