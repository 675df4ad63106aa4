// The start: does the host's part that Unity would do. It builds the levels and the prefabs that carry
// the game's scripts, loads level 0, runs frames, and turns typed commands into input.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Program
{
	/// <summary>Level 0, the menu; level 1, the ship and planets; level 2, the test scene; the prefabs whose scripts are in src/.</summary>
	public static void Setup()
	{
		// Level 0 holds only the menu, carrying both its scripts.
		Engine.RegisterLevel(0, () => {
			GameObject menu = new GameObject("Menu");
			menu.AddComponent<Menuu>();
			menu.AddComponent<MenuScript>();
		});
		Engine.RegisterLevel(1, () => {
			GameObject cam = new GameObject("Main Camera") { tag = "MainCamera" };
			cam.AddComponent<Camera>();
			GameScript game = cam.AddComponent<GameScript>();
			game.TileManager = game.chunkWorldObj; // in the scene one object, the tile manager, that holds the grid
			cam.AddComponent<SpawnerScript>();
			Ship();
			Hud(game);
		});
		Engine.RegisterPrefab("player", Player);
		Engine.RegisterPrefab("txtGet", Text<TextGet>);
		Engine.RegisterPrefab("txtGet2", Text<TextGet>);
		Engine.RegisterPrefab("txtSkill", Text<TextGet>);
		for (int i = 0; i < 5; i++) {
			// Copied into a local on each pass so every exp prefab keeps its own worth: exp/exp0
			// is worth 1, exp/exp4 is worth 20.
			int worth = new[] { 1, 5, 10, 15, 20 }[i];
			Engine.RegisterPrefab("exp/exp" + i, p => { p.tag = "exp"; p.AddComponent<EXPScript>().exp = worth; });
		}
		Engine.RegisterPrefab("e/slimey", p => Empty(p.AddComponent<Slimey>(), "target"));
		Engine.RegisterPrefab("e/shroomy2", p => Empty(p.AddComponent<Shroomy2>(), "target"));
		// Empty hands the script back, so the flag is set on the same component in one expression.
		Engine.RegisterPrefab("e/slugmother", p => Empty(p.AddComponent<SlugmotherScript>(), "target").isSlugmother = true);
		Engine.RegisterPrefab("e/glibglob", p => Empty(p.AddComponent<GlibglobScript>(), "target").isGlibglob = true);
		Engine.RegisterPrefab("e/spider", p => Empty(p.AddComponent<SpiderScript>(), "target"));
		Engine.RegisterPrefab("e/sploopy", p => Empty(p.AddComponent<Sploopy>(), "target"));
		// The millipede is seven parts long and the scarab three.
		Engine.RegisterPrefab("e/millipede", p => Worm(p, typeof(Millipede), 7));
		Engine.RegisterPrefab("e/scarab", p => Worm(p, typeof(ScarabScript), 3));
		Engine.RegisterPrefab("haz/slimeball", p => { p.AddComponent<Slimeball>(); p.AddComponent<SlimeballHit>().dmg = 2; });   // its hit, 2 damage
		Engine.RegisterPrefab("proj/gadget", p => p.AddComponent<GadgetScript>());
		Engine.RegisterPrefab("z/entrance", p => p.AddComponent<EntranceScript>());
		// Exactly four children, sides[0] to sides[3]. Chunk indexes all four when it sets walls
		// and materials.
		Engine.RegisterPrefab("z/chunk", p => p.AddComponent<Chunk>().sides = Enumerable.Range(0, 4).Select(i => { GameObject s = new GameObject("sides[" + i + "]"); s.transform.parent = p.transform; return s; }).ToArray());
		Engine.RegisterPrefab("z/exit", p => p.AddComponent<EntranceScript>());
		Engine.RegisterPrefab("portal", Portal);
		Engine.RegisterPrefab("obj/itemStand", p => { p.AddComponent<ItemStandScript>(); Npc(p, 53); });
		Engine.RegisterPrefab("obj/chipStand", p => { p.AddComponent<ItemStandScript>().isChipStand = true; Npc(p, 53); });
		// What the player reaches with Up: build mode's special blocks 2100-2107 (Storage, Forge, Emblem, Combat,
		// Alchemy, Computer, Portal, Ship Droid), the chests, the objective and the town's storage.
		int[] blocks = { 8, 10, 9, 17, 12, 6, 3, 14 };
		// The id is copied on each pass for the lambda. construct/t2100 talks as NPC 8 and
		// construct/t2107 as NPC 14.
		for (int i = 0; i < 8; i++) { int id = blocks[i]; Engine.RegisterPrefab("construct/t" + (2100 + i), p => Npc(p, id)); }
		foreach (string chest in new[] { "obj/chest", "obj/chestGold" }) Engine.RegisterPrefab(chest, p => { Npc(p, 16); p.AddComponent<ChestScript>(); });
		Engine.RegisterPrefab("objective/objective1", p => { Npc(p, 50); p.AddComponent<ObjectiveScript>(); });
		Engine.RegisterPrefab("npcStorage", p => Npc(p, 8));
		// the dropped item, tagged as the player's trigger picks it up
		Engine.RegisterPrefab("i", p => { p.tag = "item"; p.AddComponent<ItemScript>(); });
		Shots();
		District();
		// The texts: the error text is a TextGet that shows the message, the numbers (damage, healing, mana, score) carry
		// TextNumber; the test scene's ship "-" and the test scene itself.
		Engine.RegisterPrefab("txtError", Text<TextGet>);
		foreach (string n in new[] { "txt", "txt2", "txt3", "txt4", "txtScore" }) Engine.RegisterPrefab(n, Text<TextNumber>);
		Engine.RegisterPrefab("-", p => Empty(p.AddComponent<ShipScript>(), "parent"));
		Engine.RegisterPrefab("worm", p => {   // the test scene's worm: a head that flies as a ship, parts that each follow the one before
			GameObject before = null;
			for (int i = 0; i < 4; i++) {
				GameObject part = new GameObject(i == 0 ? "head" : "part" + i);
				part.transform.parent = p.transform;
				// The head's parent stays null, and each later part follows the part made just
				// before it.
				Empty(part.AddComponent<ShipScript>(), "parent").parent = before;
				before = part;
			}
		});
		Engine.RegisterLevel(2, TestScene);
	}

	// The ship scene's HUD: the talking menu, the trait banners and the build cursor carry their scripts, and each
	// object that the game itself shows with SetActive(true) on an event and hides again (the menus, panels and
	// cursors, the parts of the death and unlocked menus, the banners' marks) starts hidden. What the game sets
	// itself at start (inventoryBar) or from the state at each refresh (the icons' backs) is left to it.
	static void Hud(GameScript game)
	{
		MenuTalking talking = game.menuTalking.AddComponent<MenuTalking>();
		foreach (GameObject banner in game.statUp) banner.AddComponent<StatUp>();
		game.hoverBuild.AddComponent<HoverBuild>();
		GameObject[] shown = { game.inventoryMain, game.menuStorage, game.menuEmblemForge, game.menuGather, game.menuCraft,
			game.menuRecipe, game.menuPlanets, game.menuCombat, game.menuPause, game.menuDeath, game.menuUnlocked, game.menuTalking,
			game.savingGameMenu, game.hoverItem, game.hoverDroid, game.skillBar, game.actionCursor, game.buildBar, game.buildGrid,
			game.hoverBuild, game.cursorEmblemForge, game.holdingItemObj, game.itemWiper, game.recipeVictory, game.barImmobile,
			game.txtWaiting, game.bClone, game.bMainMenu, game.unlockedIcon, game.unlockedParticles, talking.bit };
		// This must come after the scripts are added above, since talking.bit and each banner's up
		// are read from those components.
		foreach (GameObject g in shown.Concat(game.blackBar).Concat(game.deathStat).Concat(game.statUp.Select(b => b.GetComponent<StatUp>().up)))
			g.SetActive(false);
	}

	// A floating text: its script, and DestroyScript that takes it away after its wait, a second.
	static void Text<T>(GameObject p) where T : Component { p.AddComponent<T>(); p.AddComponent<DestroyScript>().wait = 1; }

	// A field that the code fills itself at run time: the prefab leaves it empty, without the stand-in's blank.
	static T Empty<T>(T script, string field) where T : Component
	{
		// Reflection sees only public instance fields. A name that matches none gives null, and
		// the next line throws.
		FieldInfo f = script.GetType().GetField(field);
		((GameObject)f.GetValue(script)).transform.parent = null;
		// The object is unparented first, so it stays in the scene without hanging under the
		// prefab.
		f.SetValue(script, null);
		return script;
	}

	// Level 2, the test scene: MainScript's server and spawns, a body that TestScript moves, and one that TestScript2
	// keeps following it.
	static void TestScene()
	{
		new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();
		new GameObject("Main").AddComponent<MainScript>();
		TestScript body = new GameObject("body").AddComponent<TestScript>();
		TestScript2 follower = new GameObject("follower").AddComponent<TestScript2>();
		// The follower's own target object is removed, and the follower is pointed at body
		// instead.
		UnityEngine.Object.Destroy(follower.target.gameObject);
		follower.target = body.transform;
	}

	// What the player's attacks and chips and the enemies put out: the shots (proj/shot<weapon id> of the guns,
	// gauntlets and staves, shot900 of Savage; the shock stays where the player stands, as Shock gives it the
	// player's place for its direction; Shroomy2's spit hurts as hard as its body, atk 5) and the skill objects.
	static void Shots()
	{
		foreach (string s in new[] { "lightning", "blaze", "runelance", "plasma", "gadgetShot", "shot900" }) Engine.RegisterPrefab("proj/" + s, p => p.AddComponent<ProjectileScript>());
		// Only the first eight ids of each block of fifty are registered: 400-407, 450-457,
		// 500-507 and 550-557, which is 32 prefabs.
		for (int id = 400; id < 600; id++) if (id % 50 < 8) Engine.RegisterPrefab("proj/shot" + id, p => p.AddComponent<ProjectileScript>());
		Engine.RegisterPrefab("proj/shock", p => p.AddComponent<ProjectileScript>().speed = 0);
		Engine.RegisterPrefab("proj/shroomProj", p => p.AddComponent<ProjectileScript>().dmg = 5);
		Engine.RegisterPrefab("proj/turret", p => p.AddComponent<TurretScript>());
		Engine.RegisterPrefab("proj/eye", p => p.AddComponent<TurretScript>());
		Engine.RegisterPrefab("proj/ward", p => p.AddComponent<WardScript>());
		Engine.RegisterPrefab("proj/bubble", p => p.AddComponent<BubbleScript>());
	}

	// The ship's stations, doors and NPCs, each a trigger that gives the player the case of PlayerScript.Interact
	// that Up runs there, and the gatherer that runs the six ship droids.
	static void Ship()
	{
		// Read in pairs, a name and then its NPC id. The length must stay even and the order must
		// stay name, id, or the casts throw.
		object[] npcs = { "Teleporter", 3, "Door 4", 4, "Door 5", 5, "Planets Computer", 6, "Storage", 8, "Emblem Forge", 9,
			"Gear Forge", 10, "Cooking Station", 11, "Alchemy Station", 12, "Gather Terminal", 14, "Chip Terminal", 17, "Door 18", 18,
			"Door 19", 19, "HelpBot", 20, "Captain Atlas", 21, "WorkBot", 22, "Gafgard", 23, "Flora", 24, "Minister Odin", 25, "Kylocke", 26 };
		for (int k = 0; k < npcs.Length; k += 2) Npc(new GameObject((string)npcs[k]), (int)npcs[k + 1]);
		// Kylocke's stand: a Mystery Gift for 25 World Fragments, its values set before its Awake, as the scene gives them
		GameObject stand = new GameObject("Kylocke's Stand");
		// SetActive(true) below is what runs the stand's Awake, so itemID and cost must be set
		// before it.
		stand.SetActive(false);
		KylockeStand kylocke = stand.AddComponent<KylockeStand>();
		kylocke.itemID = 54;
		kylocke.cost = 25;
		Npc(stand, 53);
		stand.SetActive(true);
		new GameObject("Ship Droids").AddComponent<GatherNPCScript>();
	}

	/// <summary>
	/// The same id may sit on several objects: 8 is both Storage and npcStorage.
	/// </summary>
	static void Npc(GameObject o, int id) { o.AddComponent<NPCScript>().id = id; }

	// The player as GameScript.InitializeDroids finds it: PlayerScript, and under it the droid manager "DM" and
	// droid0–5, inactive until the hotbar holds a droid, each knowing its slot and the player it follows.
	static void Player(GameObject p)
	{
		PlayerScript player = p.AddComponent<PlayerScript>();
		p.AddComponent<DustScript>();   // the dust of a run and the booster of a jump or dash
		foreach (GameObject box in new[] { player.attackCube, player.attackCube2 }) box.AddComponent<AttackCube>();   // the hit boxes
		GameObject[] droids = new GameObject[6];
		for (int i = 0; i < 6; i++) {
			(droids[i] = new GameObject("droid" + i)).transform.parent = p.transform;
			// Deactivated before its script is added, so DroidScript's Awake waits until the droid
			// is activated, with id and player already set.
			droids[i].SetActive(false);
			DroidScript droid = droids[i].AddComponent<DroidScript>();
			droid.id = i;
			droid.player = p.transform;
		}
		GameObject dm = new GameObject("DM");
		dm.transform.parent = p.transform;
		DroidManager manager = dm.AddComponent<DroidManager>();
		// The manager's own droid objects are destroyed and replaced by the six made above, in
		// slot order.
		foreach (GameObject blank in manager.droid) UnityEngine.Object.Destroy(blank);
		manager.droid = droids;
		// what PlayerScript shows itself on an event and hides again (the bubble shield, the skills' and the level-up's
		// marks, the attack cubes, the W at an NPC) starts hidden
		foreach (GameObject shown in new[] { player.bubbleShield, player.particleTriple, player.photonBlades, player.swiftness, player.levelup, player.attackCube, player.attackCube2, player.w })
			shown.SetActive(false);
	}

	// A worm boss as its scripts join it: a root whose WormDisassemble lets go of the parts, a main head
	// (wormPart[1..length-1] are its body) and parts that each follow the one before and pass hits to the head.
	static void Worm(GameObject root, Type script, int length)
	{
		WormDisassemble worm = root.AddComponent<WormDisassemble>();
		// The blank parts are only unparented, then replaced by length new ones.
		foreach (GameObject blank in worm.parts) blank.transform.parent = null;
		worm.parts = new GameObject[length];
		for (int i = 0; i < length; i++) (worm.parts[i] = new GameObject(i == 0 ? "head" : "part" + i)).transform.parent = root.transform;
		// All parts exist before the first script is added, so each one gets the whole array and
		// the part before it.
		for (int i = 0; i < length; i++) {
			Component c = worm.parts[i].AddComponent(script);
			// Field-name and value pairs, where every name must be a public field of script. With
			// length 3, part2's parent is part1, and only the head has isMainHead.
			object[] values = { "wormDisassemble", root, "wormPart", worm.parts, "mainHead", worm.parts[0], "isMainHead", i == 0, "parent", i == 0 ? null : worm.parts[i - 1] };
			for (int k = 0; k < values.Length; k += 2) script.GetField((string)values[k]).SetValue(c, values[k + 1]);
		}
		worm.parts[0].AddComponent<WormSight>();   // the head's sight: a player coming into it is its target
	}

	// The portal, tagged as PlayerTrigger knows it: walking in sets the next biome, and the trigger gives Up the case
	// that its first child's Set names.
	static void Portal(GameObject p)
	{
		p.tag = "portal";
		p.AddComponent<PortalScript>();
		p.AddComponent<NPCScript>();
		// This is the only child added here, so it is the portal's first child.
		GameObject ua = new GameObject("portalUA");
		ua.transform.parent = p.transform;
		ua.AddComponent<PortalUAScript>();
	}

	// What a district's chunks hold (Chunk.GenerateInside): the mid chunks, the worm eggs, the relic, the hazards, and the ores,
	// plants, trees and bug spots, each with a part that the droids know by its name and that brings out its item.
	static void District()
	{
		foreach (string mid in new[] { "z/midChunk0", "z/midChunk1" }) Engine.RegisterPrefab(mid, p => p.AddComponent<SubChunkScript>());
		foreach (string egg in new[] { "obj/wormEgg1", "obj/wormEgg2" }) Engine.RegisterPrefab(egg, p => p.AddComponent<EggScript>().isEgg = true);
		Engine.RegisterPrefab("obj/relic", p => p.AddComponent<RelicScript>());
		for (int h = 0; h < 4; h++) Engine.RegisterPrefab("haz/haz" + h, p => p.AddComponent<SlimeShooter>());   // the hazard of each biome
		Harvest("obj/ore0", "ore", 1);
		Harvest("obj/ore1", "ore", 2);
		// The big ore gets hp 6 instead of the default 3.
		Harvest("obj/oreBig0", "ore", 1, 6);
		for (int b = 0; b < 4; b++) {
			// Item ids follow the biome. plant0 and tree0 give 11, plant3 and tree3 give 14,
			// bugspot0 gives 31 and bugspot3 gives 34.
			Harvest("obj/plant" + b, "plant", 11 + b);
			Harvest("obj/tree" + b, "tree", 11 + b);
			Harvest("obj/bugspot" + b, "bugspot", 31 + b);
		}
	}

	static void Harvest(string path, string part, int item, int hp = 3)
	{
		Engine.RegisterPrefab(path, p => {
			// The name and layer 10 are set on the child, not on the prefab root.
			GameObject o = new GameObject(part) { layer = 10 };
			o.transform.parent = p.transform;
			HarvestScript h = o.AddComponent<HarvestScript>();
			h.item = item;
			h.hp = hp;
		});
	}

	public static void Main() { Run(Console.In); }

	/// <summary>Starts the game at level 0, then runs one command a line until quit or the end of the input, where the application quits.</summary>
	public static void Run(TextReader input)
	{
		Setup();
		Application.LoadLevel(0);
		// Lets level 0 start before the first command is read.
		Engine.Run(10);
		string line;
		while ((line = input.ReadLine()) != null) {
			string[] w = Words(line);
			if (w.Length == 0) continue;
			if (w[0] == "quit") break;
			// A failing command prints "? " and its message, and the session goes on with the next
			// line.
			try { Command(w); }
			catch (Exception e) { Console.WriteLine("? " + e.Message); }
		}
		// Reached both on quit and at the end of the input.
		Engine.Quit();
	}

	/// <summary>One typed command, as a line of the session (the tests' way to walk, touch and bump as a player).</summary>
	public static void Do(string line) { Command(Words(line)); }

	static void Command(string[] w)
	{
		// Null when only the command word was typed. Commands that read w[2] or w[3] then throw,
		// and Run reports it.
		string arg = w.Length > 1 ? w[1] : null;
		switch (w[0]) {
		case "press": Engine.Press(arg); Engine.Run(2); break;
		case "hold": Engine.Hold(arg); Engine.Run(1); break;
		case "release": Engine.Release(arg); Engine.Run(1); break;
		case "click": Point(w); Engine.Press("Mouse0"); Engine.Run(2); break;
		case "rclick": Point(w); Engine.Press("Mouse1"); Engine.Run(2); break;
		case "point": Point(w); Engine.Run(1); break;
		// Screen x and y, read with a dot as the decimal point in any locale.
		case "mouse": Input.mousePosition = new Vector3(Number(w[1]), Number(w[2]), 0); Engine.Run(1); break;
		case "wait": Engine.RunFor(Number(arg)); break;
		case "spawn": Spawn(w); Engine.Run(1); break;
		case "touch":
		case "leave": {
			GameObject obj = Named(arg), other = Named(w[2]);
			// A missing object is reported by Named and skipped, but the frame still runs.
			if (obj && other) Engine.Contact(obj, w[0] == "touch" ? "OnTriggerEnter" : "OnTriggerExit", other.GetComponent<Collider>());
			Engine.Run(1);
			break;
		}
		case "bump": {
			GameObject obj = Named(arg), other = Named(w[2]);
			if (obj && other) Engine.Contact(obj, "OnCollisionEnter", new Collision { gameObject = other });
			Engine.Run(1);
			break;
		}
		case "send": {
			GameObject obj = Named(arg);
			// Extra words are passed as int, float or string by Value. False from Call means
			// nothing on the object took the message.
			if (obj && !Engine.Call(obj, w[2], w.Skip(3).Select(Value).ToArray())) Console.WriteLine("nothing on " + arg + " takes " + w[2]);
			Engine.Run(1);
			break;
		}
		case "level": Application.LoadLevel(int.Parse(arg)); Engine.Run(1); break;
		// The rest of the line is the name, so show needs no quotes around names with spaces.
		case "show": Show(Named(string.Join(" ", w.Skip(1)))); break;
		default: Console.WriteLine("unknown command: " + w[0]); break;
		}
	}

	// Words split at spaces; "a name with spaces" in double quotes is one word.
	static string[] Words(string line)
	{
		// Pieces at odd positions were inside quotes and are kept whole: touch "Main Camera"
		// player gives touch, Main Camera, player. An unclosed quote takes the rest of the line.
		return line.Split('"').SelectMany((part, i) => i % 2 == 1 ? new[] { part } : part.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries)).ToArray();
	}

	static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }
	static object Value(string s)
	{
		int i; float f;
		// Integers are tried first, so 3 passes as an int and 3.5 as a float.
		if (int.TryParse(s, out i)) return i;
		if (float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out f)) return f;
		return s;
	}

	// An object by its name; NAME#k is the k-th object of that name.
	static GameObject Find(string name)
	{
		string[] p = name.Split('#');
		// k counts from 1 in Engine.Objects order, so droid#2 is the second object named droid. A
		// k past the count, or 0, gives null, and a k that is not a number throws.
		return p.Length < 2 ? Engine.Find(name) : Engine.Objects.Where(o => o.name == p[0]).ElementAtOrDefault(int.Parse(p[1]) - 1);
	}

	static GameObject Named(string name)
	{
		GameObject go = Find(name);
		if (!go) Console.WriteLine("no object named " + name);
		return go;
	}

	// The pointer on an object: a blank one is made when the scene lacks it.
	static void Point(string[] w)
	{
		// A blank object at the origin stands in for a missing name.
		GameObject go = Find(w[1]) ?? new GameObject(w[1]);
		// Optional tag and layer: "point rock item 10" tags and layers the object before it is
		// pointed at.
		if (w.Length > 2) go.tag = w[2];
		if (w.Length > 3) go.layer = int.Parse(w[3]);
		Engine.pointed = go;
		// Without a main camera, the mouse position is left where it was.
		if (Camera.main) Input.mousePosition = Camera.main.WorldToScreenPoint(go.transform.position);
	}

	static void Spawn(string[] w)
	{
		// Both x and y must be given, or the object spawns at the origin.
		Vector3 at = w.Length > 3 ? new Vector3(Number(w[2]), Number(w[3]), 0) : Vector3.zero;
		// Looked up among the game's scripts. Any other word is taken as a resource path.
		Type script = Type.GetType(w[1] + ", Assembly-CSharp");
		if (script == null) { Network.Instantiate(Resources.Load(w[1]), at, Quaternion.identity, 0); return; }   // a prefab's path, as Chunk spawns it
		GameObject go = new GameObject(w[1]);
		go.transform.position = at;
		Component c = go.AddComponent(script);
		if (c is GrompulusScript) ((GrompulusScript)c).egg.AddComponent<ProjectileScript>().dmg = 2;   // the egg it lobs hurts as hard as its body, atk 2
	}

	static void Show(GameObject go)
	{
		if (!go) return;
		Renderer r = Engine.Existing<Renderer>(go);
		TextMesh t = Engine.Existing<TextMesh>(go);
		Console.WriteLine(go.name + ": " + (go.activeSelf ? "active" : "inactive") + " at " + go.transform.position
			+ (r ? ", material " + r.material.name : "") + (t ? ", text \"" + t.text + "\"" : ""));
		foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
			foreach (FieldInfo f in mb.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)) {
				object v = f.GetValue(mb);
				// Only strings, primitives and int arrays are printed. Object references and other
				// arrays are skipped.
				if (v is string || (v != null && v.GetType().IsPrimitive)) Console.WriteLine("  " + f.Name + " = " + v);
				else if (v is int[]) Console.WriteLine("  " + f.Name + " = [" + string.Join(", ", (int[])v) + "]");
			}
	}
}
