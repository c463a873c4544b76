using UnityEngine;

/// <summary>
/// Averages instantaneous fps over updateInterval seconds; at 0.5 s with 30 frames at 60 fps, fps
/// becomes 60.
/// </summary>
public class HUDFPS : MonoBehaviour {

    public float updateInterval = 0.5F;

    public float fps;
    private float accum; // FPS accumulated over the interval
    private int frames; // Frames drawn over the interval
    private float timeleft; // Left time for current interval

    // Use this for initialization
    void Start () {
        timeleft = updateInterval;
    }
	
	// Update is called once per frame
	void Update () {
        timeleft -= Time.deltaTime;
        // Multiplying by timeScale keeps the real rate while the game is slowed; a frame in which no
        // time passes counts as 0.
        accum += Time.deltaTime > 0 ? Time.timeScale / Time.deltaTime : 0;
        ++frames;

        // Interval ended - update fps and start new interval
        if (timeleft <= 0.0)
        {
            fps = accum / frames;
            timeleft = updateInterval;
            accum = 0.0F;
            frames = 0;
        }
    }
}
