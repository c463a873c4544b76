using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts an empty engine with the example's scenes and prefabs and a new game, then plays
/// frames with keys held, as the example host does.
/// </summary>
public abstract class GameTest
{
	protected static GameManager Game => GameManager.Instance;

	protected GameTest()
	{
		StandIn.Reset();
		typeof(GameManager).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		GameManager.hasRestarted = false;
		UnityEngine.Random.InitState(1);
		Scenes.Register();
		Game.ResetGame();
	}

	protected static void Load(string scene)
	{
		Application.LoadLevel(scene);
		StandIn.Frames(2);
	}

	protected static void Frames(int count, params string[] keys)
	{
		StandIn.Hold(keys);
		StandIn.Frames(count);
	}

	// Presses the keys for one frame and lets go.
	protected static void Press(params string[] keys)
	{
		Frames(1, keys);
		Frames(1);
	}

	// Plays frames with the keys held until the condition holds.
	protected static void Until(Func<bool> condition, params string[] keys)
	{
		StandIn.Hold(keys);
		for (int i = 0; i < 1000 && !condition(); i++) StandIn.Frames(1);
		Assert.True(condition());
	}

	protected static GameObject Find(string name) => UnityEngine.Object.FindObjectsOfType<Transform>().First(t => t.name == name).gameObject;

	protected static string[] Texts() => UnityEngine.Object.FindObjectsOfType<TextMesh>().Select(t => t.text).ToArray();

	protected static GameObject EnterLevel(int index = 0)
	{
		Game._currentLevelProfile = Game._levelProfiles[index];
		Load(Game._levelProfiles[index].Name);
		Frames(5);
		return Find("Keen");
	}

	protected static void Place(GameObject go, float x, float y) { go.transform.position = new Vector3(x, y, 0); }

	// Whether the run ends within a few seconds, rather than looping for ever.
	protected static bool Ends(Action run) => System.Threading.Tasks.Task.Run(run).Wait(5000);

	protected static bool Playing(GameObject go, string clip) => go.GetComponent<Animation>().IsPlaying(clip);
}
