/*
 * Shows a frame-rate readout on the Text component of the same object by averaging per-frame rates
 * over each updateInterval seconds, then resetting the running sums.
 */
using UnityEngine;
using UnityEngine.UI;

public class Frames : MonoBehaviour
{
    private Text misFPS;
    private float accum = 0;
　　private float frames = 0;
　　private float timeleft;
　　public float updateInterval = 0.5f;

    void Awake(){
        misFPS = GetComponent<Text>();
    }

    // Use this for initialization
    void Start()
    {
        timeleft = updateInterval;
    }

    // Update is called once per frame
    void Update()
    {
        timeleft -= Time.deltaTime;
            // Each frame adds its instantaneous rate scaled by timeScale; e.g. a 1/60 s frame at
            // scale 1 adds 60.
            accum += Time.timeScale / Time.deltaTime;
            ++frames;

            if (timeleft <= 0.0)
            {
                misFPS.text = ("Fps : " + (accum / frames).ToString("f2"));

                timeleft = updateInterval;
                accum = 0;
                frames = 0;
            }
    }
}
