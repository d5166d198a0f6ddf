/*
 * Shows the frame rate in a Text field. Each frame writes the latest frame time into a 30-slot
 * ring buffer. About every 0.15 seconds, the buffer's mean frame time is turned into frames per
 * second, coloured green at 60 or more, red below 30 and yellow in between.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class FpsMeter : MonoBehaviour {

    private const int max = 30;
    private const float refreshFrequency = 0.15f;

    private List<float> list = new List<float>();
    private int current;

    private string toShow;
    private Color color;

    [SerializeField]
    private Text text;

    private float refreshTime = refreshFrequency;
    
    // Use this for initialization
    void Start () {
        // All 30 slots are filled before Update runs, since SampleNewValue writes by index and Avg
        // divides by max.
        for (var i = 0; i < max; ++i)
        {
            list.Add(Time.deltaTime);
        }
    }
    private float Avg()
    {
        float current = 0;

        for (var i = 0; i < list.Count; ++i)
        {
            current += list[i];
        }
        
        // For example, 30 samples of 0.02 s sum to 0.6, which gives a mean of 0.02 and 50 fps,
        // shown yellow.
        return current / max;
    }
	
	// Update is called once per frame
	void Update () {
        SampleNewValue();
        CacheFpsString();
        text.text = toShow;
        text.color = color;
    }
    void SampleNewValue()
    {
        // The index wraps from 29 to 0, so the oldest sample is overwritten.
        current += 1;
        if (current >= max)
        {
            current = 0;
        }
        list[current] = Time.deltaTime;
    }
    void CacheFpsString()
    {
        if (refreshTime > refreshFrequency)
        {
            refreshTime = 0;
            var avg = 1.0f / Avg();

            toShow = avg.ToString();
            color = avg >= 60 ? Color.green : (avg < 30 ? Color.red : Color.yellow);
        }
        // Counts up after the check, so a refresh happens on the first frame after the total
        // passes 0.15 seconds.
        refreshTime += Time.deltaTime;
    }
}
