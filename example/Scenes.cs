// The example host's content: the game's scenes and prefabs, which Unity keeps as engine files, built in code
// on the stand-in in stubs/UnityEngine. Art is a blank placeholder: empty meshes and materials, clips with only
// a name, a length and their events.
using System.Linq;
using UnityEngine;

public static class Scenes
{
	public static void Register()
	{
		GameObject projectile = Trigger("Projectile", null, Vector3.zero, Vector3.one * 0.3f);
		Add<Projectile>(projectile, "_hitEffects", new[] { Timed("HitEffect", 0.5f) });
		StandIn.AddResource("Projectile_default", projectile);
		StandIn.AddResource("Map_City", Marker("Map_City"));
		StandIn.AddResource("Map_Cave", Marker("Map_Cave"));
		StandIn.AddResource("Menu1_Text", Make("Menu1_Text")).AddComponent<TextMesh>();

		StandIn.AddScene("Bootloader", () => Make("Bootloader").AddComponent<Bootloader>());
		StandIn.AddScene("Map", Map);
		// Each level holds the ship part of its place in the profiles: 1 to 4, then again from 1.
		for (int i = 0; i < GameManager.Instance._levelProfiles.Count; i++) {
			int part = i % 4 + 1;
			StandIn.AddScene(GameManager.Instance._levelProfiles[i].Name, () => Level(part));
		}
	}

	public static GameObject Make(string name, Transform parent = null, Vector3 position = default(Vector3), string tag = "Untagged")
	{
		GameObject go = new GameObject(name) { tag = tag };
		go.transform.parent = parent;
		go.transform.localPosition = position;
		return go;
	}

	public static T Add<T>(GameObject go, params object[] fields) where T : Component, new() => StandIn.Set(go.AddComponent<T>(), fields);

	public static GameObject Trigger(string name, Transform parent, Vector3 position, Vector3 size, string tag = "Untagged")
	{
		GameObject go = Make(name, parent, position, tag);
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.size = size;
		box.isTrigger = true;
		return go;
	}

	public static GameObject Solid(string name, Vector3 position, Vector3 size, Transform parent = null)
	{
		GameObject go = Trigger(name, parent, position, size, "Solid");
		go.GetComponent<BoxCollider>().isTrigger = false;
		return go;
	}

	public static AnimationClip Clip(string name, float length = 0.5f, params AnimationEvent[] events)
	{
		bool loop = new[] { "idle", "move", "run", "charge", "loop", "shipLoop" }.Any(name.StartsWith);
		AnimationClip clip = new AnimationClip { name = name, length = length, wrapMode = loop ? WrapMode.Loop : WrapMode.Once };
		foreach (AnimationEvent evt in events) clip.AddEvent(evt);
		return clip;
	}

	public static Animation Clips(GameObject go, params AnimationClip[] clips)
	{
		Animation animation = go.AddComponent<Animation>();
		foreach (AnimationClip clip in clips) animation.AddClip(clip, clip.name);
		return animation;
	}

	// An animation controller with each clip in the field named after it.
	public static T Controller<T>(GameObject go, params string[] clips) where T : Component, new()
	{
		T controller = Add<T>(go, "_animation", Clips(go, clips.Select(name => Clip(name)).ToArray()));
		foreach (AnimationState state in go.GetComponent<Animation>()) StandIn.Set(controller, "_" + state.name, state.clip);
		return controller;
	}

	public static Renderer Model(GameObject owner)
	{
		Renderer renderer = Make("Model", owner.transform).AddComponent<Renderer>();
		renderer.material = new Material();
		return renderer;
	}

	public static GameObject Timed(string name, float seconds) => StandIn.Prefab(Add<DestroyAfterSeconds>(Make(name), "_seconds", seconds).gameObject);

	// A map or HUD icon: child 0 shows when collected, child 1 when not.
	public static Transform IconBase(string name, Transform parent)
	{
		Transform iconBase = Make(name, parent).transform;
		Make("Collected", iconBase);
		Make("Missing", iconBase);
		return iconBase;
	}

	private static GameObject Marker(string name)
	{
		GameObject marker = Trigger(name, null, Vector3.zero, Vector3.one * 0.3f);
		marker.AddComponent<LevelController>();
		return marker;
	}

