/*
 * Checks the player in the first level: walking and facing, jumping onto a ledge, the pogo, the
 * ray gun, and damage and death. Highest plays single frames and keeps the greatest y the object
 * reaches; the jump and pogo checks compare these heights.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayerTests : GameTest
{
	private static float Highest(int frames, GameObject go)
	{
		// The height starts at the current y, so zero frames returns the present height.
		float highest = go.transform.position.y;
		for (int i = 0; i < frames; i++) {
			StandIn.Frames(1);
			highest = System.Math.Max(highest, go.transform.position.y);
		}
		return highest;
	}

	[Fact]
	public void ThePlayerWalksFacesTheWayItGoesAndJumpsOntoTheLedge()
	{
		GameObject keen = EnterLevel();
		Frames(10, "left");
		Assert.True(keen.transform.position.x < 0.5f);
		// The model rotation is 90 when facing left and 270 when facing right.
		Assert.Equal(90, keen.GetComponent<Keen>()._modelRotation.y);
		Assert.Equal(90, keen.transform.GetChild(0).localEulerAngles.y, 3);
		Assert.True(Playing(keen, "moveLeft"));
		Frames(1);
		Assert.True(Playing(keen, "idleLeft"));

		Place(keen, 10, 0.9f);
		Frames(1, "right", "x");
		Assert.Equal(270, keen.GetComponent<Keen>()._modelRotation.y);
		Frames(20, "right");
		Assert.True(Playing(keen, "jumpRight"));
		Frames(20);
		// A jump from x 10 while holding right lands on the ledge at y 2.9.
		Assert.Equal(2.9f, keen.transform.position.y, 1);
		Assert.True(keen.transform.position.x > 10.5f);
	}

	[Fact]
	public void ThePogoBouncesHigherThanAJumpOnlyOnceItIsCollected()
	{
		GameObject keen = EnterLevel();
		Frames(1, "x");
		float jump = Highest(40, keen);
		Press("z");
		// Before the pogo is collected, z does nothing: the highest point stays at ground height
		// 0.9.
		Assert.Equal(0.9f, Highest(40, keen), 1);

		Place(keen, 35, 0.9f);
		Frames(5);
		Assert.True(Game.GetPogo());
		Press("z");
		// Once collected at x 35, the pogo bounce rises more than 0.5 above the plain jump. A
		// second z press stops bouncing.
		Assert.True(Highest(60, keen) > jump + 0.5f);
		Press("z");
		Frames(60);
		Assert.Equal(0.9f, Highest(40, keen), 1);
	}

	[Fact]
	public void FireShootsTheRayGunAtTheYorpOnlyWithAmmoAndAfterTheReload()
	{
		GameObject keen = EnterLevel();
		Place(keen, 14.2f, 0.9f);
		Press("c");
		Assert.Empty(Object.FindObjectsOfType<Projectile>());

		Game.UpdateAmmo(2);
		Press("space");
		// While paused, fire spends nothing and makes no shot.
		Press("c");
		Assert.Empty(Object.FindObjectsOfType<Projectile>());
		Assert.Equal(2, Game.GetAmmo());
		Frames(30);
		Press("space");
		Frames(1, "c");
		Projectile shot = Object.FindObjectsOfType<Projectile>().Single();
		Assert.Equal(Vector3.right, shot.transform.right);
		Assert.Equal(1, Game.GetAmmo());
		Frames(1);
		// Fire pressed one frame after a shot makes none, so ammo stays at 1 until the reload.
		Press("c");
		Assert.Equal(1, Game.GetAmmo());

		Frames(10);
		Assert.True(Find("Yorp").GetComponent<EnemyStateMachine>()._isDead);
		Assert.Contains(Object.FindObjectsOfType<Transform>(), t => t.name == "HitEffect");
		Assert.Empty(Object.FindObjectsOfType<Projectile>());
	}

	[Fact]
	public void HitsBlinkTheLastDissolvesAndThePlayersDeathCostsALife()
	{
		GameObject keen = EnterLevel();
		GameObject vorticon = Scenes.Enemy("Vorticon", 5, Enums.Characters.Vorticon, new[] { 0, 1 });
		Renderer body = vorticon.GetComponentsInChildren<Renderer>()[0];
		Frames(1);
		// Reading material gives this renderer its own copy, so blue is set on the copy the game
		// will recolour.
		body.material.color = Color.blue;
		Health health = vorticon.GetComponent<Health>();
		health.TakeDamage();
		Frames(5);
		health.TakeDamage();
		// A hit during a blink shows white; fifteen frames later the colour is back to blue.
		Assert.Equal(Color.white, body.material.color);
		Frames(15);
		Assert.Equal(Color.blue, body.material.color);

		// Two more hits make four in all, which kills the Vorticon and disables its collider.
		// After 120 frames the dissolve _Amount has reached 1.
		for (int i = 0; i < 2; i++) health.TakeDamage();
		Assert.True(vorticon.GetComponent<EnemyStateMachine>()._isDead);
		Assert.False(vorticon.GetComponent<Collider>().enabled);
		Frames(1);
		Assert.Contains(Object.FindObjectsOfType<Transform>(), t => t.name == "Sparkle");
		Frames(120);
		Assert.True(body.material.GetFloat("_Amount") >= 1);

		keen.GetComponent<Health>().TakeDamage();
		Frames(1);
		Assert.True(Playing(keen, "deathRight"));
		// After one hit Keen plays its death but stays active until the Map loads with two lives.
		Assert.True(keen.activeSelf);
		Until(() => Application.loadedLevelName == "Map");
		Assert.Equal(2, Game.GetLives());
	}
}
