/*
 * Turns a quick upward swipe or mouse drag into a throw of the current weapon prefab. Start spawns
 * the first weapon at throwPosition and caches the score, GUI or zen managers, the wind power and
 * the ground height. Update records where and when a press began, and on release calls ThrowWeapon
 * if the gesture qualifies. ThrowWeapon sets the weapon's force, damping and gravity from per-type
 * tables, animates the power bar, then queues the next weapon. The CanThrow flag is shared with
 * ZenModeManager, which can stop ThrowDelayCoroutine by name to hold throwing during a wind
 * change.
 */
using System;
using UnityEngine;
using System.Collections;

public class WeaponThrowerScript : MonoBehaviour
{
	/// <summary>
	/// Must be non-empty, because Start instantiates weaponQueue[currentWeapon] at once. Normal
	/// mode walks it in order; zen mode picks entries at random.
	/// </summary>
	public GameObject[] weaponQueue;

	public float flickSpeedDampening = 200.0f;
	/// <summary>
	/// Divides the gravity column: a ninja star's 500 / 40 gives gravity.y = -12.5.
	/// </summary>
	float gravityDampening = 40.0f;
	public float xSensitivity = 0.4f;

	public Vector3 spawnOffset;
	Vector3 lastForce;
	float lastClampedFlick;
	float lastFlickSpeed;

	bool canThrow;
	/// <summary>
	/// In normal mode, reaching weaponQueue.Length ends throwing for good.
	/// </summary>
	int currentWeapon;

	Vector3 touchStart;
	Vector3 throwPosition;
	float touchStartTime;
	public float minimumSwipeDistance = 20.0f;

	float windPower;

	GameObject currentObject;
	float groundPlane;

	GameGUIManager guiManager;
	ScoreManager scoreManager;
	ZenModeManager zenModeManager;

	//Speed at which the flick is valid
	float flickSpeedSlow = 0.8f; 
	/// <summary>
	/// A flick's speed is clamped to 0.8–15 and mapped to a 0–1 ratio that blends each table's min
	/// and max columns.
	/// </summary>
	float flickSpeedFast = 15.0f;

	/// <summary>
	/// In seconds; a press held longer than this is ignored on release.
	/// </summary>
	float maxSwipeTime = 1.0f;

	//Order:
	//Angle min, angle max, force min, force max, hit floor dampening, back wall dampening, gravity, air dampening
	float[] NinjaStarPhysicsSettings = new float[8] {45.0f, 71.0f, 6.0f, 35.0f, 0.85f, 0.07f, 500, 37.5f};
	/// <summary>
	/// Selected by WeaponScript.physicsType: 1 kunai, 2 ball, 3 boomerang; 0 and any other value
	/// use the ninja star row.
	/// </summary>
	float[] KunaiPhysicsSettings = new float[8] {36.0f, 58.0f, 4.0f, 47.0f, 0.8f, 0.07f, 500, 35.0f};
	float[] BallPhysicsSettings = new float[8] {36.0f, 40.0f, 20.0f, 45.0f, 0.95f, 0.1f, 2000, 30.0f};
	float[] BoomerangPhysicsSettings = new float[8] {42.0f, 52.0f, 9.0f, 34, 0.8f, 0.075f, 700, 42.5f};

	/// <summary>
	/// Write-only; only throws made after a change pick up the new wind.
	/// </summary>
	public float WindPower {
		set{ windPower = value; }
	}

	public bool CanThrow {
		get {return canThrow;}
		set {canThrow = value;}
	}

	void Start()
	{
		//Account for world / local space
		throwPosition = transform.position + spawnOffset;

		scoreManager = Camera.mainCamera.GetComponent<ScoreManager>();

		//multi-touch can screw up the throw input. Disable it.
		Input.multiTouchEnabled = false;

		//If this is not zen mode, find the main game gui manager.
		if(!scoreManager.zenMode)
		{
			// guiManager stays null in zen mode, where ThrowWeapon never uses it.
			guiManager = GameObject.FindGameObjectWithTag("GUIManager").GetComponent<GameGUIManager>();
		}else{
			//Start with a random weapon type
			currentWeapon = UnityEngine.Random.Range(0, weaponQueue.Length);

			//Assign the zen mode manager
			zenModeManager = GameObject.FindGameObjectWithTag("ZenModeManager").GetComponent<ZenModeManager>();
		}

		//Load up the initial weapon
		currentObject = (GameObject)Instantiate(weaponQueue[currentWeapon], throwPosition, Quaternion.identity);

		//The player is ready to throw
		CanThrow = true;

		//The wind
		GameObject windObject = GameObject.FindGameObjectWithTag("WindManager");
		if(windObject)
		{
			windPower = windObject.GetComponent<WindManager>().GetWindPower();
		}else
		{
			// With no wind object, gravity.x is zero for every throw.
			windPower = 0;
		}
		
		//Find the ground's height
		Transform ground = GameObject.FindGameObjectWithTag("Ground").transform;
		// Top face of the ground, e.g. position y 0 with scale y 2 gives 1.
		groundPlane = ground.position.y + ground.localScale.y / 2;
	}

