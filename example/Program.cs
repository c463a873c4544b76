// The example host: does the Unity engine's part on the stand-in in stubs/UnityEngine. It loads "Bootloader",
// then reads the keyboard from standard input: each line "N key key ..." holds those keys (Unity's key names)
// for N frames. After each line it prints what a player would see.
using System;
using System.Linq;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		// A fixed seed, so that the same input plays the same way every time.
		UnityEngine.Random.InitState(1);
		Scenes.Register();
		Application.LoadLevel("Bootloader");
		StandIn.Frames(1);
		string line;
		while ((line = Console.ReadLine()) != null) {
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0 || words[0].StartsWith("#")) continue;
			StandIn.Hold(words.Skip(1).ToArray());
			StandIn.Frames(int.Parse(words[0]));
			Show(line);
		}
	}

	private static void Show(string line)
	{
		GameObject player = GameObject.FindGameObjectWithTag("Player");
		Console.WriteLine($"> {line}\n[{Application.loadedLevelName}] player at {(player == null ? "-" : player.transform.position.ToString())}");
		string[] texts = StandIn.GuiTexts.Concat(UnityEngine.Object.FindObjectsOfType<TextMesh>().Where(Shown).Select(t => t.text)).Where(t => t != "").ToArray();
		if (texts.Length > 0) Console.WriteLine("  " + string.Join("\n  ", texts));
		string[] completed = GameManager.Instance._levelProfiles.Where(p => p.Completed).Select(p => p.Name).ToArray();
		if (completed.Length > 0) Console.WriteLine("  levels completed: " + string.Join(", ", completed));
		string[] shot = UnityEngine.Object.FindObjectsOfType<EnemyStateMachine>().Where(e => e._isDead).Select(e => e.name).ToArray();
		if (shot.Length > 0) Console.WriteLine("  enemies shot: " + string.Join(", ", shot));
	}

	// A panel's texts show while its Animator is in one of its "In" states, not "off" or none yet.
	private static bool Shown(TextMesh text)
	{
		for (Transform t = text.transform; t != null; t = t.parent) {
			Animator animator = t.GetComponent<Animator>();
			if (animator != null) {
				AnimatorStateInfo state = animator.GetCurrentAnimatorStateInfo(0);
				return !state.IsName("off") && !state.IsName(null);
			}
		}
		return true;
	}
}
