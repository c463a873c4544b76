/*
 * Builds small scenes with the Scenes helpers, plays frames through the GameTest base, and checks
 * the effect and animation components by their animation states, texts, particle counts,
 * transforms and material values. The controller test finds its work by reflection. It takes each
 * AnimationClip field's name without its first character as a clip name, and maps each public
 * method named Play… to the clip named by the rest of the method name with its first letter
 * lowered. Its results therefore depend on those naming patterns holding in every controller
 * listed.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class EffectTests : GameTest
{
	[Fact]
	public void TheHologramTypesItsMessageWhileThePlayerStaysAndClearsItOnLeaving()
	{
		GameObject keen = EnterLevel();
		GameObject message = Scenes.Make("Message");
		TextMesh text = Scenes.Make("Text", message.transform).AddComponent<TextMesh>();
		text.text = "Hi yorp";
		ParticleSystem sparks = Scenes.Make("Sparks", message.transform).AddComponent<ParticleSystem>();
		sparks.Emit(5);
		// The message is seven characters long. The checks below expect it to be partly typed
		// ("H") after two frames and whole after forty more.
		Scenes.Add<Message>(message, "_animation", Scenes.Clips(message, Scenes.Clip("outro")), "_particles", new[] { sparks }, "messageLength", 0.6f, "textMesh", new[] { text });
		// The message is made a prefab before the holo refers to it. The later Single and Empty
		// checks count only the copy the holo shows, not this source object.
		StandIn.Prefab(message);
		// The trigger is centred at x 2.5 with width 2, so it spans x 1.5 to 3.5: placing Keen at
		// 2.5 is inside and at 0 is outside.
		GameObject holo = Scenes.Trigger("Holo", null, new Vector3(2.5f, 1, 0), new Vector3(2, 2, 1));
		Scenes.Add<YorpHolo>(holo, "_animationController", Scenes.Controller<YorpHoloAnimationController>(holo, "intro", "loop", "outro"),
			"_messageMount", holo.transform, "_message", message);

		Place(keen, 2.5f, 0.9f);
		Frames(2);
		Assert.True(Playing(holo, "intro"));
		Assert.Equal("H", Texts().Last());
		Frames(40);
		Assert.True(Playing(holo, "loop"));
		Assert.Equal("Hi yorp", Texts().Last());

		Place(keen, 0, 0.9f);
		Frames(1);
		Assert.True(Playing(holo, "outro"));
		// Exactly one shown message must exist here. Its text has been cleared and its particles
		// emptied on leaving, and thirty frames later it is gone.
		Message shown = Object.FindObjectsOfType<Message>().Single();
		Assert.Equal("", shown.GetComponentsInChildren<TextMesh>()[0].text);
		Assert.Equal(0, shown.GetComponentsInChildren<ParticleSystem>()[0].particleCount);
		Frames(30);
		Assert.Empty(Object.FindObjectsOfType<Message>());

		// Leaving during the intro keeps the loop from starting after the outro.
		Place(keen, 2.5f, 0.9f);
		Frames(2);
		Place(keen, 0, 0.9f);
		Frames(40);
		// Forty frames were enough for the intro to give way to the loop in the first pass, so a
		// loop here would mean the early leave was lost.
		Assert.False(Playing(holo, "loop"));
	}

	[Fact]
	public void TheButlerWalksAndTurnsAroundAtThePathEdges()
	{
		GameObject butler = Scenes.Make("Butler", null, Vector3.zero, "Butler");
		butler.AddComponent<CharacterController>();
		Transform slot = Scenes.Make("Slot", butler.transform).transform;
		// The Butler moves at speed 2. The edges below are unit triggers at x 3 (right edge) and x
		// -3 (left edge).
		Scenes.Add<Butler>(butler, "_slot", slot, "_canMove", true, "_speed", 2);
		Scenes.Add<ButlerPathEdge>(Scenes.Trigger("RightEdge", null, new Vector3(3, 0, 0), Vector3.one), "_rightEdge", true);
		Scenes.Add<ButlerPathEdge>(Scenes.Trigger("LeftEdge", null, new Vector3(-3, 0, 0), Vector3.one), "_rightEdge", false);
		Frames(1);
		// A yaw of 270 is the walk toward +x. After the right edge turns the Butler, the yaw
		// becomes 90 and x falls back below 1.9.
		Assert.Equal(270, slot.eulerAngles.y, 1);

		Until(() => butler.transform.position.x > 1.9f);
		Frames(30);
		Assert.Equal(90, slot.eulerAngles.y, 1);
		Assert.True(butler.transform.position.x < 1.9f);
		Until(() => butler.transform.position.x < -1.9f);
		Frames(30);
		Assert.Equal(270, slot.eulerAngles.y, 1);
		Assert.True(butler.transform.position.x > -1.9f);
	}

	[Fact]
	public void TheCameraFollowsThePlayerInsideItsBounds()
	{
		GameObject keen = EnterLevel();
		Transform camera = Find("Camera").transform;
		// With the player at the level start the camera sits at x 12.2. With the player at x 20 it
		// takes the player's x exactly, while y and z stay.
		Assert.Equal(new Vector3(12.2f, 7.7f, -10), camera.position);
		Place(keen, 20, 0.9f);
		Frames(1);
		Assert.Equal(new Vector3(20, 7.7f, -10), camera.position);

		// With time stopped the frame still ends, and the camera stays.
		Place(keen, 25, 0.9f);
		Time.timeScale = 0;
		// Ends runs the frame on a task and waits five seconds, so an update that never finishes
		// with zero time scale fails the test instead of hanging it. The camera must not follow
		// the move to x 25.
		Assert.True(Ends(() => Frames(1)));
		Assert.Equal(new Vector3(20, 7.7f, -10), camera.position);
	}

	[Fact]
	public void EffectComponentsSpawnAndDestroyTheirObjects()
	{
		GameObject effect = StandIn.Prefab(Scenes.Make("Effect"));
		GameObject lamps = Scenes.Make("Lamps");
		Scenes.Make("A", lamps.transform);
		Scenes.Make("B", lamps.transform, Vector3.right);
		Scenes.Add<AddParticles>(lamps, "_effect", effect);
		GameObject smoke = Scenes.Make("Smoke");
		ParticleSystem particles = smoke.AddComponent<ParticleSystem>();
		particles.duration = 0.1f;
		Scenes.Add<DestroyAfterParticles>(smoke, "_particles", particles);
		GameObject timed = Scenes.Timed("Timed", 0.1f);
		// timed is reassigned to the instantiated copy, so the null check at the end concerns the
		// copy, not the original.
		timed = Object.Instantiate(timed, Vector3.zero, Quaternion.identity);
		GameObject target = Scenes.Make("Target");
		GameObject destroyer = Scenes.Make("Destroyer");
		// The 0.2 s clip fires DestroyPrefab at 0.1 s. The target passed as _prefab is expected to
		// be destroyed by the end.
		Scenes.Clips(destroyer, Scenes.Clip("end", 0.2f, new AnimationEvent { functionName = "DestroyPrefab", time = 0.1f }));
		Scenes.Add<DestroyGameObject>(destroyer, "_prefab", target);
		Transform anchor = Scenes.Make("Anchor", null, new Vector3(2, 0, 0)).transform;
		GameObject spawner = Scenes.Make("Spawner");
		Scenes.Clips(spawner, Scenes.Clip("spawn", 0.2f, new AnimationEvent { functionName = "SpawnPrefab", stringParameter = "Menu1_Text", time = 0.1f }));
		Scenes.Add<SpawnGameObject>(spawner, "_spawnOnStart", true, "_attachToParent", true, "_prefab", effect, "_parent", anchor);
		Scenes.Add<SpawnTwoGameObjects>(spawner, "_spawnOnStart", true, "_prefabs", new[] { effect, effect }, "_parent", anchor);
		Frames(1);
		// Five copies are expected: one for each of the two lamp children from AddParticles, one
		// from SpawnGameObject and two from SpawnTwoGameObjects.
		Assert.Equal(5, Object.FindObjectsOfType<Transform>().Count(t => t.name == "Effect"));
		Assert.Equal("Effect", lamps.transform.GetChild(1).GetChild(0).name);
		// The copy under lamp B sits at B's position, x 1.
		Assert.Equal(new Vector3(1, 0, 0), lamps.transform.GetChild(1).GetChild(0).position);
		// Both spawners are given the anchor as parent, yet it holds just one child after the
		// first frame.
		Assert.Equal(1, anchor.childCount);

		spawner.GetComponent<Animation>().Play("spawn");
		destroyer.GetComponent<Animation>().Play("end");
		Frames(10);
		// The SpawnPrefab event fired with the string "Menu1_Text" leaves a second child under the
		// anchor carrying that name.
		Assert.Equal("Menu1_Text", anchor.GetChild(1).name);
		// These use the engine's equality, where a destroyed object compares equal to null; the
		// effect prefab itself must survive.
		Assert.True(target == null && smoke == null && timed == null);
		Assert.False(effect == null);
	}

	[Fact]
	public void EffectComponentsDriveClipSpeedsTheDissolveAndRealTimeClips()
	{
		GameObject animated = Scenes.Make("Animated");
		Animation animation = Scenes.Clips(animated, Scenes.Clip("a"), Scenes.Clip("b"));
		Scenes.Add<RandomAnimationSpeed>(animated, "_minimumSpeed", 0.5f, "_maxSpeed", 2);
		GameObject dissolving = Scenes.Make("Dissolving");
		dissolving.AddComponent<Renderer>().material = new Material();
		Scenes.Add<Timed>(dissolving, "m_fDestruktionSpeed", 1);
		GameObject extras = Scenes.Make("Extras");
		Animation realTime = Scenes.Clips(extras, Scenes.Clip("menuIn", 1));
		AnimationExtras player = extras.AddComponent<AnimationExtras>();

		Frames(50);
		Assert.All(animation.Cast<AnimationState>(), s => Assert.InRange(s.speed, 0.5f, 2));
		// GameTest seeds Random with 1, so the two clips get different random speeds in the same
		// way on every run.
		Assert.NotEqual(animation["a"].speed, animation["b"].speed);
		// _Amount is about 1 after fifty frames and at most 0.5 thirty frames later.
		Assert.Equal(1, dissolving.GetComponent<Renderer>().material.GetFloat("_Amount"), 1);
		Frames(30);
		Assert.InRange(dissolving.GetComponent<Renderer>().material.GetFloat("_Amount"), 0, 0.5f);

		Time.timeScale = 0;
		player.PlayOnce(realTime["menuIn"]);
		Frames(25);
		// With time scale 0, twenty-five frames advance the 1 s clip to 0.5 s, which is 0.02 s of
		// real time per frame; the clip is still enabled.
		Assert.Equal(0.5f, realTime["menuIn"].time, 1);
		Assert.True(realTime["menuIn"].enabled);
	}

	[Fact]
	public void AnimationControllersPlayEachClipAtOnceOrCrossfadeAsSetPerClip()
	{
		foreach (System.Type type in new[] { typeof(AnimationController), typeof(GargAnimationController), typeof(YorpAnimationController), typeof(VorticonAnimationController),
			typeof(PatPatAnimationController), typeof(YorpHoloAnimationController), typeof(KeenAnimationController) }) {
			GameObject go = Scenes.Make(type.Name);
			FieldInfo[] fields = type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			string[] clips = fields.Where(f => f.FieldType == typeof(AnimationClip)).Select(f => f.Name.Substring(1)).ToArray();
			// The controller type is known only at run time, so Scenes.Controller<T> is built and
			// called by reflection with the clip names found above.
			Component controller = (Component)typeof(Scenes).GetMethod("Controller").MakeGenericMethod(type).Invoke(null, new object[] { go, clips });
			Animation animation = go.GetComponent<Animation>();
			MethodInfo[] plays = type.GetMethods().Where(m => m.Name.StartsWith("Play")).ToArray();

			foreach (MethodInfo play in plays) {
				play.Invoke(controller, null);
				// For example, a method named PlayIdle selects the clip "idle".
				AnimationState state = animation[char.ToLower(play.Name[4]) + play.Name.Substring(5)];
				// With no crossfade set, each Play cuts straight to its clip: full weight and
				// exactly one enabled clip.
				Assert.True(state.weight == 1 && animation.Cast<AnimationState>().Count(s => s.enabled) == 1, type.Name + "." + play.Name);
			}

			animation.Stop();
			foreach (FieldInfo field in fields.Where(f => f.Name.Contains("Tran"))) StandIn.Set(controller, field.Name, 1);
			// Fields with "Tran" in their names are set to 1, and those ending in CrossfadeLength
			// are set to 0.5, before the second pass.
			foreach (FieldInfo field in fields.Where(f => f.Name.EndsWith("CrossfadeLength"))) StandIn.Set(controller, field.Name, 0.5f);
			foreach (MethodInfo play in plays) {
				AnimationState[] before = animation.Cast<AnimationState>().Where(s => s.enabled).ToArray();
				play.Invoke(controller, null);
				AnimationState state = animation[char.ToLower(play.Name[4]) + play.Name.Substring(5)];
				// Now each Play starts a fade: the new state is enabled at weight 0 and every clip
				// enabled before stays enabled. After Stop, the first call has no earlier clips to
				// keep.
				Assert.True(state.enabled && state.weight == 0 && before.All(s => s.enabled), type.Name + "." + play.Name);
			}
		}
	}
}
