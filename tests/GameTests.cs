/*
 * Each test redirects console output into its own log, lays out a scene with Game.Load and drives
 * it with the same commands that Main reads from standard input. Assertions read the live scene
 * through GameObject.Find, which skips inactive objects, and read the printed log for sounds and
 * changes. Game and Engine keep their state in static fields shared by every test, so tests must
 * not run in parallel, and Play resets the static state that Load leaves untouched.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test lays out a scene afresh with the example and plays it with the example's commands.
public class GameTests
{
	/// <summary>
	/// xUnit builds a new instance for each test, so each test gets an empty log and sees only its
	/// own output.
	/// </summary>
	readonly StringWriter log = new StringWriter();

	void Play(int level, params string[] commands)
	{
		Console.SetOut(log);
		Game.Load(level);
		// Time.timeScale and Screen.showCursor are static and Engine.Clear does not reset them; a
		// test that pauses leaves the time scale at 0. Load has just set Engine.loading, so these
		// two assignments print nothing.
		Time.timeScale = 1;
		Screen.showCursor = false;
		Do(commands);
	}

	static void Do(params string[] commands)
	{
		foreach (string command in commands)
			Game.Run(command);
	}

	/// <summary>
	/// Throws when the named object is inactive or has no such component, because Find returns null
	/// for inactive objects.
	/// </summary>
	static T Get<T>(string name) where T : Component => GameObject.Find(name).GetComponent<T>();
	/// <summary>
	/// True only when the object and all its parents are active.
	/// </summary>
	static bool Shown(string name) => GameObject.Find(name) != null;
	/// <summary>
	/// The text of the Message object that the camera's GuiText points to; this still works while
	/// Message is hidden, because GetComponent does not check whether the object is active.
	/// </summary>
	static string Message => Get<GuiText>("Main Camera").msg.guiText.text;
	static bool Control => Get<CharacterMotor>("Player").canControl;
	static bool Looks => Get<MouseLook>("Player").enabled && Get<MouseLook>("Main Camera").enabled;
	/// <summary>
	/// Searches the whole log so far, including output from earlier commands.
	/// </summary>
	bool Said(string text) => log.ToString().Contains(text);
	int Count(string pattern) => Regex.Matches(log.ToString(), pattern).Count;

	[Fact]
	public void MainMenuShowsCursorFlickersStartsAndQuits()
	{
		// 20 s at 0.02 s per frame runs 1000 frames.
		Play(0, "wait 20");
		Assert.True(Screen.showCursor);
		Assert.True(Said("SLight intensity 3"));
		// Counts intensity lines whose value does not start with 3 or 4, so every intensity that
		// the light prints must start with one of those digits.
		Assert.Equal(0, Count("SLight intensity [^34]"));
		Do("click 400 310");
		Assert.True(Engine.quit);
		// Engine.quit is still true at this point; Run does not check it, so the second click
		// still takes effect.
		Do("click 400 260");
		Assert.Equal(1, Game.level);
	}

	[Fact]
	public void IntroLocksLookAndMovementUntilF()
	{
		// 0.1 s is 5 frames.
		Play(1, "wait 0.1");
		Assert.False(Get<MouseLook>("Player").enabled || Get<MouseLook>("Main Camera").enabled || Control);
		Assert.True(Shown("Message"));
		Assert.Equal("Press \" F \" to use flashlight", Message);
		Do("key F");
		Assert.True(Looks && Control);
		Assert.False(Shown("Message"));
	}

	[Fact]
	public void FTogglesFlashlightWithClick()
	{
		Play(1, "key F");
		Assert.True(Shown("Flashlight"));
		Do("key F");
		Assert.False(Shown("Flashlight"));
		// One click sound is expected for each of the two toggles.
		Assert.Equal(2, Count("Click plays"));
	}

	[Fact]
	public void LookingSetsFlagsWithinFiveUnitsAndUntaggedClears()
	{
		// From the origin the Key at (20, 0, 3) is about 20.2 units away, which is too far. After
		// "enter KeyTrig" the player stands at (20, 0, 0) and the Key is 3 units away. The
		// ExitDoor is about 20.2 units away, so the flag stays set. The untagged Wall is 3 units
		// away and clears the flag.
		Play(1, "key F", "look Key");
		LookAtObj look = Get<LookAtObj>("Main Camera");
		Assert.False(look.look_at_key);
		Do("enter KeyTrig", "look Key");
		Assert.True(look.look_at_key);
		Do("look ExitDoor");
		Assert.True(look.look_at_key);
		Do("look Wall");
		Assert.False(look.look_at_key);
	}

	[Fact]
	public void KeyIsPickedUpOnce()
	{
		Play(1, "key F", "enter KeyTrig", "look Key");
		Assert.Equal("Press \" E \"", Message);
		Do("key E");
		Assert.Equal("Ok...now I can open the door", Message);
		Assert.False(GameObject.Find("Key").renderer.enabled);
		Assert.True(Get<DoorText>("ExitTrig").key);
		// 2.1 s is 105 frames, long enough for the message to hide.
		Do("wait 2.1");
		Assert.False(Shown("Message"));
		Do("key E");
		Assert.False(Shown("Message"));
		Assert.Equal(1, Count("KeySound plays"));
	}

	[Fact]
	public void ExitDoorNeedsTheKeyThenLoadsTheEnd()
	{
		Play(1, "key F", "enter ExitTrig", "look ExitDoor");
		Assert.Equal("Press \" E \" to use", Message);
		Do("key E", "wait 3.1", "key E", "wait 3.1");
		Assert.Equal(2, Count("I need a key"));
		Assert.Equal(1, Game.level);
		Do("exit ExitTrig", "enter KeyTrig", "look Key", "key E", "exit KeyTrig", "enter ExitTrig", "look ExitDoor", "key E");
		Assert.Equal("It's open", Message);
		Assert.True(Said("ExitDoorSound plays"));
		// The level changes between 1.9 s and 2.1 s after the door opens.
		Do("wait 1.9");
		Assert.Equal(1, Game.level);
		Do("wait 0.2");
		Assert.Equal(2, Game.level);
	}

	[Fact]
	public void FirstSwitchOpensDoor1AndTellsSoOnce()
	{
		Play(1, "key F", "enter ButTrig1", "look Switch1");
		Assert.Equal("Press \" E \" to use", Message);
		Do("key E");
		Assert.False(Shown("Door1") || Shown("Message"));
		// Color is a struct, so Assert.Equal compares it field by field.
		Assert.Equal(new Color(0, 1, 0.3f), GameObject.Find("Lamp1").renderer.material.color);
		Assert.Equal(new Color(0, 1, 0.3f), GameObject.Find("Light1").light.color);
		Assert.True(Said("SwitchClick1 plays") && Said("DoorSound1 plays in 0.3 s"));
		Do("wait 1.1");
		Assert.True(Shown("Message"));
		Assert.Equal("Something is opened", Message);
		Do("wait 2");
		Assert.False(Shown("Message") || Get<Button>("ButTrig1").buton);
		Do("key E");
		Assert.Equal(1, Count("SwitchClick1 plays"));
	}

	[Fact]
	public void OtherSwitchesShowNoMessageAndStayUsed()
	{
		Play(1, "key F", "enter ButTrig2", "look Switch2", "key E", "wait 4");
		Assert.False(Shown("Door2") || Shown("Message"));
		Assert.True(Get<Button>("ButTrig2").buton);
	}

	[Fact]
	public void EnemyComesMoreOftenWithEachSwitch()
	{
		Play(1, "key F");
		for (int i = 0; i < 20; i++)
			Do("enter Trig1");
		Assert.False(Shown("Enemy"));
		Trig1 trig = Get<Trig1>("Trig1");
		// The expected value of N after each of the four switches.
		int[] n = { 10, 7, 5, 3 };
		for (int i = 1; i <= 4; i++)
		{
			Do("enter ButTrig" + i, "look Switch" + i, "key E", "exit ButTrig" + i);
			Assert.Equal(n[i - 1], trig.N);
		}
		Assert.Equal(1, trig.M);
		// Entering is random, so the test retries up to 40 times.
		for (int i = 0; i < 40 && !Shown("Enemy"); i++)
			Do("enter Trig1");
		Assert.Equal(trig.target1.position, GameObject.Find("Enemy").transform.position);
	}

	[Fact]
	public void KillSequenceEndsInTheMenu()
	{
		Play(1, "key F", "enter KillTrig", "wait 1.5", "key Escape");
		Assert.False(Shown("Flashlight") || Control || Get<MouseLook>("Player").enabled || Get<MouseLook>("Main Camera").enabled || Get<light>("Player").CanOn);
		Assert.True(Shown("EnemyEyes"));
		Assert.False(Get<Pause>("Pause").paused);
		Do("wait 1.5");
		Assert.False(Shown("EnemyEyes"));
		Assert.Equal(GameObject.Find("KillPoint").transform.position, GameObject.Find("Enemy").transform.position);
		// The player stands on KillTrig at (0, 0, 100). The camera should face LookAt at (10, 0,
		// 100), which is straight along +x, so the x of its forward direction is close to 1.
		Assert.True(GameObject.Find("Main Camera").transform.TransformDirection(Vector3.forward).x > 0.99f);
		Do("wait 2");
		Assert.True(Shown("Flashlight"));
		Do("wait 0.2");
		Assert.False(Shown("Flashlight"));
		Do("wait 3");
		Assert.True(Shown("EnemyEyes"));
		Do("wait 1.5");
		Assert.Equal(0, Game.level);
		Assert.True(Said("Ryk plays in 1.5 s") && Said("Scary plays in 8 s"));
	}

	[Fact]
	public void LeavingKillTrigResetsAndGivesControlBack()
	{
		Play(1, "key F", "enter KillTrig", "wait 2", "exit KillTrig");
		Assert.True(Control && Get<MouseLook>("Player").enabled && Get<light>("Player").CanOn);
		Assert.False(Shown("Enemy"));
		Assert.Equal(5, Get<Pause>("Pause").enemy.GetComponent<Kill>().timer);
		Assert.True(Said("Ryk stops") && Said("Scary stops"));
		Do("key Escape");
		Assert.True(Get<Pause>("Pause").paused);
	}

	[Fact]
	public void ScreamerFiresOnceAndFades()
	{
		// Pressing F twice turns the flashlight on and then off again.
		Play(1, "key F", "key F");
		Vector3 at = GameObject.Find("ScreamTrig").transform.position;
		Assert.Contains(at, new[] { GameObject.Find("Pos1").transform.position, GameObject.Find("Pos2").transform.position });
		Do("enter ScreamTrig");
		Assert.Equal(GameObject.Find("MonsterTarget").transform.position, GameObject.Find("Monster").transform.position);
		Assert.True(Shown("MonsterEyes") && Said("Scream plays"));
		Assert.False(Shown("KillTrig") || Control);
		// 0.22 s is 11 frames.
		Do("wait 0.22");
		Assert.False(Shown("Monster"));
		Assert.True(Shown("KillTrig") && Shown("Flashlight"));
		Do("wait 0.8");
		Assert.True(Control);
		Assert.Equal(0.4f, GameObject.Find("Scream").audio.volume);
		Do("wait 4");
		Assert.True(Said("Scream volume 0.1") && Said("Scream stops"));
		Do("enter ScreamTrig");
		Assert.Equal(1, Count("Scream plays"));
	}

	[Fact]
	public void HeartbeatOnlyAfterTheKey()
	{
		Play(1, "key F", "enter Screamer2Trig", "wait 1");
		Assert.False(Said("Heartbeat"));
		Do("exit Screamer2Trig", "enter KeyTrig", "look Key", "key E", "exit KeyTrig", "enter Screamer2Trig", "wait 5.1");
		Assert.True(Said("Heartbeat plays") && Said("Heartbeat volume 0.1") && Said("Heartbeat stops"));
		Assert.Equal(0.5f, GameObject.Find("Heartbeat").audio.volume);
	}

	[Fact]
	public void HeartZoneBeatsAndFadesOnLeaving()
	{
		Play(1, "enter HeartTrig");
		AudioSource beat = GameObject.Find("HeartZoneBeat").audio;
		Assert.Equal(0.5f, beat.volume);
		Assert.True(Said("HeartZoneBeat plays in 0.2 s"));
		Do("exit HeartTrig", "wait 1.1");
		Assert.Equal(0.3f, beat.volume);
		Do("wait 1.6");
		Assert.Equal(0, beat.volume);
		// Entering again before the fade has finished must bring the volume back to 0.5.
		Do("enter HeartTrig", "exit HeartTrig", "enter HeartTrig", "wait 3");
		Assert.Equal(0.5f, beat.volume);
	}

	[Fact]
	public void EscapePausesOnlyAfterFAndResumes()
	{
		Play(1, "key Escape");
		Assert.False(Get<Pause>("Pause").paused);
		Do("key F", "key Escape", "key F");
		Assert.Equal(0, Time.timeScale);
		Assert.True(Screen.showCursor && Shown("Flashlight") && Said("Fear stops"));
		Assert.False(Get<MouseLook>("Player").enabled || Get<MouseLook>("Main Camera").enabled || Control);
		Do("key Escape");
		Assert.Equal(1, Time.timeScale);
		Assert.False(Screen.showCursor);
		// The newline separates a plain Play() line from PlayOneShot lines such as "Fear plays
		// fear1 at 0.5".
		Assert.True(Looks && Control && Get<light>("Player").CanOn && Said("Fear plays" + Environment.NewLine));
		Do("key Escape", "click 400 260");
		Assert.Equal(1, Time.timeScale);
		Do("key Escape", "click 400 310");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void FearSoundEveryTenSeconds()
	{
		// 10.1 s is 505 frames; two fear sounds are expected.
		Play(1, "wait 10.1");
		Assert.Equal(2, Count("Fear plays fear[12] at 0.5"));
	}

	[Fact]
	public void StepsSoundOnlyFasterThan2Point4()
	{
		// At a speed of exactly 2.4 no steps play; at 3 two or three steps play in one second.
		Play(1, "key F", "walk 2.4", "wait 1");
		Assert.False(Said("Steps plays"));
		Do("walk 3", "wait 1");
		int steps = Count("Steps plays step[12] at 0.5");
		Assert.InRange(steps, 2, 3);
		Do("walk 0", "wait 1");
		Assert.Equal(steps, Count("Steps plays"));
	}

	[Fact]
	public void CreditsThenMenu()
	{
		Play(2, "wait 3.1");
		Assert.Equal("Thanks for playing", GameObject.Find("Credits").guiText.text);
		Do("wait 3");
		Assert.False(Shown("Credits"));
		Do("wait 3.1");
		Assert.Equal("Created by Sam Rowan", GameObject.Find("Credits").guiText.text);
		Do("wait 6.1");
		Assert.Equal(0, Game.level);
	}
}
