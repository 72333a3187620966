/*
 * Does the host's part on the engine stand-in: builds one level from the game's scripts and plays
 * the swipes given on the command line as x1,y1,x2,y2 in screen pixels.
 */
using System;
using UnityEngine;

public class Level
{
	/// <summary>
	/// One frame at 30 frames per second; Run, Swipe and Main all step the loop by this amount, so
	/// game time advances in fixed steps.
	/// </summary>
	public const float FrameTime = 1f / 30f;

	public GameObject camera, guiManager, levelEndPanel, weaponPrefab;
	public UILabel scoreLabel;
	public UISprite[] weaponIcons;
	public WeaponThrowerScript thrower;
	public StrawTargetScript strawTarget;
	public BalloonScript balloon;

	/// <summary>
	/// Makes a tagged object with a collider whose box is sized by the object's scale, since the
	/// loop's overlap test reads only position and lossy scale.
	/// </summary>
	public static GameObject Box(string name, string tag, Vector3 position, Vector3 scale)
	{
		GameObject go = new GameObject(name);
		go.tag = tag;
		go.transform.position = position;
		go.transform.localScale = scale;
		go.AddComponent<Collider>();
		return go;
	}

	/// <summary>
	/// The child sits at the parent's origin, so it moves with the parent.
	/// </summary>
	public static GameObject Child(GameObject parent, string name)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		go.transform.localPosition = Vector3.zero;
		return go;
	}

	public static Material NewMaterial()
	{
		Material mat = new Material(Shader.Find("Diffuse"));
		mat.mainTexture = new Texture2D(512, 512);
		return mat;
	}

	// A target's score popup and, where its script emits, its particle emitter.
	public static T Target<T>(Vector3 position, Vector3 scale, int hitsToBreak) where T : AbstractTargetScript
	{
		// The object is named after the script type, for example "StrawTargetScript", and tagged
		// Target.
		GameObject go = Box(typeof(T).Name, "Target", position, scale);
		go.AddComponent<AudioSource>();
		GameObject popup = EngineLoop.NewPrefab("ScorePopup");
		popup.AddComponent<MeshRenderer>();
		GameObject particle = EngineLoop.NewPrefab("Particle");
		particle.AddComponent<MeshRenderer>();
		particle.AddComponent<Collider>();
		particle.AddComponent<CustomParticle>();
		CustomParticleEmitter emitter = Child(go, "Emitter").AddComponent<CustomParticleEmitter>();
		emitter.particleObject = particle;
		emitter.particleMaterial = NewMaterial();
		emitter.numberOfParticles = 4;
		emitter.randomVelocityMin = new Vector3(-2, 2, -2);
		emitter.randomVelocityMax = new Vector3(2, 5, 2);
		emitter.textureFrames = new Vector2(2, 2);
		emitter.lifespan = 2;
		emitter.timeBeforeFade = 1;
		emitter.bounce = 0.5f;
		emitter.gravity = 0.3f;
		T target = go.AddComponent<T>();
		target.scoreObject = popup;
		target.hitsToBreak = hitsToBreak;
		target.scoreScalesWithAccuracy = true;
		target.pointTiers = new int[] {0, 1, 2, 3};
		target.pointTierAccuracy = new float[] {0.25f, 0.5f, 0.75f};
		return target;
	}

	/// <summary>
	/// Sets up a whole scene: weapons fixes both the number of GUI icons and the length of the
	/// thrower's queue, and maxScore goes to the camera's ScoreManager and into the score label.
	/// Main calls EngineLoop.Clear first, so the scene holds only what is made here.
	/// </summary>
	public static Level Build(int weapons, int maxScore)
	{
		Level level = new Level();
		level.camera = new GameObject("Main Camera");
		level.camera.tag = "MainCamera";
		level.camera.transform.position = new Vector3(0, 3, -6);
		level.camera.AddComponent<Camera>();
		level.camera.AddComponent<ScoreManager>().maxScore = maxScore;

		level.guiManager = new GameObject("GUI Manager");
		level.guiManager.tag = "GUIManager";
		GameGUIManager gui = level.guiManager.AddComponent<GameGUIManager>();
		level.scoreLabel = gui.scoreLabel = Child(level.guiManager, "Score").AddComponent<UILabel>();
		// Uses the same "Score:current/max" format as GameGUIManager.UpdateScore, for example
		// "Score:0/300" for Main's call, so the label reads the same before the first update.
		level.scoreLabel.text = "Score:0/" + maxScore;
		level.weaponIcons = gui.weaponIcons = new UISprite[weapons];
		for (int i = 0; i < weapons; i++)
		{
			level.weaponIcons[i] = Child(level.guiManager, "Weapon Icon").AddComponent<UISprite>();
		}
		level.levelEndPanel = gui.levelEndPanel = Child(level.guiManager, "Level End");
		// Starts inactive; Main polls this flag to tell when the level has ended, and
		// GameGUIManager.EndLevel activates the panel.
		level.levelEndPanel.active = false;

		GameObject powerBar = new GameObject("Power Bar");
		powerBar.tag = "PowerBar";
		powerBar.AddComponent<UISlider>();
		// The ground's top face lies at y = 0 (centre -0.5, height 1) and it spans z from -20 to
		// 60; the back wall stands at z = 50, 20 high from y = 0.
		Box("Ground", "Ground", new Vector3(0, -0.5f, 20), new Vector3(40, 1, 80));
		Box("Back Wall", "BackWall", new Vector3(0, 10, 50), new Vector3(40, 20, 1));

		GameObject hitEffect = EngineLoop.NewPrefab("Hit Effect");
		hitEffect.AddComponent<ParticleSystem>();
		GameObject weapon = level.weaponPrefab = EngineLoop.NewPrefab("Ninja Star");
		weapon.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
		weapon.AddComponent<Collider>();
		weapon.AddComponent<AudioSource>();
		weapon.AddComponent<TrailRenderer>();
		WeaponScript weaponScript = weapon.AddComponent<WeaponScript>();
		weaponScript.shouldStick = true;
		weaponScript.rotation = new Vector3(0, 0, 20);
		weaponScript.hitEffectObject = hitEffect;
		weaponScript.throwSound = new AudioClip("Throw");
		GameObject mesh = Child(weapon, "Mesh");
		mesh.AddComponent<MeshRenderer>().material = NewMaterial();
		weaponScript.childTransform = mesh.transform;
		weaponScript.shadow = Child(weapon, "Shadow");

		GameObject thrower = new GameObject("Weapon Thrower");
		thrower.tag = "WeaponThrower";
		level.thrower = thrower.AddComponent<WeaponThrowerScript>();
		level.thrower.spawnOffset = new Vector3(0, 1, 0);
		level.thrower.weaponQueue = new GameObject[weapons];
		// Every queue slot refers to the one prefab, so each slot holds the same ninja star setup.
		for (int i = 0; i < weapons; i++)
		{
			level.thrower.weaponQueue[i] = weapon;
		}

		// The straw target needs 3 hits and the balloon 1; the balloon sits 4 units to the left of
		// the straw target and 5 farther back.
		level.strawTarget = Target<StrawTargetScript>(new Vector3(0, 4.5f, 20), new Vector3(3, 3, 2), 3);
		level.balloon = Target<BalloonScript>(new Vector3(-4, 5, 25), new Vector3(2, 2, 2), 1);
		level.balloon.verticalSwayDistance = 0.2f;
		level.balloon.verticalSwayTime = 2;
		level.balloon.horizontalSwayTime = 3;
		level.balloon.rotationalSwayAmount = 5;
		level.balloon.rotationalSwayTime = 2;
		return level;
	}

	/// <summary>
	/// Steps whole frames while the summed time is below seconds, so 2 seconds is about 60 frames;
	/// rounding in the float sum can add one more.
	/// </summary>
	public static void Run(float seconds)
	{
		for (float t = 0; t < seconds; t += FrameTime)
		{
			EngineLoop.Frame(FrameTime);
		}
	}

	// A press at the first point and a release at the second 0.2 seconds later.
	public static void Swipe(Vector3 from, Vector3 to)
	{
		Input.SetMouse(from, true);
		// Six held frames of 1/30 s make up the 0.2 seconds, with the button down throughout.
		for (int i = 0; i < 6; i++)
		{
			EngineLoop.Frame(FrameTime);
		}
		Input.SetMouse(to, false);
		// One more frame lets the scripts' Update see the release.
		EngineLoop.Frame(FrameTime);
	}
}

