using UnityEngine;

//Remembers the level select's world and whether the story was seen
public class LevelSelectBookmarkScript : MonoBehaviour
{
	private int lastSelectedWorld;
	private bool hasSeenStory;

	public int LastSelectedWorld
	{
		get { return lastSelectedWorld; }
		set { lastSelectedWorld = value; }
	}

	public bool HasSeenStory
	{
		get { return hasSeenStory; }
		set { hasSeenStory = value; }
	}
}
