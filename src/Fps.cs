using UnityEngine;

public class Fps : MonoBehaviour {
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
 
	public float updateInterval = 0.5F;
 
	float accum = 0;   // FPS accumulated over the interval
	int frames = 0; // Frames drawn over the interval
	float timeleft; // Left time for current interval
	

	void  Start (){
		// Without a GUIText there is nowhere to show the value, so the component switches itself
		// off.
		if (!GetComponent<GUIText>())
		{
			print ("FramesPerSecond needs a GUIText component!");
			enabled = false;
			return;
		}
 
		timeleft = updateInterval;  
		
	}
 
	void  Update (){
		timeleft -= Time.deltaTime;
		// Adding timeScale/deltaTime each frame and dividing by the frame count averages per-frame
		// rates. An interval that holds 5.5 frames still gives a sensible value.
		accum += Time.timeScale/Time.deltaTime;
		++frames;
 
		// Interval ended - update GUI text and start new interval
		if( timeleft <= 0 )
		{
			// display two fractional digits (f2 format)
			GetComponent<GUIText>().text = "" + (accum/frames).ToString("f2");
			timeleft = updateInterval;
			accum = 0;
			frames = 0;
		}
	}
	
	public virtual void  Main (){}
}
