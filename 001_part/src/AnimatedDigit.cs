/*
 * Shows one digit from a horizontal strip of sprite frames. After SetDigit, it flips through
 * intermediate frames on a timer and then settles on the requested digit. Init builds one UV
 * offset per frame, WakeUp shows initialDigit, and LateUpdate counts down and calls SetNextFrame.
 */
using UnityEngine;

public class AnimatedDigit : ImageObject
{
	public int FramesCount;
	public bool RandomizeFrameSequence = true;
	public int intermediateFramesThreshold;
	
	public float FramesChangeInterval;
	private Vector2[] FramesUV;
	
	private int curFrame;
	
	private float AnimationTimer;
	public int AnimationCycles;
	private float timestamp;
	
	public int initialDigit;

	private bool showAnimation;
	private  int endFrame;
	private int actualCycle;


	public override void Init_DontCallMeManually()
	{
		base.Init_DontCallMeManually();
		FramesUV = new Vector2[FramesCount];
		
		int left = (int)UvCoordinates.x;
		int bottom = (int)UvCoordinates.y;
		
		for (int i=0;i<FramesCount;i++)
		{
			// Frames sit side by side, each one width apart. With left 0 and width 32, frame 2
			// starts at pixel x 64.
			FramesUV[i] = sprite.manager.PixelCoordToUVCoord(left, bottom);
			left += (int)UvCoordinates.width;			
		}	
	}
	
	public override void WakeUp_DontCallMeManually()
	{
		base.WakeUp_DontCallMeManually();
		timestamp = Time.realtimeSinceStartup;
		
		curFrame = initialDigit;
		
		sprite.lowerLeftUV = FramesUV[curFrame];
		
	}
	
	protected override void LateUpdate()
	{
		if (FramesChangeInterval > 0 && showAnimation)
		{
			// Real time is used, so the timer ignores Time.timeScale. The timestamp is not
			// refreshed while idle, so the first tick after SetDigit counts the idle gap and fires
			// at once.
			AnimationTimer -= Time.realtimeSinceStartup - timestamp;
			timestamp = Time.realtimeSinceStartup;		
			
			
			if (AnimationTimer < 0)
			{
				SetNextFrame();
				AnimationTimer = FramesChangeInterval;
				actualCycle++;
				
				// After AnimationCycles ticks the sprite snaps to endFrame, so the digit passed in
				// must be below FramesCount.
				if (actualCycle >= AnimationCycles)
				{
					showAnimation = false;
					actualCycle = 0;
					curFrame = endFrame;
					sprite.lowerLeftUV = FramesUV[curFrame];
				}
				
				
			}
		}
		
		
		
		
		
		base.LateUpdate();
	}
	
	void SetNextFrame ()
	{
		
		if (curFrame < intermediateFramesThreshold -1)
		{
			curFrame = intermediateFramesThreshold-1;
		}
		
		
		if (RandomizeFrameSequence)
		{
			// The integer Range excludes its maximum. With a threshold of 11 and 15 frames,
			// indices 10 to 14 are picked.
			curFrame = Random.Range(intermediateFramesThreshold-1, FramesCount);
		}
		else
		{
			curFrame ++;
			// The sequence wraps back to the first intermediate frame.
			if (curFrame >= FramesCount)
				curFrame = intermediateFramesThreshold-1;
		}
		
		sprite.lowerLeftUV = FramesUV[curFrame];
		
		
		
	}
	
	
	public void SetDigit(int digit)
	{
		// This only records the target and starts the animation; LateUpdate does the rest.
		endFrame = digit;
		showAnimation = true;
	}
}
