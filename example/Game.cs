// The engine's part, which Unity does in the game: lays out scenes 0, 1 and 2 as Unity would load them,
// runs the frames on the engine stand-in and turns the commands typed on standard input into the
// player's keys, clicks, walking and looking. Art and sound are blank placeholders.
using System;
using System.Linq;
using UnityEngine;

public static class Game
{
	/// <summary>
	/// Index of the scene last laid out by Load; Frame calls Load when the engine requests another
	/// scene, and tests read this value.
	/// </summary>
	public static int level;
	/// <summary>
	/// Forward speed set by the "walk" command. Frame applies it on each frame while the player may
	/// move, and Load resets it to 0.
	/// </summary>
	static float walk;

	public static void Main()
	{
		Load(0);
		string line;
		// Stops at the end of input, or once a script has asked to quit; Load clears the quit
		// request.
		while (!Engine.quit && (line = Console.ReadLine()) != null)
			Run(line);
	}

	// One of: key E|F|Escape, click X Y, enter NAME, exit NAME, look NAME, walk SPEED, wait SECONDS.
	public static void Run(string command)
	{
		// The count of 2 keeps the rest whole, so "click 400 310" gives the rest "400 310" and
		// "look Main Camera" keeps the space in the name.
		string[] word = command.Trim().Split(' ', 2);
		string rest = word.Length > 1 ? word[1] : "";
		// Find returns null for inactive objects, so enter, exit and look do nothing when the
		// named object is hidden or unknown.
		GameObject target = GameObject.Find(rest), player = GameObject.Find("Player"), camera = GameObject.Find("Main Camera");
		if (word[0] == "wait")
		{
			// Each frame stands for 0.02 s: "wait 1.5" runs Math.Round(75) = 75 frames and "wait
			// 0.22" runs 11. Unlike other commands, wait returns without running one extra frame.
			for (int i = 0; i < Math.Round(float.Parse(rest) / 0.02); i++)
				Frame();
			return;
		}
		if (word[0] == "key")
			Engine.key = Enum.Parse<KeyCode>(rest);
		if (word[0] == "click")
		{
			float[] point = rest.Split(' ').Select(float.Parse).ToArray();
			Engine.click = new Vector3(point[0], point[1], 0);
		}
		if (word[0] == "walk")
			walk = float.Parse(rest);
		// The player is moved onto the trigger before the message is sent, so the trigger's script
		// and the next frame see the player already standing there.
		if (target != null && player != null && word[0] == "enter")
		{
			player.transform.position = target.transform.position;
			Engine.Send(target, "OnTriggerEnter", player.GetComponent<CharacterController>());
		}
		if (target != null && player != null && word[0] == "exit")
			Engine.Send(target, "OnTriggerExit", player.GetComponent<CharacterController>());
		// Looking is refused while the camera's MouseLook is off, as it is during the intro.
		if (target != null && camera != null && word[0] == "look" && camera.GetComponent<MouseLook>().enabled)
			camera.transform.LookAt(target.transform.position);
		// Every command except wait runs exactly one frame, so the key or click it sets is seen in
		// that frame's Update and OnGUI.
		Frame();
	}

	static void Frame()
	{
		GameObject player = GameObject.Find("Player");
		if (player != null)
			player.GetComponent<CharacterController>().velocity = new Vector3(0, 0, player.GetComponent<CharacterMotor>().canControl ? walk : 0);
		Engine.Frame();
		// Engine.level stays -1 unless Application.LoadLevel ran during the frame. The new scene
		// is laid out after the frame ends, and Engine.Clear sets the level back to -1 so the
		// scene loads once.
		if (Engine.level >= 0)
			Load(Engine.level);
	}

	public static void Load(int index)
	{
		// Clear drops every object and coroutine and sets the loading flag, so the layout below
		// prints nothing.
		Engine.Clear();
		level = index;
		walk = 0;
		if (index == 0)
		{
			MainMenu menu = Make("Menu").AddComponent<MainMenu>();
			menu.SLight = Add<Light>("SLight").gameObject;
			menu.mySkin = new GUISkin();
		}
		if (index == 1)
			LayOutLevel();
		if (index == 2)
		{
			GameObject credits = Add<GUIText>("Credits").gameObject;
			credits.SetActive(false);
			Make("End").AddComponent<EndScene>().gtxt = credits;
		}
	}

