/*
 * Shows a frame rate averaged over each updateInterval in this object's GUIText, and disables
 * itself at start when no GUIText is attached.
 */
using UnityEngine;
[System.Serializable]
public class FPSScript : MonoBehaviour 
{
	public float updateInterval;
	private float accum;
	private int frames;
	private float timeleft;
	public FPSScript ()
	{
		updateInterval = 0.5f;
	}

	public virtual void Start () 
	{
		if (!(GetComponent<GUIText>()) ) {
			print("FramesPerSecond needs a GUIText component!");
			enabled = false;
		}
		else
		timeleft = updateInterval;
	}

	public virtual void Update () 
	{
		timeleft -= Time.deltaTime;
		// Three frames of 0.02 s at time scale 1 add 150 in total, so accum/frames gives an
		// average of 50.
		accum += Time.timeScale / Time.deltaTime;
		frames++;
		if (timeleft > 0) return;
		GetComponent<GUIText>().text = (accum/frames).ToString("f2");
		timeleft = updateInterval;
		accum = 0;
		frames = 0;
	}
}
