using System;
using System.IO;
using UnityEngine;
using Xunit;

public class TargetTests : Scene
{
	static Vector3 spot = new Vector3(5, 3, 10);
	Level level;

	// Camera, score, GUI, ground, a straw target and a balloon.
	public TargetTests()
	{
		level = Level.Build(1, 1000);
	}

	static GameObject[] Particles()
	{
		return Array.FindAll(GameObject.FindGameObjectsWithTag("Untagged"), go => go.GetComponent<CustomParticle>());
	}

	// Clear of the level's targets and ground, under a pivot (some turn or scale it).
	static T Make<T>() where T : AbstractTargetScript
	{
		T target = Level.Target<T>(spot, Vector3.one, 2);
		target.transform.parent = new GameObject("Pivot").transform;
		return target;
	}

	static void Hit(AbstractTargetScript target)
	{
		target.OnHit(target.transform.position);
	}

	[Fact]
	public void BalloonSwaysAndBursts()
	{
		BalloonScript balloon = level.balloon;
		Level.Run(1);
		// Rises toward 5.2, turns toward 5 degrees about z.
		Assert.True(balloon.transform.position.y > 5);
		Assert.True(balloon.transform.rotation.z > 0.01f);
		Hit(balloon);
		Assert.Equal(4, Particles().Length);
	}

	[Fact]
	public void HungTargetsWiggleSwingAndBounce()
	{
		FlamingoScript flamingo = Make<FlamingoScript>();
		StrawManScript man = Make<StrawManScript>();
		ZombieScript zombie = Make<ZombieScript>();
		man.swingRange = 30;
		Hit(flamingo);
		Hit(man);
		Hit(zombie);
		// The first steps saw no frame time, so 4 frames are 0.1 s: zombie half way to 1.2,
		// flamingo 0.89 of the way to -19 degrees (z = sin(-8.4)).
		Frames(4);
		Assert.Equal(1.1f, zombie.transform.parent.localScale.y, 3);
		Assert.True(flamingo.transform.parent.rotation.z < -0.1f);
		// The man swings toward 25 degrees and wiggles in his pivot.
		Frames(4);
		Assert.True(man.transform.parent.rotation.z < -0.15f);
		Assert.True(man.transform.localRotation.z > 0.1f);
		// 20 wiggles of 5 frames, the last toward 0 degrees; the bounce ends after 1 s.
		Frames(96);
		Assert.True(Mathf.Abs(flamingo.transform.parent.rotation.z) < 0.005f);
		Assert.Equal(Vector3.one, zombie.transform.parent.localScale);
	}

	[Fact]
	public void RoachAndPigEmitAndHoopScores()
	{
		Hit(Make<RoachScript>());
		Hit(Make<StuffedPigScript>());
		Assert.Equal(8, Particles().Length);
		Hit(Make<HoopScript>());
		// Three centre hits score 100 each.
		Assert.Equal("Score:300/1000", level.scoreLabel.text);
	}

	[Fact]
	public void MannequinRollsAwayAndKnocksOn()
	{
		MannequinScript mannequin = Make<MannequinScript>();
		HoopScript hoop = Level.Target<HoopScript>(new Vector3(5, 3, 12), Vector3.one, 1);
		// A hit left of centre pushes it right and forward into the hoop.
		mannequin.OnHit(new Vector3(4.75f, 3, 10));
		Level.Run(1);
		Assert.True(mannequin.transform.position.x > 5.1f);
		Assert.False(hoop);
	}

	[Fact]
	public void CutoutAndStrawTargetRecoilCutoutShreds()
	{
		StrawTargetScript straw = level.strawTarget;
		NinjaCutoutScript cutout = Make<NinjaCutoutScript>();
		Hit(cutout);
		Hit(straw);
		Assert.Equal(0.9f, cutout.transform.localScale.x, 4);
		Assert.Equal(2.7f, straw.transform.localScale.x, 4);
		Frames(4);
		Assert.Equal(1, cutout.transform.localScale.x);
		Hit(cutout);
		Assert.Equal(16, Particles().Length);
		Assert.Equal(10, cutout.GetComponentInChildren<CustomParticleEmitter>().randomVelocityMax.y);
	}