	// Each trigger stands at least 20 units from the others; the meshes to look at stand 3 units from theirs.
	static void LayOutLevel()
	{
		GameObject player = Make("Player");
		player.tag = "Player";
		player.AddComponent<CharacterController>();
		player.AddComponent<CharacterMotor>();
		player.AddComponent<MouseLook>();
		// The camera, and the flashlight below it, are children of the player, so they move with
		// the player.
		GameObject camera = Make("Main Camera", 0, 0, player);
		camera.AddComponent<MouseLook>();
		GameObject msg = Add<GUIText>("Message").gameObject;
		camera.AddComponent<GuiText>().msg = msg;
		camera.AddComponent<LookAtObj>();
		GameObject flashlight = Make("Flashlight", 0, 0, camera);
		flashlight.AddComponent<Light>();
		light torch = player.AddComponent<light>();
		torch.flashLight = flashlight;
		torch.sound = Add<AudioSource>("Click");
		Steps steps = player.AddComponent<Steps>();
		steps.player = player.GetComponent<CharacterController>();
		steps.speed = 0.5f;
		steps.steps = Add<AudioSource>("Steps");
		steps.stpsnd = new[] { new AudioClip { name = "step1" }, new AudioClip { name = "step2" } };
		GameObject fear = Make("Fear");
		FearSounds fearSounds = fear.AddComponent<FearSounds>();
		fearSounds.FSource = fear.AddComponent<AudioSource>();
		fearSounds.FClip = new[] { new AudioClip { name = "fear1" }, new AudioClip { name = "fear2" } };
		// An untagged collider 3 units from KeyTrig.
		Make("Wall", 20, -3).AddComponent<Collider>();

		GameObject exitTrig = Make("ExitTrig", 40, 0);
		DoorText doorText = exitTrig.AddComponent<DoorText>();
		doorText.msg = msg;
		doorText.DSnd = Add<AudioSource>("ExitDoorSound");
		Mesh("ExitDoor", "Door", 40, 3);
		KeyText keyText = Make("KeyTrig", 20, 0).AddComponent<KeyText>();
		keyText.door = exitTrig;
		keyText.msg = msg;
		keyText.GKey = Mesh("Key", "Key", 20, 3);
		// Gives the Key a renderer that can be hidden once the key is picked up.
		keyText.GKey.AddComponent<Renderer>();
		keyText.KSnd = Add<AudioSource>("KeySound");

		for (int i = 1; i <= 4; i++)
		{
			// Buttons stand at x = 60, 80, 100 and 120, each with its door at z = 10 and its
			// switch at z = 3.
			Button button = Make("ButTrig" + i, 40 + 20 * i, 0).AddComponent<Button>();
			button.door = Make("Door" + i, 40 + 20 * i, 10);
			button.lamp = Add<Renderer>("Lamp" + i).gameObject;
			button.mylight = Add<Light>("Light" + i).gameObject;
			button.BSrc = Add<AudioSource>("SwitchClick" + i);
			button.DSrc = Add<AudioSource>("DoorSound" + i);
			button.msg = msg;
			Mesh("Switch" + i, "Switch", 40 + 20 * i, 3);
		}

		GameObject enemy = Make("Enemy", 0, 100);
		// KillTrig is a child of the enemy and starts at the enemy's position, (0, 0, 100).
		Kill kill = Make("KillTrig", 0, 0, enemy).AddComponent<Kill>();
		kill.enemy = enemy;
		kill.eyes = Make("EnemyEyes", 0, 0, enemy);
		kill.fl = flashlight;
		kill.target = enemy.transform;
		kill.SRyk = Add<AudioSource>("Ryk");
		kill.SScary = Add<AudioSource>("Scary");
		Make("LookAt", 10, 100);
		Make("KillPoint", 0, 103);
		Trig1 trig1 = Make("Trig1", 0, 80).AddComponent<Trig1>();
		trig1.enemy = enemy;
		trig1.target1 = Make("Target1", 0, 90).transform;
		Pause pause = Make("Pause").AddComponent<Pause>();
		// Pause receives the KillTrig object, not the enemy itself.
		pause.enemy = kill.gameObject;
		pause.mySkin = new GUISkin();

		GameObject monster = Make("Monster", 0, 60);
		Screamer screamer = Make("ScreamTrig").AddComponent<Screamer>();
		screamer.as2 = Add<AudioSource>("Scream");
		screamer.target = Make("MonsterTarget", 0, 44);
		screamer.eyes = Make("MonsterEyes", 0, 0, monster);
		screamer.eyes.SetActive(false);
		screamer.flight = flashlight;
		screamer.pos1 = Make("Pos1", 0, 40).transform;
		screamer.pos2 = Make("Pos2", 20, 40).transform;
		Screamer2 screamer2 = Make("Screamer2Trig", 60, 40).AddComponent<Screamer2>();
		screamer2.heart = Add<AudioSource>("Heartbeat");
		screamer2.door = exitTrig;
		Make("HeartTrig", 80, 40).AddComponent<Heart>().SHeart = Add<AudioSource>("HeartZoneBeat");
	}

	/// <summary>
	/// The parent is set before the position, so the Transform setter stores (x, 0, z) as the
	/// offset from the parent. For example, MonsterEyes ends up at the Monster's (0, 0, 60).
	/// </summary>
	static GameObject Make(string name, float x = 0, float z = 0, GameObject parent = null)
	{
		GameObject o = new GameObject(name);
		o.transform.parent = parent == null ? null : parent.transform;
		o.transform.position = new Vector3(x, 0, z) + (parent == null ? new Vector3() : parent.transform.position);
		return o;
	}

	/// <summary>
	/// Puts a single component of type T on a new object at the origin.
	/// </summary>
	static T Add<T>(string name) where T : Component, new() => Make(name).AddComponent<T>();

	/// <summary>
	/// A tagged object with a collider, which raycasts can hit.
	/// </summary>
	static GameObject Mesh(string name, string tag, float x, float z)
	{
		GameObject o = Make(name, x, z);
		o.tag = tag;
		o.AddComponent<Collider>();
		return o;
	}
}
