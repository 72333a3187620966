/*
 * A single particle that the emitter configures through setters. Its coroutine moves it by
 * velocity under per-frame gravity and spins it around its forward axis. After timeBeforeFade it
 * fades the tint alpha to zero, and it destroys itself once lifeSpan seconds have passed. Ground
 * triggers reflect and damp its vertical speed.
 */
using System.Collections;
using UnityEngine;

public class CustomParticle : MonoBehaviour
{
	Vector3 velocity;
	float rotation;
	float gravity;
	float bounce;
	float lifeSpan;
	float timeBeforeFade;

	public Vector3 Velocity 
	{
		set { velocity = value; }
	}

	public float Rotation 
	{
		set { rotation = value; }
	}

	public float Gravity 
	{
		set { gravity = value; }
	}

	public float Bounce 
	{
		set { bounce = value; }
	}

	public float LifeSpan 
	{
		set 
		{ 
			lifeSpan = value; 
			// Each setter checks against the other field's current value, so the order of
			// assignment decides which check sees real data.
			if(timeBeforeFade > lifeSpan)
				Debug.LogError("Lifespan must be more than the time before fade!");
		}
	}

	public float TimeBeforeFade 
	{
		set 
		{ 
			timeBeforeFade = value;
			if(timeBeforeFade > lifeSpan)
				Debug.LogError("Time before fade must be less than the lifespan!");
		}
	}

	public void StartParticleCoroutine()
	{
		StartCoroutine(ParticleCoroutine());
	}

	void OnTriggerEnter(Collider collider)
	{
		if(collider.tag == "Ground")
		{
			// Reflects and damps the vertical speed: -5 with bounce 0.5 becomes 2.5. A rebound at
			// or below 0.2 ends vertical motion for good.
			velocity.y *= -bounce;
			if(velocity.y <= 0.2f)
			{
				gravity = 0;
				velocity.y = 0;
			}
		}
	}

	IEnumerator ParticleCoroutine()
	{
		float t = 0f;
		float fadeTime = lifeSpan - timeBeforeFade;
		Material mat = renderer.material;
		Color startingColor = mat.color;
		Color endingColor = mat.color;
		endingColor.a = 0;
		while(t < lifeSpan)
		{
			velocity.y -= gravity;
			transform.Translate(velocity * Time.deltaTime, Space.World);
			transform.Rotate(transform.forward, rotation * Time.deltaTime, Space.Self);
			if(t > timeBeforeFade)
			{
				// Fraction of the fade elapsed: with lifeSpan 2 and timeBeforeFade 1.5, t 1.75
				// gives alpha halfway to 0.
				mat.SetColor("_TintColor", Color.Lerp(startingColor, endingColor, (t - timeBeforeFade) / fadeTime));
			}

			t += Time.deltaTime;
			yield return null;
		}
		Destroy(gameObject);
	}
}
