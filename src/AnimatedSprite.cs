/*
 * Plays a sprite sheet by moving the material's texture offset one cell at a time, at a fixed 30
 * frames per second. The frames run from startingFrame up to an exclusive end index held in
 * numberOfFrames. Subclasses change the range through CurrentFrame. They can start and stop
 * playback with the animating flags and looping.
 */
using UnityEngine;

public class AnimatedSprite : MonoBehaviour
{
	public int frameWidth = 0;
	public int frameHeight = 0;
	public int numberOfFrames = 0;
	public int startingFrame = 0;
	public int framesPerRow = 0;
	public int startingYCoordinate = 0;
	public bool isAnimating = false;
	public bool looping;
	public Material animationMaterial;

	private int currentFrame = 0;
	private int framesPerSecond = 30;
	private float timeSincePreviousFrame = 0f;

	public int CurrentFrame
	{
		get { return currentFrame; }
		set 
		{ 
			currentFrame = value;
			timeSincePreviousFrame = 0;
			Vector2 tempOffset;
			int x = (currentFrame + 1 ) % framesPerRow;
			tempOffset.x = 0;
			startingYCoordinate = -frameHeight * Mathf.FloorToInt(((currentFrame + 1) % numberOfFrames) / framesPerRow);			
			tempOffset.y = (startingYCoordinate)/(float)animationMaterial.mainTexture.height;
			animationMaterial.mainTextureOffset = tempOffset;
			tempOffset.x = x * animationMaterial.mainTextureScale.x;
			animationMaterial.mainTextureOffset = tempOffset;
		}
	}

	public bool IsAnimating
	{
		get { return isAnimating; }
		set { isAnimating = value; }
	}

	// Use this for initialization
	virtual public void Start()
	{
		animationMaterial = renderer.material;	
		currentFrame = startingFrame;
		// From here on numberOfFrames is an end index rather than a count. For example, start 24
		// with 16 frames gives end 40.
		numberOfFrames += startingFrame;
		Vector2 tempOffset;
		tempOffset.x = 0;
		startingYCoordinate = -frameHeight * Mathf.FloorToInt(((currentFrame + 1) % numberOfFrames) / framesPerRow);			
		tempOffset.y = (startingYCoordinate)/(float)animationMaterial.mainTexture.height;
		animationMaterial.mainTextureOffset = tempOffset;
	}
	
	public void StartAnimation() 
	{
		isAnimating = true;
	}
	
	public void StopAnimation() 
	{
		isAnimating = false;
		CurrentFrame = startingFrame;
	}
	
	// Update is called once per frame
	virtual public void Update ()
	{
		// Time only accumulates on updates that don't advance. An advance therefore happens on the
		// first update after the 1/30 s interval has been exceeded.
		float timeBeforeNextFrame = (1f / framesPerSecond);
		if(isAnimating)
		{
			if(timeSincePreviousFrame > timeBeforeNextFrame)
			{
				Vector2 tempOffset;
				int x = (currentFrame + 1 ) % framesPerRow;
				// Reaching the end index wraps back to startingFrame, which keeps the loop inside
				// the range.
				if(currentFrame + 1 == numberOfFrames)
				{
					currentFrame = startingFrame;
				}
				
				// The row only changes when the column wraps to 0, so y is recomputed only then
				// and otherwise kept from the material.
				if(x == 0)
				{
					tempOffset.x = 0;
					startingYCoordinate = -frameHeight * Mathf.FloorToInt(((currentFrame + 1) % numberOfFrames) / framesPerRow);			
					tempOffset.y = (startingYCoordinate)/(float)animationMaterial.mainTexture.height;
					animationMaterial.mainTextureOffset = tempOffset;
				}
				else
				{
					tempOffset.y = animationMaterial.mainTextureOffset.y;
				}
				if(isAnimating)
				{
					tempOffset.x = x * animationMaterial.mainTextureScale.x;
					animationMaterial.mainTextureOffset = tempOffset;
				}
				currentFrame += 1;
				timeSincePreviousFrame = 0;
			}
			else
			{
				timeSincePreviousFrame += Time.deltaTime;
			}
			
			// Non-looping playback halts on the range's last index. Coroutines that wait on
			// isAnimating rely on this.
			if(currentFrame == (numberOfFrames - 1) && !looping)
			{
				isAnimating = false;
			}
		}
	}
}