public static class Program
{
	public static void Main(string[] args)
	{
		// Resets objects, coroutines, time, input, a 480x800 screen, saved prefs and the random
		// seed of 0, so the same arguments give the same run.
		EngineLoop.Clear();
		// Three weapons and a maximum score of 300.
		Level level = Level.Build(3, 300);
		// The first frame runs every script's Start, and the half second lets the scene settle
		// before any swipe.
		Level.Run(0.5f);
		foreach (string swipe in args)
		{
			// Each argument must hold four comma-separated numbers; fewer throw
			// IndexOutOfRangeException, and float.Parse reads them in the current culture.
			string[] p = swipe.Split(',');
			Level.Swipe(new Vector3(float.Parse(p[0]), float.Parse(p[1]), 0), new Vector3(float.Parse(p[2]), float.Parse(p[3]), 0));
			// Two seconds after each swipe give the thrown weapon time to land before the next
			// swipe.
			Level.Run(2);
		}
		// Waits at most five more seconds and stops as soon as the level-end panel becomes active.
		for (float t = 0; t < 5 && !level.levelEndPanel.active; t += Level.FrameTime)
		{
			EngineLoop.Frame(Level.FrameTime);
		}
		Console.WriteLine(level.levelEndPanel.active ? "Level ended." : "Level still running.");
		// Prints the final label text, which stays "Score:0/300" if no score update happened.
		Console.WriteLine(level.scoreLabel.text);
	}
}
