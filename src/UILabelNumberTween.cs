using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Counts a Text label's number toward a target, one step per frame.
/// </summary>
public class UILabelNumberTween : MonoBehaviour
{

    Text uiLabel;

    bool tween;

    decimal start;

    decimal end;

    float deltaStep;

	void Start ()
    {
        this.uiLabel = this.GetComponent<Text>();
	}

    public void StartTweening(decimal target, long steps)
    {
        if (this.uiLabel == null)
        {
            // Covers a call made before Start() has run.
            this.uiLabel = this.GetComponent<Text>();
        }

        // Calls made while a count is running are ignored.
        if (!tween)
        {
            tween = true;

            if (!decimal.TryParse(uiLabel.text, out this.start))
            {
                this.start = 0;
            }
            this.end = target;

            // For example, 0 to 1000 in 60 steps gives 16.67, which is cut to 16. It therefore
            // takes 63 frames rather than 60.
            deltaStep = (float)(target - this.start) / steps;

            //Make sure the delta is not skipping the tween due to the value being too small
            if (deltaStep > 0)
            {
                if (deltaStep < 1)
                {
                    deltaStep = 1;
                }
            }
            else if (deltaStep < 0)
            {
                if (deltaStep > -1)
                {
                    deltaStep = -1;
                }
            }

            //Convert to int because we don't want a value like 12.547999999999999
            //We want just 12 even though our value could have floating point.
            //This is because we are adding values per frame rather than per tick.
            deltaStep = (int)deltaStep;

            //The values are close and the opperation might have truncated the value.
            if (deltaStep == 0)
            {
                tween = false;
            }
        }
    }

	void Update ()
    {
        if (tween)
        {
            this.start += (long)deltaStep;
            if (deltaStep > 0)
            {
                // An overshoot on the last step is clamped to the exact target.
                if (start >= end)
                {
                    this.start = this.end;
                    tween = false;
                }
            }
            else if (deltaStep < 0)
            {
                if (start <= end)
                {
                    this.start = this.end;
                    Debug.Log("else if= " + start);
                    tween = false;
                }
            }
            uiLabel.text = this.start.ToString();
        }
	}

    public bool Tween
    {
        get { return this.tween; }
        // Setting false stops the count and leaves the label at its intermediate value.
        set { this.tween = value; }
    }
}
