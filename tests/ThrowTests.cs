using UnityEngine;
using Xunit;

public class ThrowTests : Scene
{
	Level level;

	public ThrowTests()
	{
		level = Level.Build(3, 300);
		level.weaponPrefab.tag = "Weapon";
	}

	static WeaponScript Weapon(int i)
	{
		return GameObject.FindGameObjectsWithTag("Weapon")[i].GetComponent<WeaponScript>();
	}

	WeaponScript Fly(float dx)
	{
		level.strawTarget.gameObject.active = false;
		Level.Swipe(new Vector3(240, 100, 0), new Vector3(240 + dx, 400, 0));
		return Weapon(0);
	}

	static void TouchSwipe(float from, float to)
	{
		Input.SetTouches(new Touch(new Vector2(240, from), TouchPhase.Began));
		Frames(6);
		Input.SetTouches(new Touch(new Vector2(240, to), TouchPhase.Ended));
		Frames(1);
	}

	[Fact]
	public void SwipeThrowsByWeaponTypeAfterTheDelay()
	{
		// The first weapon is a star, the next ones kunais.
		Frames(1);
		level.weaponPrefab.GetComponent<WeaponScript>().physicsType = 1;
		Throw();
		// Star: z = lerp(45, 71) / 2, y = lerp(6, 35) / 2 less a frame of gravity 500 / 40.
		Assert.Equal(28.634f, Weapon(0).Force.z, 2);
		Assert.Equal(9.4249f, Weapon(0).Force.y, 2);
		// Within the 0.5 s throw delay: ignored.
		Throw();
		Assert.True(level.weaponIcons[1].enabled);
		UISlider bar = GameObject.FindGameObjectWithTag("PowerBar").GetComponent<UISlider>();
		// 7 frames into the 0.3 s rise to 7.5 / 15.
		Assert.Equal(7 / 9f * 0.5f, bar.sliderValue, 3);
		// Down again in 0.3 s (it stops one step, 0.5 / 9, short of 0).
		Frames(15);
		Assert.True(bar.sliderValue < 0.1f);
		Throw();
		// Kunai: z = lerp(36, 58) / 2, y = lerp(4, 47) / 2 less gravity.
		Assert.Equal(23.190f, Weapon(1).Force.z, 2);
		Assert.Equal(11.7277f, Weapon(1).Force.y, 2);
	}

	[Fact]
	public void DownwardShortOrSlowSwipesThrowNothing()
	{
		Level.Swipe(new Vector3(240, 400, 0), new Vector3(240, 100, 0));
		Level.Swipe(new Vector3(240, 100, 0), new Vector3(240, 115, 0));
		Input.SetMouse(new Vector3(240, 100, 0), true);
		Frames(31);
		Input.SetMouse(new Vector3(240, 400, 0), false);
		Frames(1);
		// 15 px < 20 px, 31 frames > 1 s.
		Assert.True(level.weaponIcons[0].enabled);
	}

	[Fact]
	public void TouchSwipeThrowsUpwardOnly()
	{
		TouchSwipe(400, 100);
		Assert.True(level.weaponIcons[0].enabled);
		TouchSwipe(100, 400);
		Assert.False(level.weaponIcons[0].enabled);
	}

	[Fact]
	public void SplittingWeaponThrowsTwoMore()
	{
		level.weaponPrefab.GetComponent<WeaponScript>().splits = true;
		Throw();
		// Thrown, two twins, next; the twins turned 3.538655 rad either way: x = sin(3.538655) * 28.634.
		Assert.Equal(4, GameObject.FindGameObjectsWithTag("Weapon").Length);
		Assert.Equal(-11.073f, Weapon(1).Force.x, 2);
		Assert.Equal(11.073f, Weapon(2).Force.x, 2);
		Assert.True(Weapon(2).IsActive);
	}

	[Fact]
	public void WeaponFallsBouncesSlidesAndFades()
	{
		GameObject.FindGameObjectWithTag("BackWall").active = false;
		WeaponScript w = Fly(0);
		GameObject shadow = w.shadow;
		float vy = w.Force.y;
		// Gravity 500 / 40 per second: 12.5 in 30 frames. The shadow lies on the ground (y 0) below.
		Frames(30);
		Assert.Equal(vy - 12.5f, w.Force.y, 3);
		Assert.Null(shadow.transform.parent);
		Assert.Equal(new Vector3(0, 0, w.transform.position.z), shadow.transform.position);
		// Frame 49 meets the ground: y force turned up and damped by 0.85.
		Frames(19);
		Assert.Equal((vy - 49 * 12.5f / 30) * -0.85f, w.Force.y, 3);
		// Lower bounces till one under 0.5 up (frame 213), a 1.5 s slide to a stop, a 0.5 s fade.
		Level.Run(6.5f);
		Assert.Equal(0, w.Force.magnitude, 3);
		Assert.True(w);
		Level.Run(1.5f);
		Assert.False(w);
		Assert.False(shadow);
	}

	[Fact]
	public void BackWallDampsAndFades()
	{
		WeaponScript w = Fly(0);
		// Wall (z 49.5) met on frame 52; a 0.5 s fade.
		Frames(55);
		Assert.Equal(28.634f * -0.07f, w.Force.z, 3);
		Assert.False(w.collider.enabled);
		Frames(15);
		Assert.False(w);
	}

	[Fact]
	public void WallsAndDeathZone()
	{
		Level.Box("Side", "SideWall", new Vector3(3, 0, 0), new Vector3(1, 40, 200));
		Level.Box("Up", "Ceiling", new Vector3(0, 4.5f, 6), new Vector3(40, 1, 12));
		Level.Box("Down", "Ceiling", new Vector3(0, 2, 16), new Vector3(40, 2, 2));
		Level.Box("Death", "DeathZone", new Vector3(0, 0, 30), new Vector3(40, 40, 1));
		WeaponScript w = Fly(100);
		Vector3 f = w.Force;
		// "Up" met going up on frame 11 turns y: 10 frames on, y mirrors the start's; "Down" (frame 17,
		// going down) leaves it; the side wall (frame 19) turns x.
		Frames(20);
		Assert.Equal(-f.x, w.Force.x, 4);
		Assert.Equal(-f.y, w.Force.y, 3);
		// Death zone met on frame 33; a 0.3 s fade.
		Frames(25);
		Assert.False(w);
	}

	[Fact]
	public void WeaponSticksOrGlancesOff()
	{
		// The first star sticks, the next ones not.
		Frames(1);
		level.weaponPrefab.GetComponent<WeaponScript>().shouldStick = false;
		Throw();
		WeaponScript s = Weapon(0);
		// Target (z 19..21) met on frame 20.
		Frames(25);
		Assert.Equal(level.strawTarget.transform, s.transform.parent);
		Assert.Equal(Vector3.zero, s.Force);
		Assert.False(s.GetComponent<TrailRenderer>().enabled);
		Assert.False(s.shadow);
		Throw();
		WeaponScript w = Weapon(1);
		Frames(25);
		// Glances off, a 0.5 s fade.
		Assert.Equal(28.634f * -0.2f, w.Force.z, 3);
		Frames(15);
		Assert.False(w);
		Assert.True(s);
	}
}
