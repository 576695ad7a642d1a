// Stand-in for VoxelBusters Native Plugins (NPBinding): the platform's game services, share views,
// UI and cloud store. Sign-in always succeeds. Reported scores and achievement progress are kept, across
// runs, in GameServices.txt in Application.persistentDataPath; loading achievements and the
// leaderboard and achievement views read them from there. A share view prints what would be posted.
// The cloud store is a key-value file of its own, Cloud.txt, apart from the local save.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

namespace VoxelBusters.NativePlugins
{
    public class NPBinding : MonoBehaviour
    {
        static NPBinding inst;
        GameServices gameServices = new GameServices();
        Sharing sharing = new Sharing();
        UI ui = new UI();
        CloudServices cloudServices = new CloudServices();

        public static GameServices GameServices { get { return Hidden.Get(ref inst).gameServices; } }
        public static Sharing Sharing { get { return Hidden.Get(ref inst).sharing; } }
        public static UI UI { get { return Hidden.Get(ref inst).ui; } }
        public static CloudServices CloudServices { get { return Hidden.Get(ref inst).cloudServices; } }

        internal static string DataFile(string name) { return Path.Combine(Application.persistentDataPath, name); }
    }

    public enum eLeaderboardTimeScope { TODAY, WEEK, ALL_TIME }

    public class Achievement
    {
        public string GlobalIdentifier { get; internal set; }
        public double PercentageCompleted { get; internal set; }
        public bool Completed { get { return PercentageCompleted >= 100; } }
        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "[Achievement: GlobalIdentifier={0}, PercentageCompleted={1}, Completed={2}]", GlobalIdentifier, PercentageCompleted, Completed);
        }
    }

    public class LocalUser
    {
        public bool IsAuthenticated { get; private set; }

        public void Authenticate(Action<bool, string> onCompletion)
        {
            IsAuthenticated = true;
            Debug.Log("[GameServices] signed in");
            onCompletion(true, null);
        }
    }

    public class GameServices
    {
        const string SCORE = "score.", ACHIEVEMENT = "achievement.";
        static string FilePath { get { return NPBinding.DataFile("GameServices.txt"); } }

        public LocalUser LocalUser { get; private set; }

        public GameServices() { LocalUser = new LocalUser(); }

        /// <summary>
        /// Fixed to true in this stub; Native Plugins reports whether the platform's game service
        /// can be used on the device.
        /// </summary>
        public bool IsAvailable() { return true; }

        static Dictionary<string, double> Entries(string prefix)
        {
            return KeyValueFile.Read(FilePath).Where(p => p.Key.StartsWith(prefix))
                .ToDictionary(p => p.Key.Substring(prefix.Length), p => double.Parse(p.Value, CultureInfo.InvariantCulture));
        }

        string Refused() { return LocalUser.IsAuthenticated ? null : "The local user is not signed in."; }

        public void LoadAchievements(Action<Achievement[], string> onCompletion)
        {
            if (Refused() != null) { onCompletion(null, Refused()); return; }
            onCompletion(Entries(ACHIEVEMENT).Select(p => new Achievement { GlobalIdentifier = p.Key, PercentageCompleted = p.Value }).ToArray(), null);
        }

        /// <summary>Keeps the best score reported to each leaderboard.</summary>
        public void ReportScoreWithGlobalID(string globalID, long score, Action<bool, string> onCompletion)
        {
            if (Refused() != null) { onCompletion(false, Refused()); return; }
            double best;
            if (!Entries(SCORE).TryGetValue(globalID, out best) || score > best)
                KeyValueFile.Set(FilePath, SCORE + globalID, score.ToString(CultureInfo.InvariantCulture));
            onCompletion(true, null);
        }

        public void ReportProgressWithGlobalID(string globalID, double percentageCompleted, Action<bool, string> onCompletion)
        {
            if (Refused() != null) { onCompletion(false, Refused()); return; }
            KeyValueFile.Set(FilePath, ACHIEVEMENT + globalID, percentageCompleted.ToString("R", CultureInfo.InvariantCulture));
            onCompletion(true, null);
        }

        public void ShowLeaderboardUIWithGlobalID(string globalID, eLeaderboardTimeScope timeScope, Action<string> onCompletion)
        {
            double best;
            Debug.Log("[Leaderboard " + globalID + ", " + timeScope + "] "
                + (Entries(SCORE).TryGetValue(globalID, out best) ? "1. You: " + best : "no scores"));
            onCompletion(Refused());
        }

        public void ShowAchievementsUI(Action<string> onCompletion)
        {
            Debug.Log("[Achievements] " + string.Join(", ", Entries(ACHIEVEMENT).Select(p => p.Key + " " + p.Value + "%")));
            onCompletion(Refused());
        }
    }

    public enum eShareResult { CLOSED }

    public abstract class ShareView
    {
        internal Texture2D image;
        public string Text { get; set; }
        public string URL { get; set; }
        public void AttachImage(Texture2D texture) { image = texture; }
    }

    public class FBShareComposer : ShareView { }

    public class TwitterShareComposer : ShareView { }

    public class ShareSheet : ShareView { }

    public class Sharing
    {
        /// <summary>
        /// Both checks are fixed to true here; the plugin asks the device whether that share
        /// service is available.
        /// </summary>
        public bool IsFBShareServiceAvailable() { return true; }
        public bool IsTwitterShareServiceAvailable() { return true; }

        public void ShowView(ShareView view, Action<eShareResult> onCompletion)
        {
            Debug.Log("[Share " + view.GetType().Name + "] text=" + view.Text + " url=" + view.URL
                + " image=" + (view.image == null ? "none" : view.image.width + "x" + view.image.height));
            onCompletion(eShareResult.CLOSED);
        }
    }

    public class UI
    {
        /// <summary>
        /// Empty in this stub; in Native Plugins it points iPad popovers, such as a share sheet, at
        /// the last touch position.
        /// </summary>
        public void SetPopoverPointAtLastTouchPosition() { }
    }

    public class CloudServices
    {
        static string FilePath { get { return NPBinding.DataFile("Cloud.txt"); } }

        public void Initialise() { Debug.Log("[Cloud] ready, " + KeyValueFile.Read(FilePath).Count + " keys stored"); }

        public void SetString(string key, string value) { KeyValueFile.Set(FilePath, key, value); }
        public void SetLong(string key, long value) { SetString(key, value.ToString(CultureInfo.InvariantCulture)); }
        public void SetDouble(string key, double value) { SetString(key, value.ToString("R", CultureInfo.InvariantCulture)); }
        public void SetBool(string key, bool value) { SetString(key, value.ToString()); }

        /// <summary>The stored text, or null when nothing is stored under the key.</summary>
        public string GetString(string key)
        {
            string value;
            return KeyValueFile.Read(FilePath).TryGetValue(key, out value) ? value : null;
        }
        public long GetLong(string key) { return long.Parse(GetString(key) ?? "0", CultureInfo.InvariantCulture); }
        public double GetDouble(string key) { return double.Parse(GetString(key) ?? "0", CultureInfo.InvariantCulture); }
        public bool GetBool(string key) { return GetString(key) == bool.TrueString; }
    }
}
