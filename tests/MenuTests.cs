/*
 * Checks the pause menu, the ship panel, the credits and the HUD. Tests set game values directly,
 * press keys, and then check menu states, time scale, icons and texts.
 */
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	/// <summary>
	/// An icon counts as shown when the first child of its base object is active.
	/// </summary>
	private static bool Shows(string iconBase) => Find(iconBase).transform.GetChild(0).gameObject.activeSelf;

	/// <summary>
	/// Reads the state on layer 0 of the pause menu's Animator.
	/// </summary>
	private static bool In(string state) => Find("PauseMenu").GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName(state);

	[Fact]
	public void SpaceOpensThePauseMenuWithTheGamesValuesAndClosesItOnceThePanelIsIn()
	{
		EnterLevel();
		Game.UpdateValue((int)Item.ItemType.Points, 300);
		Game.UpdateAmmo(4);
		Game.UpdateValue((int)Item.ItemType.Part, 0);
		Game.UpdateValue((int)Item.ItemType.KeyCard, 2);
		// With one of the three lives lost, keen2 is shown and keen3 under menu1Arm is hidden.
		Game.UpdateLives(-1);
		Press("space");
		Assert.True(In("menuIn"));
		Assert.Equal(0.001f, Time.timeScale);
		Assert.Subset(new System.Collections.Generic.HashSet<string>(Texts()), new System.Collections.Generic.HashSet<string> { "300", "20000", "4" });
		Assert.True(Find("keen2").activeSelf);
		Assert.False(Find("menu1Arm").transform.Find("keen3").gameObject.activeSelf);
		Assert.True(Shows("_pogoBase") && Shows("_pistolBase") && Shows("_keyCardRedBase"));
		Assert.False(Shows("_part1Base") || Shows("_keyCardYellowBase"));

		Press("space");
		// A second space right after opening is ignored. Only after thirty more frames does space
		// close the menu and bring time back to 1.
		Assert.True(In("menuIn"));
		Frames(30);
		Press("space");
		Assert.True(In("off"));
		Assert.Equal(1, Time.timeScale);

		GameObject menu = Find("PauseMenu");
		Scenes.Clips(menu, Scenes.Clip("menuOut", 0.2f));
		EQEQAnimationManager realTime = menu.AddComponent<EQEQAnimationManager>();
		Press("space");
		realTime.PlayAnimation("menuOut");
		// The menuOut clip lasts 0.2 s, which is ten frames of 0.02 s. _canSwitch is still false
		// after five frames and true after eleven.
		Frames(5);
		Assert.False(menu.GetComponent<PauseMenu>()._canSwitch);
		Frames(6);
		Assert.True(menu.GetComponent<PauseMenu>()._canSwitch);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void AnIncompleteShipTogglesThePartsPanelWhilePauseWaits()
	{
		Load("Map");
		Assert.True(Find("IncompleteEffects").activeSelf);
		Frames(30);
		PauseMenu menu = Find("PauseMenu").GetComponent<PauseMenu>();
		Until(() => menu._inShipRange, "left");
		Press("c");
		Assert.True(In("shipIn"));
		Frames(30);
		// While the ship panel is in, space changes nothing; a second C closes the panel.
		Press("space");
		Assert.True(In("shipIn"));
		Press("c");
		Assert.True(In("off"));
	}

	[Fact]
	public void WithAllPartsTheShipFliesOffTheCreditsRollAndSpaceRestarts()
	{
		Load("Bootloader");
		Frames(30);
		Press("space");
		for (int part = 1; part <= 4; part++) Game.UpdateValue((int)Item.ItemType.Part, part);
		Game.UpdateValue((int)Item.ItemType.Points, 1234);
		Game.ReturnToMap();
		Frames(31);
		Assert.True(Find("CompleteEffects").activeSelf);
		GameObject camera = Find("Camera"), player = Find("Player"), model = Find("Keen");
		Until(() => Find("PauseMenu").GetComponent<PauseMenu>()._inShipRange, "left");
		// The slow lerp keeps the camera mid-blend when it is attached to the ship, which the next
		// distance check needs.
		StandIn.Set(Find("Ship").GetComponent<Ship>(), "_cameraLerpSpeed", 0.02f);
		Press("c");
		Assert.False(model.activeSelf);
		Assert.False(player.GetComponent<Planet_PlayerController>().enabled);
		// Riding with the ship in the middle of the blend doesn't make the camera jump.
		Until(() => camera.transform.parent != null);
		Vector3 attached = camera.transform.position;
		Frames(1);
		// One frame after attaching, the camera moves less than 0.1.
		Assert.True(Vector3.Distance(attached, camera.transform.position) < 0.1f);

		Until(() => System.Array.IndexOf(Texts(), "Credits") >= 0);
		Assert.Equal("Ship", camera.transform.parent.name);
		Until(() => System.Array.IndexOf(Texts(), "Thanks for playing :D") >= 0);
		// With no earlier score, the high score and this score are both 1234.
		Assert.Contains("High score: 1234", Texts());
		Assert.Contains("Your score: 1234", Texts());

		Frames(30);
		Press("space");
		Frames(2);
		Assert.Equal("Map", Application.loadedLevelName);
		// Space after the credits restarts: the Map loads, the player is at the origin and the
		// score is 0.
		Assert.Equal(Vector3.zero, Find("Player").transform.position);
		Assert.Equal(0, Game.GetScore());
	}

	[Fact]
	public void TheHudShowsTheControlsScoreAndAmmoAndAveragesTheFps()
	{
		EnterLevel();
		Game.UpdateValue((int)Item.ItemType.Points, 250);
		Game.UpdateAmmo(3);
		Frames(30);
		Assert.Subset(new System.Collections.Generic.HashSet<string>(StandIn.GuiTexts), new System.Collections.Generic.HashSet<string> { "Score: 250", "Ammo: 3", "Z or L to POGO" });
		// At 0.02 s per frame, thirty frames average to 50 frames per second.
		Assert.Equal(50, Find("HUD").GetComponent<HUDFPS>().fps, 1);
	}
}
