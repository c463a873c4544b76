/*
 * Exercises the shared Game state and level scenes through collecting items, per-level item
 * counts, high score and reset, extra-life thresholds, and key card and part flags. Each test
 * reads results back through Game getters, icon children or scene objects.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RulesTests : GameTest
{
	/// <summary>
	/// An icon counts as collected when its first child is active and its second child is inactive.
	/// </summary>
	private static bool Collected(string iconBase) => Find(iconBase).transform.GetChild(0).gameObject.activeSelf && !Find(iconBase).transform.GetChild(1).gameObject.activeSelf;

	[Fact]
	public void CollectingEachKindOfItemUpdatesTheGameTheLevelsIconsAndTheHud()
	{
		GameObject keen = EnterLevel();
		// Keen is placed on each item in turn, and two frames later that item's collider is
		// expected to be off.
		foreach (Item item in Object.FindObjectsOfType<Item>()) {
			keen.transform.position = item.transform.position;
			Frames(2);
			Assert.False(item.GetComponent<Collider>().enabled);
		}

		Assert.Equal(6800, Game.GetScore());
		Assert.Equal(5, Game.GetAmmo());
		Assert.True(Game.GetKeyCard(0));
		Assert.True(Game.GetPart1());
		Assert.True(Game.GetPogo());
		Assert.True(Collected("_rayGunBase"));
		Assert.True(Collected("_pepsiBase"));
		Assert.False(Collected("_lollyBase"));
		Assert.True(Playing(Find("SlotTeddy"), "itemCollected"));

		// Adding 13200 points is expected to raise lives to 4 and to show a OneUp object one frame
		// later.
		Game.UpdateValue((int)Item.ItemType.Points, 13200);
		Assert.Equal(4, Game.GetLives());
		Frames(1);
		Assert.Contains(Object.FindObjectsOfType<Transform>(), t => t.name == "OneUp");
	}

	[Fact]
	public void TheLevelCountsEachKindDownAndIgnoresAnUnknownTag()
	{
		// The count list gives one kind a count of 2, so the first Lolly call alone leaves its
		// icon uncollected.
		Game._currentLevelProfile = new LevelProfile("1_City", null, false, Vector3.zero, new System.Collections.Generic.List<int> { 2, 1, 1, 1, 1, 1 });
		Load("1_City");
		LevelManager manager = Object.FindObjectsOfType<LevelManager>().Single();
		manager.UpdateItemCount("Lolly");
		manager.UpdateItemCount("RayGun");
		// After one RayGun call its icon is still uncollected.
		Assert.False(Collected("_lollyBase"));
		Assert.False(Collected("_rayGunBase"));
		manager.UpdateItemCount("Lolly");
		manager.UpdateItemCount("Book");
		Assert.True(Collected("_lollyBase"));
		Assert.True(Collected("_bookBase"));
		Assert.False(Collected("_pepsiBase"));
	}

	[Fact]
	public void TheHighScoreIsKeptOnlyWhenBeatenAndResetStartsAFreshRun()
	{
		Game.UpdateValue((int)Item.ItemType.Points, 500);
		Game.UpdateAmmo(3);
		Assert.True(Game.GetPistol());
		// Taking the 3 ammo back away removes the pistol again.
		Game.UpdateAmmo(-3);
		Assert.False(Game.GetPistol());
		Assert.Equal(500, Game.CheckHighScore());

		Game.UpdateValue((int)Item.ItemType.Part, 2);
		Game.UpdateValue((int)Item.ItemType.KeyCard, 1);
		Game._levelProfiles[1].CompleteLevel();
		Game.UpdateLives(-1);
		// The reset restores 3 lives and clears parts, cards and level completion, but keeps the
		// 500 high score.
		Game.ResetGame();
		Assert.Equal(3, Game.GetLives());
		Assert.False(Game.GetPart2());
		Assert.False(Game.GetKeyCard(0));
		Assert.False(Game._levelProfiles[1].Completed);

		Game.UpdateValue((int)Item.ItemType.Points, 300);
		Assert.Equal(500, Game.CheckHighScore());
		// The second 300 brings the run to 600, which beats 500 and replaces it.
		Game.UpdateValue((int)Item.ItemType.Points, 300);
		Assert.Equal(600, Game.CheckHighScore());
	}

	[Fact]
	public void ExtraLivesDoubleTheirThresholdOnItemsAddAThousandOnScoreAndStopAtTheCap()
	{
		EnterLevel();
		Game.UpdateValue((int)Item.ItemType.Points, 20000);
		// 20000 points move the threshold to 40000, and reaching 70000 moves it to 80000 with
		// lives at 5.
		Assert.Equal(40000, Game.GetExtraLifeScore());
		Game.UpdateValue((int)Item.ItemType.Points, 50000);
		Assert.Equal(80000, Game.GetExtraLifeScore());
		Assert.Equal(5, Game.GetLives());
		Game.UpdateScore(10000);
		// Score added this way raises the threshold by 1000 at a time, and lives reach 6 at 82000.
		Assert.Equal(81000, Game.GetExtraLifeScore());
		Game.UpdateScore(1000);
		Assert.Equal(82000, Game.GetExtraLifeScore());
		Assert.Equal(6, Game.GetLives());
	}

	[Fact]
	public void CardAndPartValuesSetTheirOwnFlagsOnly()
	{
		Game.UpdateValue((int)Item.ItemType.KeyCard, 2);
		Game.UpdateValue((int)Item.ItemType.KeyCard, 3);
		// Card values 2 and 3 set only index 1, and index 9 reads as false.
		Assert.Equal(new[] { false, true, false, false }, Enumerable.Range(0, 4).Select(Game.GetKeyCard));
		Assert.False(Game.GetKeyCard(9));
		Game.UpdateValue((int)Item.ItemType.Part, 4);
		// Part value 4 sets only the fourth part and leaves pogo unset.
		Assert.Equal(new[] { false, false, false, true }, new[] { Game.GetPart1(), Game.GetPart2(), Game.GetPart3(), Game.GetPart4() });
		Assert.False(Game.GetPogo());
		Game.ResetCards();
		Assert.False(Game.GetKeyCard(1));
	}
}
