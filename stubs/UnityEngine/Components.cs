// Stand-in for the Unity engine's built-in components and services (UnityEngine, .Audio,
// .SceneManagement, .Analytics): a host that no registry serves. Nothing is drawn or heard: what a
// renderer, a speaker or a service would do is logged.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class SpriteRenderer : Behaviour { }

    public class ParticleSystem : Component
    {
        public void Emit(int count) { Debug.Log(name + " emits " + count + " particles"); }
    }

    public class Animator : Behaviour
    {
        public void SetTrigger(string name) { Debug.Log(this.name + " animates: " + name); }
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            Debug.Log("Plays " + name);
        }

        public void Stop() { isPlaying = false; }
    }

    /// <summary>
    /// The local Social platform: a signed-in local user, and scores and achievements kept in memory.
    /// </summary>
    public static class Social
    {
        static readonly Dictionary<string, long> scores = new Dictionary<string, long>();
        static readonly Dictionary<string, double> achievements = new Dictionary<string, double>();

        public static SocialPlatforms.LocalUser localUser { get; } = new SocialPlatforms.LocalUser();

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            scores[board] = score;
            callback(true);
        }

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            achievements[achievementID] = progress;
            callback(true);
        }

        public static void ShowLeaderboardUI()
        {
            Debug.Log("Leaderboards: " + string.Join(", ", scores.Select(s => s.Key + " " + s.Value)));
        }

        public static void ShowAchievementsUI()
        {
            Debug.Log("Achievements: " + string.Join(", ", achievements.Select(a => a.Key + " " + a.Value + "%")));
        }

        internal static void Clear()
        {
            scores.Clear();
            achievements.Clear();
            localUser.authenticated = false;
        }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public class LocalUser
    {
        public bool authenticated { get; internal set; }

        public void Authenticate(Action<bool> callback)
        {
            // Sign-in always succeeds at once in this stub; on a device the callback can be given
            // false.
            authenticated = true;
            callback(true);
        }
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        readonly Dictionary<string, float> parameters = new Dictionary<string, float>();

        public bool SetFloat(string name, float value)
        {
            parameters[name] = value;
            return true;
        }

        /// <summary>
        /// A parameter never set here gives false, whereas Unity reads an exposed parameter's value
        /// from the mixer asset.
        /// </summary>
        public bool GetFloat(string name, out float value) { return parameters.TryGetValue(name, out value); }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
        public string name;
    }

    public static class SceneManager
    {
        /// <summary>The scene loads at the end of the frame.</summary>
        public static void LoadScene(int sceneBuildIndex) { Host.LoadScene(sceneBuildIndex); }

        public static void LoadScene(string sceneName) { Host.LoadScene(sceneName); }

        public static Scene GetActiveScene()
        {
            return new Scene { buildIndex = Host.activeScene, name = Host.SceneName(Host.activeScene) };
        }
    }
}

namespace UnityEngine.Analytics
{
    public static class Analytics
    {
        public static void CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            Debug.Log("Analytics " + customEventName + " {" + string.Join(", ", eventData.Select(p => p.Key + ": " + p.Value)) + "}");
        }
    }
}
