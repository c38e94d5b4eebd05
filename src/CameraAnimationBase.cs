/*
 * Base for timed camera animations. It keeps the duration, a start offset and fade settings, and
 * tracks whether the animation is playing or has ended. Play records Time.time and looks up the
 * MainCamera-tagged camera. Percent turns elapsed time into 0..1 and ends playback once that
 * passes 1. Subclasses draw their editor preview through DrawGizmo, which runs when the object is
 * selected.
 */
using UnityEngine;
using System.Security.Cryptography;
using System.Xml.Serialization;

public abstract class CameraAnimationBase : MonoBehaviour
{
	public float duration;
    public float startTime;
    protected float playTime;
    protected bool isPlaying;
    protected bool isEnded;
    public CameraAnimationType TYPE = CameraAnimationType.CAT_BASE;
    protected Camera mainCamera;
    public float currEditTime;

    public Color clrStart = Color.black;
    public Color clrEnd = Color.black;
    public bool bIsStartFade;
    public bool bIsEndFade;
    protected Texture2D stColor;
    protected Texture2D etColor;

    public CameraAnimationBase()
    {
        duration = 1f;
        startTime = 0f;
        playTime = 0f;
        isPlaying = false;
    }
    /// <summary>
    /// With a null source, the copy constructor falls back to the same defaults as the
    /// parameterless one.
    /// </summary>
    public CameraAnimationBase(CameraAnimationBase ca)
    {
        if (ca != null)
        {
    		duration = ca.duration;
            startTime = ca.startTime;
    		playTime = 0f;
    		isPlaying = false;
        }
        else
        {
            duration = 1f;
            startTime = 0f;
            playTime = 0f;
            isPlaying = false;
        }
    }
    void Start()
    {
        GameObject mainCameraObj = GameObject.FindWithTag("MainCamera");
        if (mainCameraObj)
        {
            mainCamera = mainCameraObj.GetComponent<Camera>();
        }
    }
    public virtual void Play()
    {
        isPlaying = true;
        playTime = Time.time;
        // The camera is looked up again on each Play, so a camera replaced since Start is picked
        // up.
        GameObject mainCameraObj = GameObject.FindWithTag("MainCamera");
        if (mainCameraObj)
        {
            mainCamera = mainCameraObj.GetComponent<Camera>();
        }
    }

    public virtual void Stop()
    {
        isPlaying = false;
        isEnded = true;
    }

    public bool IsDone
    {
        get
        {
            // IsDone is also true before Play has ever been called.
            return !isPlaying;
        }
    }

    public float Percent
    {
        get
        {
            // With duration 2 and 1 second since Play, percent is 0.5. startTime is not part of
            // this value.
            float percent = (float)((Time.time - playTime) / duration);
            if (percent < 0)
                percent = 0;
            // Reading Percent has a side effect: past the end it clears isPlaying and sets
            // isEnded.
            if (percent > 1.0f)
            {
                isPlaying = false;
                isEnded = true;
                percent = 1.0f;
            }
            return percent;
        }
    }

    void OnDrawGizmosSelected()
    {
        DrawGizmo();
    }

    public abstract void DrawGizmo();
}