	void Update()
	{
		// Only the first touch is read. A touch that begins is checked before the mouse, so the
		// two input paths don't overwrite each other's start in the same frame.
		if(CanThrow)
		{
			//Get the input
			if (Input.touches.Length>0 && Input.GetTouch (0).phase == TouchPhase.Began) 
			{
				Debug.Log("Touch down!");
				touchStart = Input.touches[0].position;
				touchStartTime = Time.timeSinceLevelLoad;
			}else if(Input.GetMouseButtonDown(0))
			{
				Debug.Log("Click down!");
				touchStart = Input.mousePosition;
				touchStartTime = Time.timeSinceLevelLoad;
			}else if (Input.touches.Length>0 && Input.GetTouch(0).phase == TouchPhase.Ended) 
			{
				Debug.Log("Touch up!");
				float swipeTime = Time.timeSinceLevelLoad - touchStartTime;
				Vector3 touchEnd = Input.touches[0].position;
				
				// Screen y grows upward, so only upward swipes pass, and only if shorter than
				// maxSwipeTime and longer than minimumSwipeDistance pixels.
				if(swipeTime < maxSwipeTime && touchStart.y < touchEnd.y)
				if(Vector3.Distance(touchStart, touchEnd) > minimumSwipeDistance)
				{
					// Start minus end, so an upward swipe arrives with a negative y that
					// ThrowWeapon negates back into forward force.
					ThrowWeapon(touchStart - touchEnd, swipeTime);
				}
				
			}else if(Input.GetMouseButtonUp(0))
			{
				Debug.Log("Click up!");
				float swipeTime = Time.timeSinceLevelLoad - touchStartTime;
				
				if(swipeTime < maxSwipeTime)
				if(touchStart.y < Input.mousePosition.y)
				if(Vector3.Distance(touchStart, Input.mousePosition) > minimumSwipeDistance)
				{
					ThrowWeapon(touchStart - Input.mousePosition, swipeTime);
				}
			}
		}
	}

