/*
 * Emit spawns numberOfParticles copies of the prefab at this position, each turned to face the
 * main camera. Each copy gets the shared scale, material and a random texture offset. It also gets
 * random velocity and spin from the min and max ranges, plus bounce, gravity and timing, and then
 * starts its own coroutine.
 */
using UnityEngine;

public class CustomParticleEmitter : MonoBehaviour 
{

	public Vector3 particleScale = Vector3.one;
	public Vector3 randomVelocityMin;
	public Vector3 randomVelocityMax;
	public Vector2 textureFrames;
	public float randomRotationMin = 0f;
	public float randomRotationMax = 0f;		
	public float lifespan;
	public float timeBeforeFade;
	public float bounce;
	public float gravity;
	public int numberOfParticles;
	public GameObject particleObject;
	public Material particleMaterial;


	public void Emit () 
	{
		for (int i = 0; i < numberOfParticles; i++)
		{
			GameObject particle = (GameObject)Instantiate(particleObject, transform.position, Quaternion.LookRotation(-Camera.mainCamera.transform.forward));
			CustomParticle particleScript = particle.GetComponent<CustomParticle>();
			particle.transform.localScale = particleScale;
			particle.renderer.material = particleMaterial;
			particle.renderer.material.color = Color.gray;
			// Random.Range with ints excludes the max, so frames 4 picks a cell 0 through 3. Times
			// the material's cell size of 0.25 that gives offsets 0, 0.25, 0.5 or 0.75.
			particle.renderer.material.mainTextureOffset = new Vector2(Random.Range(0, (int)textureFrames.x) * particle.renderer.material.mainTextureScale.x, Random.Range(0, (int)textureFrames.y) * particle.renderer.material.mainTextureScale.y);
			particleScript.Velocity = new Vector3(Random.Range(randomVelocityMin.x, randomVelocityMax.x), Random.Range(randomVelocityMin.y, randomVelocityMax.y), Random.Range(randomVelocityMin.z, randomVelocityMax.z));
			particleScript.Rotation = Random.Range(randomRotationMin, randomRotationMax);
			particleScript.Bounce = bounce;
			particleScript.Gravity = gravity;
			// Lifespan is set first while the particle's timeBeforeFade is still zero, so only the
			// TimeBeforeFade setter can report a bad pair.
			particleScript.LifeSpan = lifespan;
			particleScript.TimeBeforeFade = timeBeforeFade;
			particleScript.StartParticleCoroutine();
		}
	}
}
