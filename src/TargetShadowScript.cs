/*
 * Each frame copies the parent's X and Z with Y kept at zero, and destroys itself once the parent
 * is gone.
 */
using UnityEngine;

public class TargetShadowScript : MonoBehaviour 
{
	public Transform parent;
	private Vector3 targetPos;
	
	void Update ()
	{
		if (parent)
		{
			targetPos.x = parent.position.x;
			targetPos.z = parent.position.z;
			transform.position = targetPos;
		}
		else Destroy(gameObject);
	}
}
