/*
 * Fades a full-screen material's alpha over a set duration and deactivates its object when done.
 * FadeOut and FadeIn activate the object and reset the timer, Update steps the alpha each frame,
 * and Start registers the static instance that other scripts call. FadeOut lowers alpha from 1 to
 * 0; FadeIn raises it from 0 to 1.
 */
using UnityEngine;

public class ScreenFade : MonoBehaviour 
{
    public static ScreenFade screenFade;

    public Material mat;

    public float time = 1f;

    
	// Use this for initialization
	void Start () 
    {
        color = mat.GetColor("_Color");

        // Other scripts such as HelpTrigger reach the fader through this field, which is set only
        // once Start has run.
        screenFade = this; 

        if (fadeOutAtStart)
        {
            FadeOut(time);
        }
        
	}

    private float currentTime;
	
    Color color;

    bool fadeIn;
    public bool fadeOutAtStart;

    private bool fadeOver = true;

	// Update is called once per frame
	void Update () 
    {
	    if (!fadeOver)
        {
            currentTime += Time.deltaTime;
            float value;
            // With time 0.5 and 0.25 seconds elapsed, lerp is 0.5 and a fade-out alpha is 0.5;
            // Mathf.Lerp clamps lerp values past 1.
            float lerp = currentTime / time;
            if (fadeIn)
            {
                value = Mathf.Lerp(0, 1f, lerp);
            }
            else
            {
                value = Mathf.Lerp(1f, 0, lerp);
            }
            color = new Color(color.r, color.g, color.b, value);
            mat.SetColor("_Color", color);

            if (lerp >= 1)
            {
                fadeOver = true;
                // The alpha has reached its end value by this frame, because the clamped lerp
                // gives exactly 0 or 1.
                gameObject.SetActive(false);
            }
        }
	}

    public void FadeOut(float time)
    {
        // Activation is needed so Update runs; the object switches itself off again when the fade
        // ends.
        gameObject.SetActive(true);
        
        fadeOver = false;
        fadeIn = false;
        // Overwrites the inspector duration, so the value passed here replaces the one Start used.
        this.time = time;
        currentTime = 0;
    }

    public void FadeIn(float time)
    {
        gameObject.SetActive(true);

        fadeOver = false;
        fadeIn = true;
        this.time = time;
        currentTime = 0;
    }
}
