/*
 * Checks the world map: booting from the Bootloader scene, placing level markers and the player,
 * walking over the planet, and entering levels with C. Each test loads scenes by name and reads
 * GameManager's level profiles, current profile and items.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MapTests : GameTest
{
	[Fact]
	public void BootLoadsTheMapResetsTheGameAndShowsTheIntro()
	{
		// A part is given before booting so that the reset can be seen: GetPart1 is false
		// afterwards.
		Game.UpdateValue((int)Item.ItemType.Part, 1);
		Load("Bootloader");
		Frames(2);

		Assert.Equal("Map", Application.loadedLevelName);
		Assert.False(Game.GetPart1());
		Assert.True(Game.GameStartedForFirstTime());
		Assert.Contains("To enter a level, approach the level and hit C.", Texts());
		// While the intro is shown, time runs at 0.001.
		Assert.Equal(0.001f, Time.timeScale);
	}

	[Fact]
	public void TheMapSpawnsEachMarkerAndPutsThePlayerAtTheLevelJustPlayed()
	{
		Game._currentLevelProfile = Game._levelProfiles[2];
		Load("Map");

		LevelController[] markers = Object.FindObjectsOfType<LevelController>();
		// The markers come back in the same order as the profiles, each at its profile's
		// RespawnPosition.
		Assert.Equal(Game._levelProfiles, markers.Select(m => m._profile));
		Assert.All(markers, m => Assert.Equal(m._profile.RespawnPosition, m.transform.position));
		Assert.Equal(Game._levelProfiles[2].RespawnPosition, Find("Player").transform.position);
		Assert.Contains("Arrows or WASD to MOVE", StandIn.GuiTexts);

		// After a restart the player starts at the origin. Completing the level at index 2 and
		// returning puts the player back at that level's RespawnPosition.
		GameManager.hasRestarted = true;
		Game.StartGame();
		Load("Map");
		Assert.Equal(Vector3.zero, Find("Player").transform.position);
		Place(EnterLevel(2), 40, 0.9f);
		Until(() => Application.loadedLevelName == "Map");
		Frames(1);
		Assert.Equal(Game._levelProfiles[2].RespawnPosition, Find("Player").transform.position);
	}

	[Fact]
	public void ThePlayerWalksOverThePlanetTurningToTheKeysAndIsPulledToIt()
	{
		Load("Map");
		GameObject player = Find("Player"), model = Find("Keen");
		Frames(30);
		Assert.True(player.transform.position.y < -0.1f);

		// Holding left moves the player below x -0.03 and turns the model to a yaw between 60 and
		// 90. Releasing left returns the model to idle within one frame.
		Frames(10, "left");
		Assert.True(player.transform.position.x < -0.03f);
		Assert.InRange(model.transform.localEulerAngles.y, 60, 90);
		Assert.True(Playing(model, "run"));

		Frames(1);
		Assert.True(Playing(model, "idle"));
	}

	[Fact]
	public void CAtAMarkerEntersItsLevelUntilTheLevelIsCompleted()
	{
		Load("Bootloader");
		Frames(30);
		Press("space");
		Frames(30);
		Frames(20, "right");
		Press("space");
		Press("c");
		// The first C press leaves the Map loaded; the second enters 1_City with the first profile
		// as current.
		Assert.Equal("Map", Application.loadedLevelName);
		Frames(30);
		Press("space");
		Press("c");
		Assert.Equal("1_City", Application.loadedLevelName);
		Assert.Same(Game._levelProfiles[0], Game._currentLevelProfile);

		Place(Find("Keen"), 34, 0.9f);
		Until(() => Application.loadedLevelName == "Map", "right");
		Frames(1);
		Assert.True(Game._levelProfiles[0].Completed);
		Assert.Equal(Game._levelProfiles[0].RespawnPosition, Find("Player").transform.position);
		// At the marker of a completed level, C keeps the Map loaded.
		Press("c");
		Assert.Equal("Map", Application.loadedLevelName);
	}
}
