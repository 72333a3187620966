using UnityEngine;
using System.Collections;

public class LevelSelectScript : MonoBehaviour
{
	public GameObject[] panels; //Pass these in LL to HL order
	public UISprite downArrow;
	public UISprite upArrow;
	public UITexture[] backgrounds; //Pass these in LL to HL order, as well

	public int swipeShiftDistance = 900; //Parallax at 2: 360 //9:16 res: 900
	public int minSwipeDistance = 45; //89*480/900 (pixels*adjusted resolution/base resolution)
	public float animateTime = 1f;
	
	private int currentWorld;
	private Vector3 downPos = Vector3.zero;
	private bool isSwiping;
	private bool isFlashingArrows = true;
	private LevelSelectBookmarkScript bookmark;

	void Awake()
	{
		bookmark = GameObject.FindGameObjectWithTag("LevelSelectBookmark").GetComponent<LevelSelectBookmarkScript>();
		currentWorld = bookmark.LastSelectedWorld;
		float[] yPositions = new float[panels.Length];

		for (int i = 0; i < panels.Length; i++)
		{
			yPositions[i] = -20 - swipeShiftDistance * i + currentWorld * swipeShiftDistance;
		}

		for (int i = 0; i < currentWorld; i++)
		{
			backgrounds[i].enabled = false;
		}
		
		int j = 0;
		
		foreach (GameObject obj in panels)
		{
			Vector3 pos = obj.transform.position;
			pos.y = yPositions[j];
			obj.transform.localPosition = pos;
			j++;
		}
	}
	
	void Start()
	{
		StartCoroutine(FlashArrowsCoroutine());

		//Move the highlight border off-screen to avoid visual artifacts
		foreach (GameObject o in panels)
		{
			UIPanel[] pans = o.GetComponentsInChildren<UIPanel>();
			foreach (UIPanel p in pans)
			{
				Vector4 clip = p.clipRange;
				clip.x -= 1;
				p.clipRange = clip;
			}
		}
	}
	
	//Detect up and down swipes
	void Update()
	{
		//Touch
		if (Input.touchCount > 0)
		{
			if (Input.touches[0].phase == TouchPhase.Began)
			{
				downPos = Input.touches[0].position;
				isFlashingArrows = false;
			}
			else if (Input.touches[0].phase == TouchPhase.Ended)
			{
				OnSwipeFinish((Vector3)Input.touches[0].position - downPos);
			}
		}

		//Mouse input
		if (Input.GetMouseButtonDown(0))
		{
			downPos = Input.mousePosition;
			isFlashingArrows = false;
		}

		else if (Input.GetMouseButtonUp(0))
		{
			OnSwipeFinish(Input.mousePosition - downPos);
		}
	}

	//Do all the math and call the slide coroutine
	void OnSwipeFinish(Vector3 delta)
	{
		if (!isSwiping)
		{
			if (Mathf.Abs(delta.x) < Mathf.Abs(delta.y) &&
				Mathf.Abs(delta.y) > minSwipeDistance)
			{
				//Only allow swiping between worlds
				//Up swipe
				if (delta.y > 0 && currentWorld < 4)
				{
					StartCoroutine(MovePanelsCoroutine(1));
				}

				//Down swipe
				else if (delta.y < 0 && currentWorld > 0)
				{
					StartCoroutine(MovePanelsCoroutine(-1));
				}
			}
			else
			{
				isFlashingArrows = true;
			}
		}
	}
		
	//Shift all the children panels of LevelSelectScene
	//Up: directionMultiplier = 1, Down: directionMultiplier = -1
	IEnumerator MovePanelsCoroutine(int directionMultiplier)
	{
		if (currentWorld + directionMultiplier > 4 || currentWorld + directionMultiplier < 0)
		{
			yield break;
		}

		float t = 0f;
		float[] startingYPositions = new float[panels.Length];
		float[] targetYPositions = new float[panels.Length];
		int i = 0;
		Material mat = (directionMultiplier == 1) ? backgrounds[currentWorld].material : backgrounds[currentWorld-1].material;
		Color col = mat.color;
		isSwiping = true;
		
		//Build the arrays
		for (i = 0; i < panels.Length; i++)
		{
			startingYPositions[i] = -20 - swipeShiftDistance * i + currentWorld * swipeShiftDistance;
			targetYPositions[i] = startingYPositions[i] + swipeShiftDistance * directionMultiplier;
		}
		
		//Set alpha
		if (directionMultiplier == 1)
		{
			col.a = 0f;
			mat.color = col;
		}
		
		else
		{
			col.a = 1f;
			mat.color = col;
			backgrounds[currentWorld-1].enabled = true;
		}
		
		while (t < 1f)
		{
			//Move panels
			i = 0;
			foreach(GameObject obj in panels)
			{
				Vector3 pos = obj.transform.localPosition;
				pos.y += (targetYPositions[i] - startingYPositions[i]) * Time.deltaTime / animateTime;
				obj.transform.localPosition = pos;
				i++;
			}
			
			//Change alpha
			if (directionMultiplier == 1)
			{
				col.a = 1f - t;
			}
			
			else
			{
				col.a = t;
			}
			
			mat.color = col;
			
			t += Time.deltaTime / animateTime;
			yield return null;
		}
		
		//One more loop to adjust for the final change
		i = 0;

		foreach(GameObject obj in panels)
		{
			//Final position
			Vector3 pos = obj.transform.position;
			pos.y = targetYPositions[i];
			obj.transform.localPosition = pos;
			
			i++;
		}
		
		//Final alpha changes
		if (directionMultiplier == 1)
		{
			backgrounds[currentWorld].enabled = false;
		}

		col.a = 1f;
		mat.color = col;
		
		//Finish up
		currentWorld += directionMultiplier;
		bookmark.LastSelectedWorld = currentWorld;
		isFlashingArrows = true;
		isSwiping = false;
	}
	
	IEnumerator FlashArrowsCoroutine()
	{
		float t = 0f;
		float flashTime = 0.5f;
		//Flash the arrows until a swipe is detected, and then fadeout for 1/2 second
		while (true)
		{
			//Arrows on
			if (isFlashingArrows)
			{
				if (t >= flashTime)
				{
					//Prevent the arrow from existing at the top/bottom of the level select menu

					//Down arrow
					if (currentWorld == 4)
					{
						downArrow.alpha = 0;
					}
					
					else
					{
						downArrow.alpha = (downArrow.alpha == 0) ? 1 : 0;
					}
					
					//Up arrow
					if (currentWorld == 0)
					{
						upArrow.alpha = 0;
					}
					
					else
					{
						upArrow.alpha = (upArrow.alpha == 0) ? 1 : 0;
					}

					t = 0f;
				}

				else
				{
					t += Time.deltaTime;
				}
			}
			
			//Arrows off
			else
			{
				upArrow.alpha = 0;
				downArrow.alpha = 0;
			}
			
			yield return null;
		}
	}
}
