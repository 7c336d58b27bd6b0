using UnityEngine;

public class HUDFPS : MonoBehaviour
{
	// Attach this to a GUIText to make a frames/second indicator.
	//
	// It calculates frames/second over each updateInterval,
	// so the display does not keep changing wildly.
	//
	// It is also fairly accurate at very low FPS counts (<10).
	// We do this not by simply counting frames per interval, but
	// by accumulating FPS for each frame. This way we end up with
	// correct overall FPS even if the interval renders something like
	// 5.5 frames.

	public float updateInterval = 0.5f;
	
	private float accum = 0; // FPS accumulated over the interval
	private int frames = 0; // Frames drawn over the interval
	private float timeleft; // Left time for current interval

	/// <summary>
	/// Without a GUIText the component disables itself, so Update never runs against a null
	/// guiText.
	/// </summary>
	void Start()
	{
		if( !guiText )
		{
			Debug.Log("UtilityFramesPerSecond needs a GUIText component!");
			enabled = false;
			return;
		}
		timeleft = updateInterval;  
	}

	void Update()
	{
		timeleft -= Time.deltaTime;
		// Scaled by timeScale, as deltaTime is; a paused frame has no delta and counts as 0.
		accum += Time.deltaTime > 0 ? Time.timeScale/Time.deltaTime : 0;
		++frames;
		
		// Interval ended - update GUI text and start new interval
		if( timeleft <= 0.0 )
		{
			// display two fractional digits (f2 format)
			float fps = accum/frames;
			string format = System.String.Format("{0:F2} fps",fps);
			guiText.text = format;
			
			if (fps < 10)
				guiText.material.color = Color.red;
			else 
			if (fps < 30) 
				guiText.material.color = Color.yellow;
			else
				guiText.material.color = Color.white;
			// Leftover negative time is dropped, so each interval is at least updateInterval long.
			timeleft = updateInterval;
			accum = 0.0f;
			frames = 0;
		}
	}
}
