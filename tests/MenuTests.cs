/*
 * Drives the menu scripts on the stub engine with scripted swipes, touches and frames, then checks
 * what the player would see: scroll positions, widget alphas, active panels, audio clips, camera
 * settings and console output. Helpers build each object fresh, either tagged or switched off at
 * the start, and several setups add their components before activation so that each script wakes
 * with its fields already filled. Frame counts assume 1/30 s a frame, so fifteen frames stand for
 * half a second.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class MenuTests : Scene
{
	/// <summary>
	/// These are screen pixels on the 480 by 800 stub screen, a fifth, a half and four fifths of
	/// the way up the centre line.
	/// </summary>
	static readonly Vector3 Low = new Vector3(240, 160, 0), Mid = new Vector3(240, 400, 0), High = new Vector3(240, 640, 0);

	static T Tagged<T>(string tag) where T : Component
	{
		GameObject go = new GameObject(tag);
		go.tag = tag;
		return go.AddComponent<T>();
	}

	/// <summary>
	/// The object is switched off before any component is added, so the stub's AddComponent does
	/// not wake those components until the object is switched on.
	/// </summary>
	static GameObject Off(string name)
	{
		GameObject go = new GameObject(name);
		go.active = false;
		return go;
	}

	// Five worlds with backgrounds; arrows hidden.
	static LevelSelectScript Select()
	{
		GameObject go = Off("Level Select");
		LevelSelectScript s = go.AddComponent<LevelSelectScript>();
		s.panels = new GameObject[5];
		s.backgrounds = new UITexture[5];
		for (int i = 0; i < 5; i++)
		{
			s.panels[i] = Level.Child(go, "World");
			s.backgrounds[i] = s.panels[i].AddComponent<UITexture>();
			s.backgrounds[i].material = Level.NewMaterial();
		}
		s.downArrow = go.AddComponent<UISprite>();
		s.upArrow = go.AddComponent<UISprite>();
		s.downArrow.alpha = s.upArrow.alpha = 0;
		// The object is switched on only after the panels, backgrounds and arrows are set, so the
		// script wakes with all of them in place.
		go.active = true;
		return s;
	}

	[Fact]
	public void LevelSelect()
	{
		// The bookmark is expected to keep the last chosen world across the two Select instances
		// built in this test.
		LevelSelectBookmarkScript mark = Tagged<LevelSelectBookmarkScript>("LevelSelectBookmark");
		LevelSelectScript s = Select();
		// stays at world 0
		Level.Swipe(Mid, Low);
		Level.Swipe(Low, Mid);
		// half of animateTime 1 s
		Frames(15);
		Assert.InRange(s.backgrounds[0].material.color.a, 0.4f, 0.6f);
		Level.Run(1);
		// A second upward swipe, made from raw touches that begin and then end two frames apart,
		// moves on to world 2.
		Input.SetTouches(new Touch(Low, TouchPhase.Began));
		Frames(2);
		Input.SetTouches(new Touch(Mid, TouchPhase.Ended));
		Level.Run(1.2f);
		Assert.Equal(2, mark.LastSelectedWorld);
		s = Select();
		// world 2 at -20, 900 apart
		Assert.Equal(1780, s.panels[0].transform.localPosition.y);
		// arrows on after flashTime 0.5 s
		Frames(20);
		Assert.Equal(2, s.upArrow.alpha + s.downArrow.alpha);
		for (int i = 0; i < 3; i++)
		{
			Level.Swipe(Low, Mid);
			Level.Run(1.2f);
		}
		// Starting from world 2, three swipes try to go one past the last world, so panel 4 ending
		// at -20 shows that the scroll stops at world 4.
		Assert.Equal(-20, s.panels[4].transform.localPosition.y);
	}

	static UIWidget Fader()
	{
		return Tagged<ScreenFadeScript>("FadeScreen").gameObject.AddComponent<UIWidget>();
	}

	[Fact]
	public void Story()
	{
		LevelSelectBookmarkScript mark = Tagged<LevelSelectBookmarkScript>("LevelSelectBookmark");
		Fader();
		GameObject next = Off("Level Select"), panel = new GameObject("Story");
		StoryCrossFadeScript story = new GameObject("Story").AddComponent<StoryCrossFadeScript>();
		UIWidget w0 = Level.Child(panel, "1").AddComponent<UIWidget>(), w1 = Level.Child(panel, "2").AddComponent<UIWidget>();
		story.storyImages = new[] {w0.gameObject, w1.gameObject, Level.Child(panel, "3")};
		story.waitTimes = new int[] {3, 1, 1};
		story.enableTargets = new[] {next};
		story.disableTargets = new[] {panel};
		Frames(1);
		Assert.True(mark.HasSeenStory);
		// held 3 s, then 1 s into a 2 s fade
		Level.Run(4);
		Assert.InRange(w0.alpha, 0.4f, 0.6f);
		// held its 3 s more, then image 1 fading since 8 s
		Level.Run(5);
		Assert.InRange(w1.alpha, 0.4f, 0.6f);
		// A touch skips the story, and the panels swap only after the 0.5 s screen fade of about
		// 15 frames.
		Input.SetTouches(new Touch(Mid, TouchPhase.Began));
		// the 0.5 s screen fade
		Frames(10);
		Assert.False(next.active);
		Frames(8);
		Assert.True(next.active);
		Assert.False(panel.active);
	}

	// 2 x 2 units: 160 px at 80 px a unit
	static SwitchGUIOnClick Button(string name, float y)
	{
		SwitchGUIOnClick b = Level.Box(name, "", new Vector3(0, y, 5), Vector3.one * 2).AddComponent<SwitchGUIOnClick>();
		b.disableTargets = b.enableTargets = new GameObject[0];
		return b;
	}

	[Fact]
	public void MenuButtons()
	{
		Tagged<UICamera>("").gameObject.AddComponent<Camera>();
		UIWidget fade = Fader();
		WeaponThrowerScript thrower = Tagged<WeaponThrowerScript>("WeaponThrower");
		// The thrower is disabled, and the test reads only its CanThrow flag, which the pause and
		// resume buttons are expected to set.
		thrower.enabled = false;
		thrower.CanThrow = true;
		UIWidget a = new GameObject("A").AddComponent<UIWidget>(), b = Off("B").AddComponent<UIWidget>();
		SwitchGUIOnClick button = Button("Options", 0);
		button.disableTargets = new[] {a.gameObject};
		button.enableTargets = new[] {b.gameObject};
		button.crossFadeTime = 0.2f;
		Button("PauseButton", 3);
		Button("Resume Button", -3);
		// This swipe ends 200 px to the left of where it began, so it is not a click and the
		// Options button does nothing.
		Level.Swipe(Mid, new Vector3(40, 400, 0));
		Assert.False(b.gameObject.active);
		// A swipe that starts and ends at the centre is a click on the Options box, which sits at
		// the centre of the screen.
		Level.Swipe(Mid, Mid);
		// fixedDeltaTime 0.02 / 0.2 s: 0.1 a frame
		Frames(3);
		// After three frames at 0.1 a frame, a has fallen from 1 to 0.7 and b has risen from 0 to
		// 0.3.
		Assert.Equal(0.7f, a.alpha, 3);
		Assert.Equal(0.3f, b.alpha, 3);
		Frames(8);
		Assert.False(a.gameObject.active);
		// With fadesToWhite set, the assertions below expect the swap to wait for the screen fade
		// instead of cross-fading the panels.
		button.fadesToWhite = true;
		// the button lies inside the panel that it switches off
		button.transform.parent = b.transform;
		button.disableTargets = button.enableTargets;
		button.enableTargets = new[] {a.gameObject};
		Level.Swipe(Mid, Mid);
		// fadeTime 0.5 s
		Frames(7);
		// Seven of the fade's 15 frames give about 0.47, and the panels have not swapped yet.
		Assert.InRange(fade.alpha, 0.4f, 0.7f);
		Assert.False(a.gameObject.active);
		Frames(10);
		Assert.True(a.gameObject.active);
		Assert.False(b.gameObject.active);
		Frames(15);
		Assert.Equal(0, fade.alpha);
		// The boxes at y 3 and -3 lie 240 px above and below the centre, at 640 and 160 px, so
		// High hits PauseButton and Low hits Resume Button.
		Level.Swipe(High, High);
		Assert.False(thrower.CanThrow);
		Assert.Equal(0, Time.timeScale);
		Level.Swipe(Low, Low);
		Assert.True(thrower.CanThrow);
		Assert.Equal(1, Time.timeScale);
	}

	static void Plays(MusicManagerScript m, AudioClip clip)
	{
		Frames(1);
		Assert.Same(clip, m.audio.clip);
		Assert.True(m.audio.isPlaying);
	}

	[Fact]
	public void Music()
	{
		// The AudioSource is added first, so the manager's audio shortcut finds it once the
		// manager is added.
		MusicManagerScript m = Tagged<AudioSource>("").gameObject.AddComponent<MusicManagerScript>();
		m.mainMenuClip = new AudioClip("Menu");
		m.storyModeClip = new AudioClip("Story");
		m.selectionClip = new AudioClip("Select");
		m.mainMenuPanel = new GameObject("Main");
		m.storyModePanel = Off("Story");
		m.characterSelectPanel = Off("Select");
		Plays(m, m.mainMenuClip);
		m.storyModePanel.active = true;
		Plays(m, m.storyModeClip);
		m.characterSelectPanel.active = true;
		Plays(m, m.selectionClip);
	}

	[Fact]
	public void CameraFacesTarget()
	{
		CameraScript cam = new GameObject("Camera").AddComponent<CameraScript>();
		cam.transform.position = new Vector3(0, 3, -6);
		cam.lookAtTarget = new GameObject("Target");
		cam.lookAtTarget.transform.position = new Vector3(2, -3, -3);
		Frames(1);
		// (2, -6, 3) has length 7
		Assert.InRange(Vector3.Distance(cam.transform.forward, new Vector3(2, -6, 3) / 7), 0, 1e-4f);
	}

	[Fact]
	public void Viewport()
	{
		Tagged<Camera>("MainCamera");
		UIViewport view = new GameObject("Viewport").AddComponent<UIViewport>();
		Camera cam = view.gameObject.AddComponent<Camera>();
		view.fullSize = 3;
		// 80 px a unit: markers at (120, 600), (240, 200) px
		view.topLeft = new GameObject("TL").transform;
		view.topLeft.position = new Vector3(-1.5f, 2.5f, 5);
		view.bottomRight = new GameObject("BR").transform;
		view.bottomRight.position = new Vector3(0, -2.5f, 5);
		Frames(1);
		// From the markers: x is 120/480 = 0.25, the width is (240 - 120)/480 = 0.25, y is 200/800
		// = 0.25 and the height is (600 - 200)/800 = 0.5.
		Assert.Equal(new Rect(0.25f, 0.25f, 0.25f, 0.5f), cam.rect);
		Assert.Equal(1.5f, cam.orthographicSize);
	}

	[Fact]
	public void Background()
	{
		GUITexture tex = Tagged<ResizeBackgroundScript>("").gameObject.AddComponent<GUITexture>();
		Frames(1);
		// The inset is centred on the origin and covers the whole 480 by 800 stub screen.
		Assert.Equal(new Rect(-240, -400, 480, 800), tex.pixelInset);
	}

	[Fact]
	public void Interstitials()
	{
		TextWriter console = Console.Out;
		StringWriter log = new StringWriter();
		// This counts each "shown" in the captured output, since splitting gives one more piece
		// than there are matches.
		Func<int> shown = () => log.ToString().Split("shown").Length - 1;
		Console.SetOut(log);
		new GameObject("Adverts").AddComponent<TestInterstitial>();
		Level.Run(65);
		// GUI y 10: in the top 50 px
		Vector3 top = new Vector3(0, 790, 0);
		Level.Swipe(top, top);
		int now = shown();
		// none at 90 s, one 30 s after the click
		Level.Run(29);
		int before = shown();
		Level.Run(1.5f);
		Console.SetOut(console);
		// The click shows nothing at once; by 94 s no more have been shown, and one more appears
		// by 95.5 s.
		Assert.Equal(new[] {3, 3, 4}, new[] {now, before, shown()});
	}
}
