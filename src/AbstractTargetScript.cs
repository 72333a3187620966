using UnityEngine;

public abstract class AbstractTargetScript : MonoBehaviour 
{
	public bool scoreScalesWithAccuracy;
	public bool passThrough;
	public GameObject scoreObject;
	public int hitsToBreak;
	public int[] pointTiers;
	public float[] pointTierAccuracy;
	public AudioClip breakSound;
	public AudioClip hitSound;

	private Vector2[] scoreValueMaterialOffsets = new Vector2[] 
	{ new Vector2(0f, 0.5f), new Vector2(0.5f, 0.5f), new Vector2(0f, 0f), new Vector2(0.5f, 0f)};

	/* Returns whether or not break sounds should play,
	 * based on whether or not the target has been fully broken */
	public virtual bool OnHit(Vector3 hitPoint)
	{
		Vector3 tempPos = hitPoint;
		tempPos.z = transform.position.z;

		GameObject g = (GameObject)Instantiate(scoreObject, tempPos, Quaternion.identity);

		Material mat = g.renderer.material;

		if (!passThrough)
		{
			hitsToBreak--;
		}

		int scoreIndex = GetScoreIndex(tempPos);
		int point = pointTiers[scoreIndex];

		//0 for 10, 1 for 20, 2 for 50, 3 for 100
		mat.mainTextureOffset = scoreValueMaterialOffsets[point];
		ScoreManager manager = Camera.mainCamera.GetComponent<ScoreManager>();
		manager.CurrentScore += GetScoreForPointTier(point);

		//Completely broken
		if (hitsToBreak == 0)
		{
			Debug.Log("Broke target!");
			if (breakSound)
			{
				AudioSource.PlayClipAtPoint(breakSound, Vector3.zero);
			}
			return true;
		}

		if (hitSound)
		{
			audio.clip = hitSound;
			audio.Play();
		}
		
		return false;
	}

	//Pick the score tier based on collision point and target size
	private int GetScoreIndex(Vector3 hitPoint)
	{
		if (hitsToBreak == 0)
		{
			return pointTiers.Length - 1;
		}

		else if (scoreScalesWithAccuracy)
		{

			float radius = (transform.localScale.x / 2);

			float distFromCenter = Vector3.Distance(transform.position, hitPoint);

			//1 is the center, 0 is on the edge
			float accuracyRatio = 1 - distFromCenter / radius;

			Debug.Log("Accuracy: " + accuracyRatio);

			//Return the point value based on the accuracy ratio
			//pointTiers sorted by descending point value
			//pointTierAccuracy sorted by ascending accuracy
			for (int i = 0; i < pointTierAccuracy.Length; i++)
			{
				if (accuracyRatio < pointTierAccuracy[i])
				{
					return i;
				}
			}

			return pointTiers.Length - 1;
		}

		else
		{
			return 0;
		}
	}
	
	//Mirrors PointSlot onHit
	private int GetScoreForPointTier(int index)
	{
		switch(index)
		{
		case 0:
			return 10;
		case 1:
			return 20;
		case 2:
			return 50;
		case 3:
			return 100;
		default:
			return 10;
		}
	}
}
