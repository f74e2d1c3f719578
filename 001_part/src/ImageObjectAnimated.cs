/*
 * Animates an ImageObject by swapping the sprite's lower-left UV between FramesCount frames laid
 * side by side in the atlas. Frame UVs are computed once, after the base sprite exists. Waking
 * resets the timing and shows DefaultFrame. LateUpdate changes frame every FramesChangeInterval
 * seconds of real time, randomly or in order, before the base class repositions the sprite.
 */
using UnityEngine;

public sealed class ImageObjectAnimated : ImageObject
{
    public int FramesCount = 0;
    public float FramesChangeInterval = 0;
    public int DefaultFrame = 0;

    public bool RandomizeFrameSequence = true;

    Vector2[] FramesUV;
    int curFrame = 0;
    float AnimationTimer;
    float timestamp;

    public override void Init_DontCallMeManually()
    {
        base.Init_DontCallMeManually();

        // Frames start at UvCoordinates and step right by its width: x 0, width 32 and 4 frames
        // give pixel x 0, 32, 64 and 96 on the same row.
        FramesUV = new Vector2[FramesCount];
        int u = (int)UvCoordinates.x;
        int v = (int)UvCoordinates.y;
        for (int i=0; i<FramesCount; ++i)
        {
            FramesUV[i] = sprite.manager.PixelCoordToUVCoord(u, v);
            u += (int)UvCoordinates.width;
        }
    }

    public override void WakeUp_DontCallMeManually()
    {
        base.WakeUp_DontCallMeManually();
        timestamp = Time.realtimeSinceStartup;
        SetFrame(DefaultFrame);
    }

    protected override void LateUpdate()
    {
        if (FramesChangeInterval > 0)
        {
            // Real time since startup is used, so the animation keeps its pace regardless of
            // Time.timeScale. The timer starts at zero, so the first frame change comes on the
            // first LateUpdate with elapsed time.
            AnimationTimer -= Time.realtimeSinceStartup - timestamp;
            timestamp = Time.realtimeSinceStartup;
            if (AnimationTimer < 0)
            {
                SetNextFrame();
                AnimationTimer = FramesChangeInterval;
            }
        }
        base.LateUpdate();
    }

    void SetNextFrame()
    {
        if (RandomizeFrameSequence)
        {
            // Random.Range with int arguments excludes the upper bound, so any index from 0 to
            // FramesCount-1 can come up, including the current one.
            curFrame = Random.Range(0, FramesCount);
        }
        else
        {
            ++curFrame;
            if (curFrame >= FramesCount) curFrame = 0;
        }
        if (sprite != null && FramesUV != null)
        {
            sprite.lowerLeftUV = FramesUV[curFrame];
        }
    }

    public void SetFrame(int frame)
    {
        // Out-of-range frames are ignored (for example 4 when FramesCount is 4), and the animation
        // timer is not reset.
        if (frame < 0 || frame >= FramesCount) return;
        curFrame = frame;
        sprite.lowerLeftUV = FramesUV[curFrame];
    }
}