	void ThrowWeapon(Vector3 swipeDelta, float swipeTime)
	{
		WeaponScript ciScript = currentObject.GetComponent<WeaponScript>();

		// Scaling the delta by 1/swipeTime turns pixels into pixels per second. Example: a
		// 300-pixel swipe in 0.25 s becomes (0, -1200), so flickSpeed is 1200 / 200 = 6, giving a
		// ratio of (6 - 0.8) / 14.2 ≈ 0.37.
		float timeMod = 1.0f / swipeTime;
		
		//The first throw sound is played artificially for feedback. So play the throw sound.
		ciScript.PlayWeaponSound(ciScript.throwSound);
		
		swipeDelta = swipeDelta * timeMod;
		Vector2 flickVector = new Vector2(swipeDelta.x, swipeDelta.y);
		
		//Calculate the power of the flick
		float flickSpeed = Mathf.Sqrt(Vector2.SqrMagnitude(flickVector)) / flickSpeedDampening;
		
		//Clamp the angles of the flick
		flickVector.Normalize();
		// Caps sideways direction at 0.7 and keeps the vertical part at least 0.5, so the vector
		// is no longer unit length. A zero x takes the second branch and stays 0.
		flickVector.x = (flickVector.x > 0) ? Mathf.Clamp(flickVector.x, 0.0f, 0.7f) : Mathf.Clamp(flickVector.x, -0.7f, 0.0f);
		flickVector.y = (flickVector.y > 0) ? Mathf.Clamp(flickVector.y, 0.5f, 1.0f) : Mathf.Clamp(flickVector.y, -1.0f, -0.5f);
		
		float minAngle = GetPhysicsSettingForType(ciScript.physicsType, 0);
		float maxAngle = GetPhysicsSettingForType(ciScript.physicsType, 1);
		float minForce = GetPhysicsSettingForType(ciScript.physicsType, 2);
		float maxForce = GetPhysicsSettingForType(ciScript.physicsType, 3);
		
		float clampedFlick = Mathf.Clamp(flickSpeed, flickSpeedSlow, flickSpeedFast);
		float flickRatio = (clampedFlick - flickSpeedSlow) / (flickSpeedFast - flickSpeedSlow);
		
		// The upward component comes from the force columns and the horizontal magnitude from the
		// angle columns. For a ninja star at ratio 0.37 this gives about 8.3 and 27.3.
		float angle = Mathf.Lerp(minForce, maxForce, flickRatio) / 2;
		float power = Mathf.Lerp(minAngle, maxAngle, flickRatio) / 2;
		
		lastClampedFlick = clampedFlick;
		lastFlickSpeed = flickSpeed;
		
		// Negation turns the start-minus-end delta back into the swipe direction, so the traced
		// swipe yields roughly (0, 8.3, 27.3).
		Vector3 inputForce = new Vector3(-flickVector.x * power * xSensitivity, angle, -flickVector.y * power);
		lastForce = inputForce;
		
		ciScript.Force = inputForce;
		ciScript.HitFloorDamping = GetPhysicsSettingForType(ciScript.physicsType, 4);
		ciScript.BackWallDamping = GetPhysicsSettingForType(ciScript.physicsType, 5);
		// Wind times the air column: wind 1 on a ninja star gives 37.5.
		ciScript.gravity.x = windPower * GetPhysicsSettingForType(ciScript.physicsType, 7);
		ciScript.gravity.y = -GetPhysicsSettingForType(ciScript.physicsType, 6) / gravityDampening;
		// Reads the Force set above, so forceMod must be applied after it.
		ciScript.Force = Vector3.Scale(ciScript.forceMod, ciScript.Force);
		ciScript.GroundPlane = groundPlane;
		
		// Activated only after every physics value is in place.
		ciScript.IsActive = true;

		//If the weapon can split, do a different throw command
		if(ciScript.splits)
		{
			// This local hides the spawnOffset field and is zero, so both copies spawn exactly at
			// throwPosition.
			Vector3 spawnOffset = new Vector3(0,0,0);
			
			GameObject go1 = (GameObject)Instantiate(weaponQueue[currentWeapon], throwPosition - spawnOffset, Quaternion.identity);
			GameObject go2 = (GameObject)Instantiate(weaponQueue[currentWeapon], throwPosition + spawnOffset, Quaternion.identity);
			
			WeaponScript go1Script = go1.GetComponent<WeaponScript>();
			WeaponScript go2Script = go2.GetComponent<WeaponScript>();
			
			if(scoreManager.zenMode)
			{
				// The three weapons are linked to each other only in zen mode.
				ciScript.Twins = new WeaponScript[2] {go1Script, go2Script};
				go1Script.Twins = new WeaponScript[2] {ciScript, go2Script};
				go2Script.Twins = new WeaponScript[2] {ciScript, go1Script};
			}
			
			// The copies' directions are 2D rotations of (x * xSensitivity, y) by this angle in
			// radians, then by its negative.
			float angle2 = 3.538655f;
			float cos = Mathf.Cos(angle2);
			float sin = Mathf.Sin(angle2);
			float newX = flickVector.x * xSensitivity * cos - (flickVector.y) * sin;
			float newY = flickVector.x * xSensitivity * sin + (flickVector.y) * cos;
			
			Vector3 go1Vector = new Vector3(newX * power, angle, newY * power);
			angle2 = angle2 * -1;
			cos = Mathf.Cos(angle2);
			sin = Mathf.Sin(angle2);
			newX = flickVector.x * xSensitivity * cos - (flickVector.y) * sin;
			newY = flickVector.x * xSensitivity * sin + (flickVector.y) * cos;
			Vector3 go2Vector = new Vector3(newX * power, angle, newY * power);
			
			go1Script.Force = go1Vector;
			go1Script.HitFloorDamping = GetPhysicsSettingForType(go1Script.physicsType, 4);
			go1Script.BackWallDamping = GetPhysicsSettingForType(go1Script.physicsType, 5);
			go1Script.gravity.x = windPower * GetPhysicsSettingForType(go1Script.physicsType, 7);
			go1Script.gravity.y = -GetPhysicsSettingForType(go1Script.physicsType, 6) / gravityDampening;
			go1Script.Force = Vector3.Scale(go1Script.forceMod, go1Script.Force);
			go1Script.GroundPlane = groundPlane;
			go1Script.IsActive = true;
			
			go2Script.Force = go2Vector;
			go2Script.HitFloorDamping = GetPhysicsSettingForType(go2Script.physicsType, 4);
			go2Script.BackWallDamping = GetPhysicsSettingForType(go2Script.physicsType, 5);
			go2Script.gravity.x = windPower * GetPhysicsSettingForType(go2Script.physicsType, 7);
			go2Script.gravity.y = -GetPhysicsSettingForType(go2Script.physicsType, 6) / gravityDampening;
			go2Script.Force = Vector3.Scale(go2Script.forceMod, go2Script.Force);
			go2Script.GroundPlane = groundPlane;
			go2Script.IsActive = true;
		}
		
		// Unclamped: the traced flick of 6 gives 6 / 15 = 0.4.
		StartCoroutine(PowerBarCoroutine(flickSpeed / flickSpeedFast));
		
		//Do the waiting process
		if(!scoreManager.zenMode)
		{
			//Switch to the next weapon in the queue
			currentWeapon++;
			guiManager.SetNextWeapon ();
			
			//If it's the last weapon in the queue, set the final weapon to true, then do not allow the player to throw.
			if (currentWeapon == weaponQueue.Length) {
				// No replacement is spawned and CanThrow stays false, so input stops.
				ciScript.LastWeapon = true;
				CanThrow = false;     
			}else{
				//Spawn the new weapon to be thrown and do the throw delay.
				currentObject = (GameObject)Instantiate(weaponQueue[currentWeapon], throwPosition, Quaternion.identity);
				// Started by name so ZenModeManager can cancel it with
				// StopCoroutine("ThrowDelayCoroutine").
				StartCoroutine("ThrowDelayCoroutine");
			}
		}else{
			//In zen mode, generate a new weapon delay the throw, and notify zen manager.  (No more weapons == endless play).
			currentWeapon = UnityEngine.Random.Range(0, weaponQueue.Length);
			
			currentObject = (GameObject)Instantiate(weaponQueue[currentWeapon], throwPosition, Quaternion.identity);
			StartCoroutine("ThrowDelayCoroutine");
			// Called after the delay has started, so a wind change here can cancel that delay and
			// hold throwing for its own pause.
			zenModeManager.OnThrowWeapon();
		}
	}

