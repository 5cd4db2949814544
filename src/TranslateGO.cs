/*
 * Moves this object's transform toward a target point each frame, in world or local space, then
 * snaps it onto the target and calls a callback. Translate records the start position, clears the
 * previous run, stores the motion settings and raises the translate flag. Update then advances by
 * the chosen MOTION mode until the remaining distance is within offset. Reset puts the transform
 * back at the recorded start position.
 */
using System;
using UnityEngine;

public class TranslateGO : MonoBehaviour
{

    Vector3 target;

    bool translate;

    Action<object> callback;

    float speed;

    bool valuesSet;

    float offset;

    object callBackData;

    Vector3 resetPosition;

    public AnimationCurve speedCurve;

    [SerializeField]
    public MOTION motion;

    bool isLocal;

    Vector3 change;

    float deltaTime;

    public void Translate(Vector3 target, float speed, float offset, Action<object> callback, 
                                                                            object callBackData, bool isLocal = false)
    {
        this.isLocal = isLocal;
        

        if (isLocal)
        {
            resetPosition = transform.localPosition;
		}
        else
        {
            resetPosition = transform.position;
        }
        // resetPosition was just set to the current position, so this call does not move the
        // object. It clears the previous run's flag, callback and elapsed time so the curve mode
        // samples from zero.
        Reset();
        this.target = target;
        this.callBackData = callBackData;
        this.speed = speed;
        this.offset = offset;
        this.callback = callback;
        this.translate = true;

        // change is the whole start-to-target displacement, which the curve mode scales. Example:
        // from (0,0,0) to (4,0,0), a curve value of 0.5 places the object at (2,0,0).
        if (isLocal)
        {
            change = target - transform.localPosition;
        }
        else
        {
            change = target - transform.position;
        }
            
    }

    /// <summary>
    /// Uses isLocal from the last Translate call; before any call, resetPosition is Vector3.zero,
    /// so the object moves to the world origin.
    /// </summary>
    public void Reset()
    {
        target = resetPosition;
        speed = 0;
        offset = 0;
        callback = null;
        translate = false;
        deltaTime = 0;
        if (isLocal)
        {
            transform.localPosition = resetPosition;
        }
        else
        {
            transform.position = resetPosition;
        }
    }

    void Update()
    {
        if (translate)
        {
            float dist = 0;
            if (isLocal)
            {
                dist = (target - transform.localPosition).magnitude;
            }
            else
            {
                dist = (target - transform.position).magnitude;
            }

            // offset is the arrival tolerance. Once the distance is at or below it, the else
            // branch ends the run.
            if (dist > offset)
            {
                switch (motion)
                {
                    case MOTION.CURVE:

                        // The curve is sampled at speed times elapsed seconds. With speed 2, after
                        // 0.25 s it reads the curve at 0.5.
                        deltaTime += Time.deltaTime;

                        if (!isLocal)
                        {
                            transform.position = resetPosition + change * speedCurve.Evaluate(speed * deltaTime);
                        }
                        else
                        {
                            transform.localPosition = resetPosition + change * speedCurve.Evaluate(speed * deltaTime);
                        }

                        break;
                    // Each frame covers the fraction speed times frame time of the remaining gap,
                    // so steps shrink near the target. MOVETOWARDS instead moves at most speed
                    // units per second.
                    case MOTION.LERP:
                        if (!isLocal)
                        {
                            transform.position = Vector3.Lerp(transform.position, target, speed * Time.deltaTime);
                        }
                        else
                        {
                            transform.localPosition = Vector3.Lerp(transform.localPosition, target, speed * Time.deltaTime);
                        }
                        break;

                    case MOTION.MOVETOWARDS:
                        if (!isLocal)
                        {
                            transform.position = Vector3.MoveTowards(transform.position, target, speed * Time.deltaTime);
                        }
                        else
                        {
                            transform.localPosition = Vector3.MoveTowards(transform.localPosition, target, speed * Time.deltaTime);
                        }
                        break;
                }

            }
            else
            {
                // The flag is cleared before the callback runs, so a callback that calls Translate
                // again starts a new run that stays active.
                translate = false;
                if (isLocal)
                {
                    transform.localPosition = target;
                }
                else
                {
                    transform.position = target;
                }

                if (callback != null)
                {
                    callback(callBackData);
                }
            }
        }
    }

}