	public static PauseMenu Menu(Ship ship)
	{
		GameObject menu = Make("PauseMenu");
		Animator animator = menu.AddComponent<Animator>();
		animator.updateMode = AnimatorUpdateMode.UnscaledTime;
		foreach (string state in new[] { "menuIn", "shipIn", "introIn" }) {
			animator.AddState(state, state, 0.5f, new PauseMenuIn());
		}
		animator.AddState("off", "off", 0.5f, new PauseMenuOff());

		GameObject panel = Make("Panel", menu.transform);
		Transform arm = Make("menu1Arm", panel.transform).transform;
		Make("keenBG", arm);
		for (int i = 1; i <= 6; i++) Make("keen" + i, arm);

		PauseMenu pauseMenu = Add<PauseMenu>(menu, "_pauseMenu", panel, "_ship", ship);
		foreach (string field in new[] { "_textScoreBase", "_textExtraBase", "_textAmmoBase", "_textPartsBase", "_textKeenBase" }) {
			StandIn.Set(pauseMenu, field, Make(field, panel.transform).transform);
		}
		foreach (string field in new[] { "_pogoBase", "_pistolBase", "_part1Base", "_part2Base", "_part3Base", "_part4Base", "_keyCardYellowBase", "_keyCardRedBase", "_keyCardBlueBase", "_keyCardGreenBase" }) {
			StandIn.Set(pauseMenu, field, IconBase(field, panel.transform));
		}
		return pauseMenu;
	}

	// The planet is a box here, as every collider of the stand-in is.
	private static void Map()
	{
		GameObject planet = Make("Planet", null, new Vector3(0, -0.7f, 0));
		planet.AddComponent<Planet_Gravity>();
		planet.AddComponent<BoxCollider>().size = Vector3.one * 0.9f;
		BoxCollider pull = planet.AddComponent<BoxCollider>();
		pull.size = Vector3.one * 4;
		pull.isTrigger = true;

		GameObject player = Make("Player", null, Vector3.zero, "Player");
		player.AddComponent<Rigidbody>();
		player.AddComponent<BoxCollider>().size = Vector3.one * 0.1f;
		GameObject model = Make("Keen", player.transform);
		KeenAnimationController animation = Controller<KeenAnimationController>(model, "idle", "run");
		Add<Planet_PlayerController>(player, "targetPlanet", planet.transform, "_keen", model.transform, "_animationController", animation,
			"_target", Make("Target").transform, "_speed", 0.5f, "_lookSpeed", 10);
		GameObject camera = Make("Camera", player.transform, new Vector3(0, 0.5f, -1));
		GameObject credits = Make("Credits", camera.transform, new Vector3(0, 0, 2));
		credits.AddComponent<TextMesh>().text = "Credits";
		credits.SetActive(false);

		GameObject ship = Trigger("Ship", null, new Vector3(-0.3f, -0.2f, 0), Vector3.one * 0.3f);
		Clips(ship, Clip("shipOutro", 1, new AnimationEvent { functionName = "CameraAttach", time = 0.5f }));
		GameObject mesh = Make("Mesh", Make("Model", ship.transform).transform);
		Ship shipScript = Add<Ship>(ship, "_filter", mesh.AddComponent<MeshFilter>(), "_incomplete", new Mesh(), "_completed", new Mesh(),
			"_incompleteEffects", Make("IncompleteEffects", ship.transform), "_completeEffects", Make("CompleteEffects", ship.transform),
			"_keen", model, "_camera", camera, "_speed", 1, "_wiggle", Clips(Make("Wiggle", ship.transform), Clip("shipLoop")),
			"_cameraPosition", new Vector3(-0.3f, 0.5f, -1), "_cameraRotation", new Vector3(20, 0, 0), "_cameraLerpSpeed", 1);
		PauseMenu menu = Menu(shipScript);
		StandIn.Set(shipScript, "_menu", menu);
		Add<CreditScroller>(credits, "_speed", 1, "_targetHeight", 1, "_menu", menu);

		Transform[] locations = GameManager.Instance._levelProfiles.Select(p => Make("Location_" + p.Name, null, p.RespawnPosition).transform).ToArray();
		Add<MapManager>(Make("MapManager"), "_levelLocations", locations);
		Make("MapGUI").AddComponent<MapGUI>();
	}

