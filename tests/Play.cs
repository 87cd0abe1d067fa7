using System.Collections;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts each test on a fresh launch of the game, at the boot scene of the example's build order.
/// </summary>
static class Play {
	const BindingFlags Statics = BindingFlags.Static | BindingFlags.NonPublic;

	/// <summary>A new launch: the engine and the game's own static state start afresh.</summary>
	public static void Launch() {
		Host.Reset();
		Host.Echo = false;
		Random.InitState(7);
		typeof(DataStore).GetField("_instance", Statics).SetValue(null, null);
		typeof(AchievementManager).GetField("_instance", Statics).SetValue(null, null);
		((IDictionary)typeof(CachedPlayerPrefs).GetField("ints", Statics).GetValue(null)).Clear();
		((IDictionary)typeof(CachedPlayerPrefs).GetField("strings", Statics).GetValue(null)).Clear();
		Scenes.Register();
		Host.LoadFirstScene();
		Host.Run(1.2f);
	}

	/// <summary>Launches and waits in the main menu until its page snaps have measured their pages.</summary>
	public static MainMenu Menu() {
		Launch();
		Host.Run(2.2f);
		return Scenes.Get<MainMenu>("Menu");
	}

	/// <summary>From the main menu, presses a mode's tab and waits for its scene.</summary>
	public static void Mode(string tab) {
		Menu();
		Player.Press(tab);
		Host.Run(1.2f);
	}

	public static string Scene() {
		return SceneManager.GetActiveScene().name;
	}

	public static GameObject Dot() {
		return GameObject.FindGameObjectWithTag("Player");
	}

	public static bool Logged(string text) {
		return Host.Log.Exists(line => line.Contains(text));
	}

	public static bool Shown(string name) {
		return Scenes.Named[name].activeInHierarchy;
	}

	public static object Call(object target, string method, params object[] args) {
		return target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(target, args);
	}

	/// <summary>Plays until the lose menu shows.</summary>
	public static void UntilLoseMenu() {
		Assert.True(Player.PlayUntil(() => Shown("LoseMenu"), 10f));
	}
}
