using UnityEngine;
using UnityEngine.UI;
 
/// <summary>
/// Shows the average FPS over each updateInterval plus the min-max per-frame FPS as rich text.
/// </summary>
public class DisplayFPS : MonoBehaviour
{
        private Text uiText;
 
    public float updateInterval = 0.5f;
 
    private float accum = 0; // FPS accumulated over the interval
    private int frames = 0; // Frames drawn over the interval
    private float timeleft; // Left time for current interval
    private int max = 0;
    private int min = 2000;


    void  Start()
    {
        uiText = GetComponent<Text>();
 
        if( !uiText )
        {
            Debug.Log("UtilityFramesPerSecond needs a GUIText component!");
            enabled = false;
            return;
        }
 
        timeleft = updateInterval;  
    }
 
    void  Update()
    {
        // A paused frame (time scale 0) takes no time, so there is no rate to measure.
        if (Time.deltaTime <= 0)
        {
            return;
        }
        timeleft -= Time.deltaTime;
        // Sums per-frame rates, so 10 ms and 30 ms frames average (100 + 33.3) / 2 ≈ 66.7, not 50.
        accum += Time.timeScale/Time.deltaTime;
        ++frames;

        // A 16.7 ms frame rounds to 60.
        int fps = Mathf.RoundToInt(1.0f/Time.deltaTime);
        max = Mathf.Max(max, fps);
        min = Mathf.Min(min, fps);
 
        // Interval ended - update GUI text and start new interval
        if( timeleft <= 0.0 )
        {
            float fpsr = accum/frames;
            uiText.text = string.Format("{0:F0} FPS <size=20>[{1} - {2}]</size>", fpsr, min, max );
            timeleft = updateInterval;
            accum = 0;
            frames = 0;
            max = 0;
            // Sentinels that let the next interval's first frame set both min and max.
            min = 2000;
        }
    }
}
