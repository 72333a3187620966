using UnityEngine;

public class TargetShadowScript : MonoBehaviour 
{
	public Transform parent;
	private Vector3 targetPos;
	
	void Update ()
	{
		if (parent)
		{
			targetPos.x = parent.transform.position.x;
			targetPos.z = parent.transform.position.z;
			transform.position = targetPos;
		}
		else Destroy(gameObject);
	}
}
