using UnityEngine;

//Holds the wind groups and which one is blowing
public class WindManager : MonoBehaviour
{
	//Pass these from strongest left to strongest right, calm in the middle
	public float[] windPowers = new float[5] {-0.1f, -0.05f, 0.0f, 0.05f, 0.1f};
	public int currentWindGroup = 2;

	public void SetWindGroup(int group)
	{
		currentWindGroup = group;
	}

	public float GetWindPower()
	{
		return windPowers[currentWindGroup];
	}
}
