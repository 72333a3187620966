using UnityEngine;
using Xunit;

public class ScoreTests : Scene
{
	static UILabel Label(string tag)
	{
		GameObject go = new GameObject(tag);
		go.tag = tag;
		return go.AddComponent<UILabel>();
	}

	static Vector2 Popup()
	{
		GameObject[] popups = GameObject.FindGameObjectsWithTag("Popup");
		return popups[popups.Length - 1].renderer.material.mainTextureOffset;
	}

	// The level in zen mode, with its wind changing every 2 throws.
	static ZenModeManager Zen(Level level)
	{
		level.camera.GetComponent<ScoreManager>().zenMode = true;
		Label("CurrentScore");
		Label("BestScore");
		GameObject go = new GameObject("Zen Mode");
		go.tag = "ZenModeManager";
		go.active = false;
		ZenModeManager zen = go.AddComponent<ZenModeManager>();
		zen.windManager = go.AddComponent<WindManager>();
		zen.weaponThrower = level.thrower;
		zen.windChangeSprite = go.AddComponent<UISprite>();
		zen.randomWindChangeItemAmountMin = zen.randomWindChangeItemAmountMax = 2;
		go.active = true;
		return zen;
	}

	[Fact]
	public void ThrownHitShowsTierPopupAndStopsAtMax()
	{
		Level level = Level.Build(3, 50);
		level.strawTarget.scoreObject.tag = "Popup";
		Frames(2);
		Throw();
		Level.Run(2);
		// a centre hit: tier 3, 100 points, capped at 50
		Assert.Equal(new Vector2(0.5f, 0), Popup());
		Assert.Equal("Score:50/50", level.scoreLabel.text);
	}

	[Fact]
	public void HitTiersBreakingAndPassThrough()
	{
		Level level = Level.Build(3, 1000);
		StrawTargetScript straw = level.strawTarget;
		straw.scoreObject.tag = "Popup";
		straw.hitsToBreak = 5;
		// radius 1.5, accuracy 1 - d / 1.5: 0.2, 0.33, 0.6, 1 give tiers 0 to 3 (10, 20, 50, 100 points);
		// the fifth hit breaks the target and scores the last tier
		float[] d = {1.2f, 1, 0.6f, 0, 1.2f};
		int[] score = {10, 30, 80, 180, 280};
		Vector2[] offset = {new Vector2(0, 0.5f), new Vector2(0.5f, 0.5f), new Vector2(0, 0), new Vector2(0.5f, 0), new Vector2(0.5f, 0)};
		for (int i = 0; i < 5; i++)
		{
			Assert.Equal(i == 4, straw.OnHit(straw.transform.position + new Vector3(d[i], 0, 0)));
			Assert.Equal(offset[i], Popup());
			Assert.Equal("Score:" + score[i] + "/1000", level.scoreLabel.text);
			Frames(4);
		}
		// a pass-through target never breaks; without accuracy scaling even a centre hit scores tier 0
		BalloonScript balloon = level.balloon;
		balloon.passThrough = true;
		balloon.scoreScalesWithAccuracy = false;
		Assert.False(balloon.OnHit(balloon.transform.position));
		Assert.False(balloon.OnHit(balloon.transform.position));
		Assert.Equal("Score:300/1000", level.scoreLabel.text);
	}

	[Fact]
	public void ZenThrowsRandomWeaponsEndlesslyAndPausesForWind()
	{
		Level level = Level.Build(2, 0);
		level.weaponPrefab.tag = "Star";
		GameObject kunai = (GameObject)Object.Instantiate(level.weaponPrefab, Vector3.zero, Quaternion.identity);
		kunai.tag = "Kunai";
		kunai.transform.parent = EngineLoop.NewPrefab("Kunai").transform;
		level.thrower.weaponQueue[1] = kunai;
		level.strawTarget.hitsToBreak = 99;
		UISprite sprite = Zen(level).windChangeSprite;
		Frames(2);
		Throw();
		Level.Run(1);
		Throw();
		// the second throw changed the wind: the sign shows for windChangeDelay (2 s) and no swipe throws, then it hides
		Level.Run(1);
		Throw();
		Assert.True(sprite.enabled);
		Level.Run(0.9f);
		Assert.False(sprite.enabled);
		Throw();
		// endless: 3 weapons thrown, a fourth loaded; picked at random, each kind comes up more than once
		Assert.Equal(4, Weapons("Star") + Weapons("Kunai"));
		Assert.True(Weapons("Star") > 1 && Weapons("Kunai") > 1);
	}

	static int Weapons(string tag)
	{
		return GameObject.FindGameObjectsWithTag(tag).Length;
	}

	[Fact]
	public void ZenBackWallResetsScoreAndBestIsKept()
	{
		Level level = Level.Build(1, 0);
		Zen(level);
		// the breaking hit scores 100 and the weapon flies on to the back wall
		level.strawTarget.hitsToBreak = 1;
		Frames(2);
		Throw();
		Level.Run(3);
		Assert.Equal("Score:0", GameObject.FindGameObjectWithTag("CurrentScore").GetComponent<UILabel>().text);
		GameObject best = GameObject.FindGameObjectWithTag("BestScore");
		Assert.Equal("Best:100", best.GetComponent<UILabel>().text);
		// the next zen play starts showing the best score
		best.active = false;
		UILabel next = Label("BestScore");
		new GameObject("Camera").AddComponent<ScoreManager>().zenMode = true;
		Frames(1);
		Assert.Equal("Best:100", next.text);
	}

	static float Drift(int group)
	{
		EngineLoop.Clear();
		Level level = Level.Build(1, 300);
		level.weaponPrefab.tag = "Star";
		GameObject wind = new GameObject("Wind");
		wind.tag = "WindManager";
		wind.AddComponent<WindManager>().currentWindGroup = group;
		Frames(2);
		Throw();
		Level.Run(0.5f);
		return GameObject.FindGameObjectWithTag("Star").transform.position.x;
	}

	[Fact]
	public void WindGroupDriftsStraightThrow()
	{
		Assert.True(Drift(4) > 0);
		Assert.True(Drift(0) < 0);
		Assert.Equal(0, Drift(2));
	}
}