	// One layout serves every level: items, a ledge, the enemies and a pit, then the pogo, the door and the exit.
	private static void Level(int part)
	{
		Solid("Floor", new Vector3(14, -0.5f, 0), new Vector3(32, 1, 4));
		Solid("FloorEnd", new Vector3(37, -0.5f, 0), new Vector3(10, 1, 4));
		Solid("WallLeft", new Vector3(-2, 4, 0), new Vector3(1, 8, 4));
		Solid("WallRight", new Vector3(42, 4, 0), new Vector3(1, 8, 4));
		Solid("Ledge", new Vector3(12, 1.5f, 0), new Vector3(3, 1, 4));
		Trigger("DeathPit", null, new Vector3(31, -3, 0), new Vector3(2, 1, 4)).AddComponent<DeathCollider>();

		GameObject keen = Make("Keen", null, new Vector3(1, 0.9f, 0), "Player");
		CharacterController controller = keen.AddComponent<CharacterController>();
		controller.height = 1.8f;
		controller.radius = 0.4f;
		Renderer renderer = Model(keen);
		Add<Keen>(keen, "_animationController", Controller<AnimationController>(keen, "idleLeft", "idleRight", "moveLeft", "moveRight", "jumpLeft", "jumpRight", "landLeft", "landRight", "deathRight"),
			"_model", renderer.transform, "_speed", 5, "_jumpPower", 12, "_pogoPower", 15, "_gravity", 30, "_pushDistance", 1, "_oneUpPrefab", Timed("OneUp", 1));
		Health(keen, Enums.Characters.Keen, renderer);

		LevelManager manager = Make("LevelManager").AddComponent<LevelManager>();
		foreach (string field in new[] { "_lollyBase", "_pepsiBase", "_pizzaBase", "_bookBase", "_teddyBase", "_rayGunBase" }) {
			StandIn.Set(manager, field, IconBase(field, manager.transform));
		}
		var items = new (string tag, Item.ItemType type, int value, float x, float y)[] {
			("Ammo", Item.ItemType.Ammo, 5, 3, 0.9f), ("Lolly", Item.ItemType.Points, 100, 4.5f, 0.9f), ("Pepsi", Item.ItemType.Points, 200, 12, 2.9f),
			("Pizza", Item.ItemType.Points, 500, 14, 0.9f), ("Book", Item.ItemType.Points, 1000, 18, 0.9f), ("Teddy", Item.ItemType.Points, 5000, 20, 0.9f),
			("KeyCard", Item.ItemType.KeyCard, 1, 22, 0.9f), ("Part", Item.ItemType.Part, part, 27, 0.9f), ("Part", Item.ItemType.Part, 0, 35, 0.9f) };
		foreach (var item in items) {
			Add<Item>(Trigger(item.tag, null, new Vector3(item.x, item.y, 0), Vector3.one * 0.6f, item.tag), "_levelManager", manager, "_type", item.type, "_value", item.value,
				"_slot", Clips(Make("Slot" + item.tag), Clip("itemCollected")).gameObject);
		}

		GameObject door = Trigger("Door", null, new Vector3(38, 1, 0), new Vector3(3, 2, 4));
		GameObject panel = Solid("DoorPanel", Vector3.zero, new Vector3(0.5f, 2, 4), door.transform);
		Add<Door>(door, "_animation", Clips(door, Clip("open"), Clip("close")), "_doorCollider", panel.GetComponent<BoxCollider>());
		Trigger("Exit", null, new Vector3(40, 1, 0), new Vector3(1, 2, 4)).AddComponent<DoorCollider>();

		GameObject yorp = Enemy("Yorp", 16, Enums.Characters.Yorp, new[] { 0, 1, 2, 3 }, "landLeft", "landRight", "jumpLeft", "jumpRight", "stun");
		GameObject push = Trigger("Push", yorp.transform, Vector3.zero, new Vector3(1.6f, 0.8f, 1));
		push.AddComponent<PushDetector>();
		GameObject stun = Trigger("Stun", yorp.transform, new Vector3(0, 0.6f, 0), new Vector3(0.8f, 0.4f, 1));
		Add<StunDetector>(stun, "_yorp", Add<Yorp>(yorp, "_pushCollider", push.GetComponent<BoxCollider>(), "_stunCollider", stun.GetComponent<BoxCollider>()));

		GameObject garg = Enemy("Garg", 24, Enums.Characters.Garg, new[] { 0, 1, 2 }, "chargeLeft", "chargeRight", "eatLeft", "eatRight");
		Garg gargScript = Add<Garg>(garg, "_chargeSpeed", 4);
		Add<ChargeDetector>(Trigger("Charge", garg.transform, Vector3.zero, new Vector3(8, 0.8f, 1)), "_garg", gargScript);
		Add<EatDetector>(Trigger("Eat", garg.transform, Vector3.zero, new Vector3(1.4f, 0.8f, 1)), "_garg", gargScript);

		Add<CameraMovement>(Make("Camera", null, new Vector3(12.2f, 7.7f, -10)));
		GameObject hud = Make("HUD");
		Add<DebugGUI>(hud, "_fontSize", 14);
		hud.AddComponent<HUDFPS>();
		Menu(null);
	}

	public static GameObject Enemy(string name, float x, Enums.Characters type, int[] states, params string[] clips)
	{
		GameObject enemy = Make(name, null, new Vector3(x, 0.45f, 0), "Enemy");
		enemy.AddComponent<CharacterController>().height = 0.9f;
		Add<EnemyStateMachine>(enemy, "_animationController", Controller<AnimationController>(enemy, new[] { "idleLeft", "idleRight", "moveLeft", "moveRight" }.Concat(clips).ToArray()),
			"_states", states, "_stateTimer", new Vector2(1, 3), "_jumpPower", 0.1f, "_gravity", 0.5f, "_speed", 2);
		Health(enemy, type, Model(enemy));
		return enemy;
	}

	public static Health Health(GameObject go, Enums.Characters type, Renderer renderer) =>
		Add<Health>(go, "_charType", type, "_renderers", new[] { renderer }, "_dissolveMat", new Material(), "_dissolvePrefab", Timed("Sparkle", 1));
}
