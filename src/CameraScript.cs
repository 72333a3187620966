/*
 * Turns the camera once, at start, to face the target's position if one is set.
 */
using UnityEngine;

public class CameraScript : MonoBehaviour
{
	public GameObject lookAtTarget;
	
	void Start ()
	{
		if(lookAtTarget)
		{
			transform.rotation = Quaternion.LookRotation(lookAtTarget.transform.position - transform.position);
		}
	}
}
