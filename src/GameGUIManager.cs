using UnityEngine;

/*Shows the level's score and weapon queue, and the level-end panel
Attach this to the object tagged GUIManager */
public class GameGUIManager : MonoBehaviour
{
	public UILabel scoreLabel;
	public UISprite[] weaponIcons; //Pass these in throw order
	public GameObject levelEndPanel;

	private int nextWeapon;

	public void UpdateScore(int currentScore, int maxScore)
	{
		scoreLabel.text = "Score:" + currentScore + "/" + maxScore;
	}

	//Hide the icon of the weapon just thrown
	public void SetNextWeapon()
	{
		if (nextWeapon < weaponIcons.Length)
		{
			weaponIcons[nextWeapon].enabled = false;
		}
		nextWeapon++;
	}

	public void EndLevel()
	{
		levelEndPanel.SetActiveRecursively(true);

		GameObject helper = GameObject.FindGameObjectWithTag("Helper");
		if (helper)
		{
			helper.GetComponent<HelperObstacleScript>().OnCelebrate();
		}
	}
}