	[Fact]
	public void PinataSwaysSwingsAndBursts()
	{
		PinataScript pinata = Make<PinataScript>();
		pinata.hitEmitter = pinata.GetComponentInChildren<CustomParticleEmitter>();
		pinata.breakEmitters = new[] {pinata.hitEmitter, pinata.hitEmitter};
		pinata.swayRange = 10;
		pinata.swingRange = 30;
		Transform pivot = pinata.transform.parent;
		Level.Run(1);
		// 1 of 8 s into a 10 degree sway: z = sin(-3.8 / 2)
		Assert.InRange(pivot.rotation.z, -0.04f, -0.02f);
		Hit(pinata);
		Frames(7);
		// Swings to 25 degrees * sin(0.47 pi)
		Assert.True(pivot.rotation.z < -0.15f);
		Assert.Equal(4, Particles().Length);
		Hit(pinata);
		Assert.Equal(12, Particles().Length);
	}

	[Fact]
	public void EmitterThrowsParticlesAtTheCamera()
	{
		CustomParticleEmitter emitter = level.balloon.GetComponentInChildren<CustomParticleEmitter>();
		emitter.numberOfParticles = 6;
		emitter.gravity = 0;
		emitter.timeBeforeFade = 3;
		// 4 x 4 cells
		emitter.textureFrames = new Vector2(4, 4);
		emitter.particleMaterial.mainTextureScale = new Vector2(0.25f, 0.25f);
		// A spot clear of the ground and the targets.
		Vector3 origin = emitter.transform.position = new Vector3(0, 5, 0);
		TextWriter stderr = Console.Error;
		StringWriter errors = new StringWriter();
		Console.SetError(errors);
		emitter.Emit();
		Console.SetError(stderr);
		Assert.Contains("Time before fade", errors.ToString());
		Frames(1);
		Assert.Equal(6, Particles().Length);
		foreach (GameObject p in Particles())
		{
			Assert.True(p.transform.forward.z < -0.99f);
			// Velocity in (-2, 2, -2)..(2, 5, 2).
			Vector3 v = (p.transform.position - origin) * 30;
			Assert.True(Mathf.Abs(v.x) <= 2 && v.y >= 2 && v.y <= 5 && Mathf.Abs(v.z) <= 2);
			// On whole cells
			Vector2 cell = p.renderer.material.mainTextureOffset;
			Assert.Equal(0f, cell.x * 4 % 1);
			Assert.Equal(0f, cell.y * 4 % 1);
		}
	}

	// A still particle: gravity per frame, lives 1 s, fades after 0.5 s.
	static Transform Drop(float x, float y, float gravity)
	{
		GameObject go = Level.Box("Particle", "Untagged", new Vector3(x, y, 0), Vector3.one);
		go.AddComponent<MeshRenderer>();
		CustomParticle p = go.AddComponent<CustomParticle>();
		p.Gravity = gravity;
		p.Bounce = 0.5f;
		p.LifeSpan = 1;
		p.TimeBeforeFade = 0.5f;
		p.StartParticleCoroutine();
		return go.transform;
	}

	[Fact]
	public void ParticleFallsBouncesFadesAndDies()
	{
		Transform high = Drop(-5, 1, 0.3f), low = Drop(5, 0.505f, 0.1f);
		// Start and each frame take 0.3 off the speed: 9 frames fall 0.01 * (2 + ... + 10).
		Frames(9);
		Assert.Equal(0.46f, high.position.y, 4);
		// Below 0.5 it touched the ground at -3: rebounds at 1.5, less 0.3, for 1/30 s.
		Frames(1);
		Assert.Equal(0.5f, high.position.y, 4);
		// The low one touched at -0.2: a rebound of 0.1 stops it.
		Frames(13);
		Assert.Equal(0.505f - 0.2f / 30, low.position.y, 4);
		// At t 22/30 s, 0.233 of the 0.5 s fade is gone.
		Assert.Equal(0.533f, high.renderer.material.GetColor("_TintColor").a, 3);
		Frames(9);
		Assert.False(high);
	}

	[Fact]
	public void ShadowFollowsAndGoesWithTarget()
	{
		TargetShadowScript shadow = Level.Box("Shadow", "Untagged", new Vector3(0, 0, 0), Vector3.one).AddComponent<TargetShadowScript>();
		shadow.parent = level.balloon.transform;
		Frames(1);
		Assert.Equal(new Vector3(-4, 0, 25), shadow.transform.position);
		GameObject.Destroy(level.balloon.gameObject);
		Frames(2);
		Assert.False(shadow);
	}
}
