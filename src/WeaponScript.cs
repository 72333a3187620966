using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class WeaponScript : MonoBehaviour
{
	#region Properties
	public WeaponScript[] Twins
	{
		set { twins = value; }
	}
	
	public float HitFloorDamping
	{
		set { hitFloorDamping = value; }
	}
	
	public float BackWallDamping
	{
		set { backWallDamping = value; }
	}
	
	public float GroundPlane
	{
		set { groundPlane = value; }
	}
	
	public bool LastWeapon
	{
		set { lastWeapon = value; }
	}
	
	public Vector3 Force
	{
		get { return force; }
		set { force = value; }
	}
	
	public bool IsActive
	{
		get { return isActive; }
		set { isActive = value; }
	}
	
	public bool HasCollided
	{
		get { return hasCollided; }
	}
	#endregion

	#region Member Variables
	//physics
	public Vector3 gravity = new Vector3(0, -0.98f, 0);
	public Vector3 forceMod = Vector3.one;
	public bool shouldStick;
	public bool splits;
	public int physicsType;
	public bool rotatesAfterCollision;
	private float hitFloorDamping;
	private float backWallDamping;
	private float groundPlane; //how high is the ground? Target Params can modify this value for different targets
	
	//weapon stuff
	private Vector3 force; //what is the current force for movement?
	public Vector3 rotation; //which way is this object currently rotating?
	private bool isActive;
	public Transform childTransform; //the transform that repreesnts the actual mesh (used for rotation)
	private bool hasCollided;
	private bool lastWeapon;
	private List<GameObject> hitObjects;
	private WeaponScript[] twins;
	
	//effects
	public GameObject hitEffectObject;
	public GameObject shadow;
	private Shader fadeShader = Shader.Find("Transparent/Diffuse");
	private ParticleSystem hitEffect;
	private Vector3 startingShadowScale;
	
	//audio
	public AudioClip throwSound;
	public AudioClip hitWallSound;
	public AudioClip hitGroundSound;
	public float minAudioPitch = 0.8f, maxAudioPitch = 1.2f;
	#endregion
	
	void Start ()
	{
		hitEffectObject = (GameObject) Instantiate(hitEffectObject, transform.position, Quaternion.identity);
		hitEffectObject.transform.parent = transform;
		hitEffect = hitEffectObject.GetComponent<ParticleSystem>();
		
		startingShadowScale = shadow.transform.localScale;
		shadow.transform.parent = null;
		startingShadowScale = Vector3.Scale(startingShadowScale, transform.localScale); //parent's localScale
		shadow.transform.localScale = startingShadowScale;
							  
		hitObjects = new List<GameObject>();
	}
	
	void Update ()
	{
		if(isActive)
		{
			force += gravity * Time.deltaTime; //accelerate the object due to gravity!
			
			transform.Translate(force * Time.deltaTime, Space.World);
			childTransform.Rotate(rotation);
			
			if (!rotatesAfterCollision || hasCollided) 
				transform.forward = force;
			
			if (shadow)
			{
				float shadowHeight = 10;
				Vector3 shadowPos = transform.position;
				shadowPos.y = groundPlane;
				shadow.transform.position = shadowPos;
				shadow.transform.rotation = Quaternion.Euler(90, 0, 0);
				shadow.transform.localScale = startingShadowScale * (-(transform.position.y - groundPlane)/shadowHeight + 1);
			}
			
		}
		
		//check collision with ground
		if(transform.position.y <= groundPlane && force.y < 0) //this does not specific that we're stopped on the ground, because multiple targets can set a different ground plane
		{										 //so we only check to see if we've hit the ground currently
			force.y *= -hitFloorDamping; //hit the floor damping is the "springiness" of the ground
			if (force.y > 0.5f)
			{
				PlayWeaponSound(hitGroundSound);
			}
			else if  (!hasCollided)
			{
				hasCollided = true;
				StartCoroutine(SlideToStopCoroutine(1.5f));
			}
		}
	}
	
	void OnTriggerEnter(Collider collider) {
		
		string tag = collider.tag;
		
		if(tag == "BackWall")
		{
			force *= -backWallDamping; //BackWallDamping is the "springiness" of the blocks? Maybe if set to 2 or something, you'd get a backwards projectile!
			
			
			//Zen Mode Stuff
			ScoreManager scoreManager = Camera.mainCamera.GetComponent<ScoreManager>();
			if (scoreManager.zenMode)
			{
				if (twins != null)
				{
					if (twins[0].HasCollided && twins[1].HasCollided)
						scoreManager.CurrentScore = 0;
				}
				else
					scoreManager.CurrentScore = 0;
			}
			
			//Show some particles
			hitEffect.Emit(1);
			
			//Fade away!
			if (!hasCollided)
			{
				GetComponentInChildren<Collider>().enabled = false;
				StartCoroutine(FadeAwayCoroutine(0.5f));
				hasCollided = true;
			}
			
			//Sound
			PlayWeaponSound(hitWallSound);
		}
		
		if(tag == "SideWall")
		{
			force.x *= -1;
			
			hitEffect.Emit(1);
			PlayWeaponSound(hitWallSound);
		}
		
		if(tag == "Ceiling" && force.y > 0)
		{
			force.y *= -1;
			hitEffect.Emit(1);
		}
		
		if (tag == "DeathZone")
		{
			StartCoroutine(FadeAwayCoroutine(0.3f));
			hasCollided = true;
		}
		
		
		if (tag == "Target")
		{
			//first, make sure that we hadn't hit this object before
			foreach (GameObject hitObject in hitObjects)
			{
				if (collider.gameObject == hitObject)
					return; //do nothing if we already hit this object
			}
			
			hitObjects.Add(collider.gameObject);
			
			Vector3 hitPoint = transform.position;
			AbstractTargetScript targetScript = collider.GetComponent<AbstractTargetScript>();
			bool isGroundHit = targetScript.OnHit(hitPoint);
			bool isPassThrough = targetScript.passThrough;
			
			if (!isPassThrough)
			{
				hitPoint.z = collider.transform.position.z;
				
				if (!isGroundHit) //if we did not hit the ground
				{
					//if the object should stick, not an objective, AND not a piñata...
					if (shouldStick && !collider.GetComponent<FlamingoScript>())
					{
						force = Vector3.zero;
						isActive = false;
						GetComponentInChildren<Collider>().enabled = false;
						transform.parent = collider.transform;
						WeaponFinished(false);
					}
					else
					{
						force.z *= -0.2f;
						hitEffect.Emit(1);
						StartCoroutine(FadeAwayCoroutine(0.5f));
					}
				}
				
				else //we hit the ground on a pinata/flamingo
					Destroy ((collider.transform.parent ? collider.transform.parent.gameObject : collider.gameObject));
			}
		
		}
		
		if (tag == "Helper")
		{
			force.z *= -0.2f;
			GetComponentInChildren<Collider>().enabled = false;
			hitEffect.Emit(1);
			StartCoroutine(FadeAwayCoroutine(0.5f));
			hasCollided = true;
			
			collider.GetComponent<HelperObstacleScript>().OnHit();
		}
	}

	private IEnumerator SlideToStopCoroutine (float slideTime)
	{
		float t = 0.0f;
		force.y = 0;
		gravity = Vector3.zero;
		while(t < 1.0f)
		{
			t += Time.deltaTime / slideTime;
			force = Vector3.Lerp(force, Vector3.zero, t);
			rotation = Vector3.Lerp(rotation, Vector3.zero, t);
			yield return null;
		}
		
		StartCoroutine(FadeAwayCoroutine(0.5f));
	}

	#region Helper Methods
	private IEnumerator FadeAwayCoroutine(float fadeTime)
	{
		float t = 0.0f;
		Material mat = GetComponentInChildren<MeshRenderer>().material;
		mat.shader = fadeShader;
		Color startColor = mat.color;
		Color endColor = startColor; endColor.a = 0;
		while (t < 1)
		{
			t += Time.deltaTime / fadeTime;
			mat.color = Color.Lerp(startColor, endColor, t);
			yield return null;
		}
		
		WeaponFinished(true);
	}
	
	private void WeaponFinished(bool shouldDestroy)
	{
		if (shouldDestroy) Destroy(gameObject);
		else GetComponent<TrailRenderer>().enabled = false;
		if (lastWeapon)
		{
			GameObject.FindGameObjectWithTag("GUIManager").GetComponent<GameGUIManager>().EndLevel();
		}
		Destroy(shadow); //remove it from the scene as well
	}
	
	public void PlayWeaponSound(AudioClip clip)
	{
		if (hasCollided) return;
		audio.clip = clip;
		audio.pitch = UnityEngine.Random.Range(minAudioPitch, maxAudioPitch);
		audio.Play();
	}
	#endregion
}