	/// <summary>
	/// Each half advances t by deltaTime / 0.3 per frame, taking about 0.3 s. The loop exits once t
	/// reaches 1, so the last value set may fall short of value or 0.
	/// </summary>
	IEnumerator PowerBarCoroutine(float value) 
	{
		UISlider slider = GameObject.FindGameObjectWithTag("PowerBar").GetComponent<UISlider>();
		float slideTime = 0.3f;

		float t = 0.0f;

		//Slide up
		while(t < 1.0f)
		{
			slider.sliderValue = Mathf.Lerp(0.0f, value, t);
			t += Time.deltaTime / slideTime;
			yield return null;
		}

		//Slide down
		t = 0.0f;
		while(t < 1.0f)
		{
			slider.sliderValue = Mathf.Lerp(value, 0.0f, t);
			t += Time.deltaTime / slideTime;
			yield return null;
		}
	}

	/// <summary>
	/// Each table has eight entries, so an index above 7 throws.
	/// </summary>
	float GetPhysicsSettingForType(int type, int index)
	{
		switch(type)
		{
		case 0:
		default:
		{
			return NinjaStarPhysicsSettings[index];
		}
		case 1:
		{
			return KunaiPhysicsSettings[index];
		}
		case 2:
		{
			return BallPhysicsSettings[index];
		}
		case 3:
		{
			return BoomerangPhysicsSettings[index];
		}
		}
	}

	/// <summary>
	/// Blocks input for half a second after each throw while the next weapon is in place.
	/// </summary>
	IEnumerator ThrowDelayCoroutine()
	{
		CanThrow = false;
		yield return new WaitForSeconds(0.5f);
		CanThrow = true;
	}
}
