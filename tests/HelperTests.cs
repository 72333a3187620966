using UnityEngine;
using Xunit;

public class HelperTests : Scene
{
	static Material Mat(string name)
	{
		Material m = Level.NewMaterial();
		m.name = name;
		return m;
	}

	// 16 frames from 24 on a sheet of 8 cells of 64 px a row.
	static T Sprite<T>(GameObject go) where T : AnimatedSprite
	{
		go.AddComponent<AudioSource>();
		go.AddComponent<MeshRenderer>().material = Mat("S");
		T s = go.AddComponent<T>();
		s.frameHeight = 64;
		s.framesPerRow = 8;
		s.startingFrame = 24;
		s.numberOfFrames = 16;
		s.looping = s.isAnimating = true;
		return s;
	}

	// Left asleep, as Awake picks from these.
	static HelperObstacleScript Helper(GameObject go)
	{
		go.active = false;
		HelperObstacleScript h = Sprite<HelperObstacleScript>(go);
		h.maleHelperMaterial = Mat("M");
		h.femaleHelperMaterial = Mat("F");
		h.maleHitSound = new AudioClip("MH");
		h.maleCelebrateSound = new AudioClip("MC");
		return h;
	}

	static HelperObstacleScript Field(Level level, Vector3 pos)
	{
		GameObject go = Level.Box("Helper", "Helper", pos, new Vector3(1, 1.5f, 1));
		HelperObstacleScript h = Helper(go);
		go.active = true;
		pos.y += 1.5f;
		BasicBreakableScript t = Level.Target<BasicBreakableScript>(pos, Vector3.one, 1);
		t.isOnHead = true;
		t.hitEffectObject = level.weaponPrefab.GetComponent<WeaponScript>().hitEffectObject;
		// Awake reads isOnHead, so the head item is a copy woken with it set.
		h.objectOnHead = (GameObject)Object.Instantiate(t.gameObject, pos, Quaternion.identity);
		t.gameObject.active = false;
		return h;
	}

	static void Throw(float endY)
	{
		Level.Swipe(new Vector3(240, 100, 0), new Vector3(240, endY, 0));
		Level.Run(0.5f);
	}

	static void Click(float x)
	{
		Input.SetMouse(new Vector3(x, 400, 0), true);
		Frames(1);
		Input.SetMouse(new Vector3(x, 400, 0), false);
		Frames(1);
	}

	[Fact]
	public void HelperFlinchesWhenHitAndCelebratesWhenItsHeadItemIsHit()
	{
		// At z 10 a swipe to y 250 flies at y 2.3 (the helper's box), one to y 400 at y 3.7 (the item).
		HelperObstacleScript h = Field(Level.Build(3, 300), new Vector3(0, 2, 10));
		GameObject item = h.objectOnHead;
		Frames(2);
		Throw(250);
		Assert.Equal("M", h.renderer.material.name);
		Assert.InRange(h.CurrentFrame, 40, 55);
		Assert.Equal("MH", h.audio.clip.name);
		Assert.True(item.transform.position.y > 3.5f);
		// The flinch runs 15 cells of 3 frames.
		Level.Run(2);
		Assert.InRange(h.CurrentFrame, 24, 39);
		Throw(400);
		Assert.InRange(h.CurrentFrame, 56, 71);
		Assert.Equal("MC", h.audio.clip.name);
		// 1 s, then on to 71.
		Level.Run(2);
		Assert.InRange(h.CurrentFrame, 24, 39);
	}

	[Fact]
	public void PickIsStoredOnceAndWornByTheLevelHelper()
	{
		Camera cam = new GameObject("Camera").AddComponent<Camera>();
		cam.transform.position = new Vector3(0, 0, -10);
		GameObject fade = new GameObject("Fade");
		fade.tag = "FadeScreen";
		fade.AddComponent<UIWidget>();
		fade.AddComponent<ScreenFadeScript>();
		HelperObstacleScript worn = Helper(new GameObject("Helper"));
		SelectHelperScript[] picks = new SelectHelperScript[2];
		for (int i = 0; i < 2; i++)
		{
			// The view is 6 wide: x -1.5 and 1.5 sit at 120 and 360 px.
			picks[i] = Sprite<SelectHelperScript>(Level.Box("Pick", "Helper", new Vector3(3 * i - 1.5f, 0, 0), new Vector3(2, 2, 1)));
			picks[i].isMale = i == 0;
			picks[i].cam = cam;
			picks[i].enableTargets = new GameObject[] { worn.gameObject };
			picks[i].disableTargets = new GameObject[] { picks[i].gameObject };
		}
		Frames(1);
		Click(360);
		Click(120);
		Assert.Equal(1, PlayerPrefs.GetInt("Helper", 0));
		Assert.True(picks[0].gameObject.active);
		// 1.5 s, then a 0.5 s fade out before the swap.
		Level.Run(1.7f);
		Assert.False(worn.gameObject.active);
		Level.Run(0.4f);
		Assert.False(picks[1].gameObject.active);
		Assert.Equal("F", worn.renderer.material.name);
	}

	[Fact]
	public void MentorIgnoresThePick()
	{
		PlayerPrefs.SetInt("Helper", 1);
		HelperObstacleScript h = Helper(new GameObject("Mentor"));
		h.isMentor = true;
		h.mentorMaterial = Mat("T");
		h.gameObject.active = true;
		Assert.Equal("T", h.renderer.material.name);
	}

	[Fact]
	public void SpriteAdvancesWrapsAndStops()
	{
		AnimatedSprite s = Sprite<AnimatedSprite>(new GameObject("Sprite"));
		// Time only adds up on updates that don't advance: at 1/30 s a cell lasts 3 frames.
		Frames(5);
		Assert.Equal(1f, s.animationMaterial.mainTextureOffset.x);
		// The 16th advance passes 39: back to cell 24, column 0 of row 3 (-3 * 64 / 512).
		Frames(43);
		Assert.Equal(new Vector2(0, -0.375f), s.animationMaterial.mainTextureOffset);
		s.looping = false;
		Frames(60);
		Assert.Equal(39, s.CurrentFrame);
		Assert.False(s.isAnimating);
		// Back to the range's first cell.
		s.StopAnimation();
		Assert.Equal(24, s.CurrentFrame);
	}

	[Fact]
	public void LevelEndMakesTheHelperCelebrate()
	{
		Level level = Level.Build(2, 300);
		// Beside the throws' line x = 0.
		HelperObstacleScript h = Field(level, new Vector3(4, 2, 10));
		Frames(2);
		Throw(400);
		Level.Run(0.5f);
		Assert.False(level.weaponIcons[0].enabled);
		Assert.True(level.weaponIcons[1].enabled);
		Assert.False(level.levelEndPanel.active);
		Throw(400);
		Level.Run(0.5f);
		Assert.False(level.weaponIcons[1].enabled);
		Assert.True(level.levelEndPanel.active);
		Assert.InRange(h.CurrentFrame, 56, 71);
		Assert.Equal("MC", h.audio.clip.name);
		Assert.False(h.objectOnHead);
	}
}
