using UnityEngine;

/*Handles determining where to display scores, as well as storing
the current and max scores
Attach this to the main camera */
public class ScoreManager : MonoBehaviour
{
	public int maxScore;
	public bool zenMode;

	private int currentScore;
	private int bestScore;

	void Start()
	{
		if (zenMode)
		{
			BestScore = PlayerPrefs.GetInt("ZenModeBestScore", 0);
		}
	}

	public int CurrentScore
	{
		get { return currentScore; }
		set
		{
			currentScore = value;

			//Cap out the score if not in zen mode
			if (!zenMode)
			{
				currentScore = Mathf.Min(currentScore, maxScore);
				GameObject.FindGameObjectWithTag("GUIManager").GetComponent<GameGUIManager>()
					.UpdateScore(currentScore, maxScore);
			}

			else
			{
				GameObject.FindGameObjectWithTag("CurrentScore").GetComponent<UILabel>()
					.text = "Score:" + currentScore;

				if (currentScore > bestScore)
				{
					BestScore = currentScore;
					PlayerPrefs.SetInt("ZenModeBestScore", bestScore);
				}
			}
		}
	}

	public int BestScore
	{
		get { return bestScore; }
		set
		{
			bestScore = value;
			GameObject.FindGameObjectWithTag("BestScore").GetComponent<UILabel>()
				.text = "Best:" + bestScore;
		}
	}

	public int MaxScore
	{
		get { return maxScore; }
	}

}
