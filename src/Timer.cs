/*
 * Countdown component on its own GameObject, created by InstantiateTimer. Once TimerRunning is
 * set, Update lowers tempTime each frame and, while TimerTicking is set, raises a TICK event every
 * tick seconds. At zero it stops, resets and raises ENDED. Event values are tempTime / time, which
 * is the fraction of time still left, not the time elapsed.
 */
using UnityEngine;
using System;

public class Timer : MonoBehaviour
{
	private float time;
	private float remainingTime;
	private float tempTime;

	private float tick;
	private float tempTick;

	private bool isRunning;
	private bool isTicking;

	public event EventHandler<TimerEventArgs> TimerEvent;

	public class TimerEventArgs : EventArgs
	{
		public TimerEventType eventType;
		public float totalTimeElapsed;

		public TimerEventArgs (TimerEventType eventType, float totalTimeElapsed)
		{
			this.eventType = eventType;
			this.totalTimeElapsed = totalTimeElapsed;
		}
	}

	public void FireEmergencyEvent ()
	{
		isRunning = false;
		this.tempTime = this.time;
		if (TimerEvent != null) {
			TimerEvent (this, new TimerEventArgs (TimerEventType.ENDED, this.tempTime / this.time));
		}
	}

	public bool TimerRunning {
		get {
			return this.isRunning;
		}

		set {
			isRunning = value;
		}
	}

	public float RemainingTime {
		get {
			return this.remainingTime;
		}

		set {
			this.remainingTime = value;
		}
	}

	public bool TimerTicking {
		get {
			return this.isTicking;
		}

		set {
			isTicking = value;
		}
	}

	public static Timer InstantiateTimer (float time, float tick)
	{
		GameObject g = new GameObject ();
		g.name = "Timer";
		Timer timer = g.AddComponent<Timer> ();
		timer.time = time;
		timer.tempTime = time;
		timer.tick = tick;
		timer.tempTick = tick;

		return timer;
	}

	void Start ()
	{
	}

	/// <summary>
	/// A positive remainingTime is used once as the length of the next run and then cleared;
	/// otherwise the full time is restored.
	/// </summary>
	public void Reset ()
	{
		if (this.remainingTime > 0) {
			this.tempTime = this.remainingTime;
			this.remainingTime = 0;
		} else {
			this.tempTime = this.time;
		}
		this.tempTick = this.tick;
	}

	public void SetTimer (float time, float tick, bool isTimeRemaining = false)
	{
		// When isTimeRemaining is true, nothing changes.
		if (!isTimeRemaining) {
			this.time = time;
			this.tempTime = time;
			this.tick = tick;
			this.tempTick = tick;
		}
	}

	public void SetTimerName (string name)
	{
		this.gameObject.name = name;
	}

	// Update is called once per frame
	void Update ()
	{
		if (this.isRunning) {
			if (this.tempTime > 0) {		
				this.tempTime -= Time.deltaTime;
				// On the frame where tempTick is at or below zero, it is refilled instead of
				// lowered. With time 10 and tick 1, the first TICK comes about one second in and
				// carries roughly 0.9.
				if (this.tempTick > 0) {
					this.tempTick -= Time.deltaTime;
				} else {
					this.tempTick = this.tick;				
					if (this.TimerEvent != null && this.isTicking) {
						TimerEvent (this, new TimerEventArgs (TimerEventType.TICK, this.tempTime / this.time));
					}
				}
			
			} else {
				this.isRunning = false;
				// tempTime is reset before the event fires, so ENDED always reports 1.
				this.tempTime = this.time;
				if (this.TimerEvent != null) {
					TimerEvent (this, new TimerEventArgs (TimerEventType.ENDED, this.tempTime / this.time));
				}
			}
		
		}
	}
}
