/*
 * Plays the first levels through the GameTest base and checks how level objects respond: doors,
 * the exit and the pit, enemy wandering, turning and landing, the Yorp's push and stun, the Garg,
 * PatPat, shots, fields, jump-through platforms and blinking tiles. Objects are moved directly
 * with Place and then frames are played with keys held, so each check reads the state a few frames
 * after the game sees the new position. Lives start at three in these runs, so a test that ends on
 * the Map after one death expects two.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests : GameTest
{
	[Fact]
	public void DoorsOpenForThePlayerTheExitCompletesTheLevelAndThePitCostsALife()
	{
		GameObject keen = EnterLevel();
		GameObject panel = Find("DoorPanel");
		// Keen stands at x 34 near the door. Walking right opens the panel, which becomes a
		// trigger tagged Untagged; walking left closes it back to Solid.
		Place(keen, 34, 0.9f);
		Until(() => panel.GetComponent<Collider>().isTrigger, "right");
		Assert.Equal("Untagged", panel.tag);
		Assert.True(Playing(Find("Door"), "open"));
		Until(() => !panel.GetComponent<Collider>().isTrigger, "left");
		Assert.Equal("Solid", panel.tag);
		Assert.True(Playing(Find("Door"), "close"));

		Until(() => Application.loadedLevelName == "Map", "right");
		Assert.True(Game._levelProfiles[0].Completed);
		Assert.Equal(3, Game.GetLives());

		// In the second level, x 31 drops Keen into the pit. The Map loads with one life fewer,
		// and this level is not marked completed.
		keen = EnterLevel(1);
		Place(keen, 31, 0.9f);
		Until(() => Application.loadedLevelName == "Map");
		Assert.Equal(2, Game.GetLives());
		Assert.False(Game._levelProfiles[1].Completed);
	}

	[Fact]
	public void EnemiesWanderThroughTimedStatesWithAClipForEach()
	{
		EnterLevel();
		GameObject yorp = Find("Yorp");
		HashSet<string> clips = new HashSet<string>();
		HashSet<float> places = new HashSet<float>();
		for (int i = 0; i < 600; i++) {
			Frames(1);
			clips.UnionWith(yorp.GetComponent<Animation>().Cast<AnimationState>().Where(s => s.enabled).Select(s => s.name));
			places.Add(yorp.transform.position.x);
		}
		// Assert.Subset takes the superset first, so every listed clip must have been enabled at
		// some point in the 600 frames.
		Assert.Subset(clips, new HashSet<string> { "idleLeft", "moveLeft", "moveRight", "jumpLeft", "landLeft" });
		Assert.True(places.Count > 100);
		Assert.Equal(0.45f, yorp.transform.position.y, 1);

		// An enemy with a single state keeps it.
		GameObject walker = Scenes.Enemy("Walker", 30, Enums.Characters.Yorp, new[] { 2 });
		// Ends bounds the sixty frames by five seconds, so choosing a next state among a single
		// one must not loop without end.
		Assert.True(Ends(() => Frames(60)));
		Assert.Equal(1, walker.GetComponent<EnemyStateMachine>()._horizontalInput);
	}

	[Fact]
	public void EnemiesTurnAtWallsAndLandAfterAFall()
	{
		// Keen is switched off so that only the enemies act.
		EnterLevel().SetActive(false);
		GameObject walker = Scenes.Enemy("Walker", 40, Enums.Characters.Yorp, new[] { 1, 2 });
		// A state timer of (100, 100) is set so that, over these 300 frames, flips of
		// _horizontalInput are read as wall turns.
		StandIn.Set(walker.GetComponent<EnemyStateMachine>(), "_stateTimer", new Vector2(100, 100));
		GameObject jumper = Scenes.Enemy("Jumper", 20, Enums.Characters.Yorp, new[] { 0, 3 }, "jumpLeft", "jumpRight", "landLeft", "landRight");
		Place(jumper, 20, 3);
		List<float> turns = new List<float>();
		float input = 0;
		bool landed = false;
		for (int i = 0; i < 300; i++) {
			Frames(1);
			float now = walker.GetComponent<EnemyStateMachine>()._horizontalInput;
			if (now != input) turns.Add(walker.transform.position.x);
			input = now;
			landed |= Playing(jumper, "landLeft");
		}
		Assert.True(turns.Count >= 3);
		// The first change, from 0 to the starting input, is skipped. Every later turn happens
		// more than 0.9 from the spawn at x 40.
		Assert.All(turns.Skip(1), x => Assert.True(x < 38.9f || x > 40.9f));
		Assert.True(landed);
		Assert.Equal(0.45f, jumper.transform.position.y, 1);
	}

	[Fact]
	public void TheYorpPushesThePlayerAsideAndIsStunnedFromAbove()
	{
		GameObject keen = EnterLevel();
		GameObject yorp = Find("Yorp");
		Place(yorp, 17.5f, 0.45f);
		float x = 16.4f;
		Place(keen, x, 0.9f);
		Frames(1);
		// Keen starts 1.1 left of the Yorp, at x 16.4. One frame later it has been pushed below x
		// 15.5.
		Assert.True(keen.transform.position.x < x - 0.9f);

		// At y 1.86 over the Yorp's x, Keen lands from above. This stuns the Yorp, disables its
		// stun collider and zeroes its input; thirty frames after Keen leaves, the push collider
		// is enabled again.
		Place(keen, yorp.transform.position.x, 1.86f);
		Frames(2);
		Assert.True(Playing(yorp, "stun"));
		Assert.False(Find("Stun").GetComponent<Collider>().enabled);
		Assert.Equal(0, yorp.GetComponent<EnemyStateMachine>()._horizontalInput);
		Place(keen, 10, 0.9f);
		Frames(30);
		Assert.True(Find("Push").GetComponent<Collider>().enabled);
	}

	[Fact]
	public void TheGargChargesTowardThePlayersSideAndEatsIt()
	{
		GameObject keen = EnterLevel();
		GameObject garg = Find("Garg");
		// Keen stands 3.5 to the right of the Garg, so the Garg charges right with input 1 and
		// then plays eatRight once Keen is gone.
		Place(keen, garg.transform.position.x + 3.5f, 0.9f);
		Frames(1);
		Assert.True(Playing(garg, "chargeRight"));
		Assert.Equal(1, garg.GetComponent<EnemyStateMachine>()._horizontalInput);

		Until(() => !keen.activeSelf);
		Assert.True(Playing(garg, "eatRight"));
		Until(() => Application.loadedLevelName == "Map");
		Assert.Equal(2, Game.GetLives());
	}

	[Fact]
	public void PatPatReactsToThePlayerAboveAndEatsItOnContact()
	{
		GameObject keen = EnterLevel();
		GameObject patPat = Scenes.Trigger("PatPat", null, new Vector3(20, 0.5f, 0), Vector3.one);
		Scenes.Add<PatPat>(patPat, "_animationController", Scenes.Controller<PatPatAnimationController>(patPat, "idle", "clear1", "clear2", "eatUp", "eatLeft", "eatRight"));
		Frames(1);
		Assert.True(Playing(patPat, "idle"));

		Place(keen, 20, 3);
		Frames(1);
		Assert.True(Playing(patPat, "clear2"));
		// At x 19.2 Keen is left of and touching the unit trigger at x 20, so PatPat eats to the
		// left.
		Place(keen, 19.2f, 0.9f);
		Frames(1);
		Assert.True(Playing(patPat, "eatLeft"));
		Assert.False(keen.activeSelf);
		Until(() => Application.loadedLevelName == "Map");
		Assert.Equal(2, Game.GetLives());
	}

	[Fact]
	public void AShotIntoAGroupDamagesOneEnemyAndSolidsStopShots()
	{
		GameObject keen = EnterLevel();
		Place(keen, 18, 0.9f);
		// The second enemy stands at 20.3 and the first is moved to 20, so one shot fired right
		// from x 18 meets both; only one may die.
		GameObject[] group = { Find("Yorp"), Scenes.Enemy("Second", 20.3f, Enums.Characters.Yorp, new[] { 0, 1 }) };
		Place(group[0], 20, 0.45f);
		Game.UpdateAmmo(2);
		Frames(1, "c");
		Frames(5);
		Assert.Single(group, enemy => enemy.GetComponent<EnemyStateMachine>()._isDead);

		// After walking left, the second shot is expected, per the test name, to be stopped by a
		// solid; no projectile remains and both ammo are spent.
		Frames(40, "left");
		Press("c");
		Frames(10);
		Assert.Empty(Object.FindObjectsOfType<Projectile>());
		Assert.Equal(0, Game.GetAmmo());
	}

	[Fact]
	public void FieldsHurtJumpThroughPlatformsOpenFromBelowAndTilesBlink()
	{
		GameObject keen = EnterLevel();
		GameObject field = Scenes.Trigger("Field", null, new Vector3(20, 1, 0), Vector3.one);
		Scenes.Add<FieldDetector>(field, "_effectPrefab", Scenes.Timed("Zap", 1));
		GameObject platform = Scenes.Solid("Platform", new Vector3(4, 2.2f, 0), new Vector3(2, 0.2f, 4));
		platform.AddComponent<MeshCollider>().size = new Vector3(2, 0.2f, 4);
		Object.Destroy(platform.GetComponent<BoxCollider>());
		// The Under trigger spans x 3 to 5 and y 1 to 2, below the platform. Keen at x 4 disables
		// the platform's collider so it can pass up through; at x 1 the collider is back.
		Scenes.Add<JumpThrough>(Scenes.Trigger("Under", null, new Vector3(4, 1.5f, 0), new Vector3(2, 1, 4)), "_meshCollider", platform.GetComponent<MeshCollider>());
		GameObject tile = Scenes.Make("Tile");
		GameObject shown = Scenes.Make("Shown", tile.transform);
		shown.SetActive(false);
		Scenes.Clips(tile, Scenes.Clip("blink", 1, new AnimationEvent { functionName = "PlayBlink", time = 0.1f }));
		Scenes.Add<Tile2>(tile, "_platform", shown);

		Place(keen, 4, 0.9f);
		Frames(1);
		Assert.False(platform.GetComponent<MeshCollider>().enabled);
		Place(keen, 1, 0.9f);
		Frames(1);
		Assert.True(platform.GetComponent<MeshCollider>().enabled);

		tile.GetComponent<Animation>().Play("blink");
		// The blink clip fires PlayBlink at 0.1 s. The shown child is active after six frames and
		// inactive again twelve frames later.
		Frames(6);
		Assert.True(shown.activeSelf);
		Frames(12);
		Assert.False(shown.activeSelf);

		Place(keen, 20, 0.9f);
		Frames(1);
		// The Zap effect is spawned under the field, and Keen plays its death.
		Assert.Equal("Zap", field.transform.GetChild(0).name);
		Assert.True(Playing(keen, "deathRight"));
	}
}
