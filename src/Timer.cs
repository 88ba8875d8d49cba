/*
 * Measures time from Time.timeSinceLevelLoad, minus paused stretches, and through Toggle reports
 * once per set interval. StartTimer must run first; while stopped or paused the getters return the
 * last computed value, -1 if none.
 */
using UnityEngine;

public class Timer
{

    private double start = -1;
    private double startTime = -1;
    private double seconds = -1;
    private double start_paused_seconds = -1;
    private double paused_seconds = -1;
    private int toggleCounter;
	
	public bool isStarted = false;
	public bool isPaused = false;
	/// <summary>
	/// delay to toggle
	/// </summary>
	
	
	private float timeDelay;


	public void ResetTimer(){
		isStarted = false;
		start_paused_seconds = 0;
		paused_seconds = 0;
		isPaused = false;
		start = Time.timeSinceLevelLoad;
		startTime =  0;
		toggleCounter = 0;
	}
	
	public void ResetToggleCounter(){
		toggleCounter = 0;
	}
	
	public void Stop(){
		ResetTimer();
		isPaused = false;
		isStarted = false;
	}

    public int GetToggleCount()
    {
        return toggleCounter;
    }

	public void StartTimer(){
		// A running timer is not restarted, so repeated calls keep the original start.
		if (isStarted == true)
			return;
		
		ResetTimer();
		startTime = 0;
		start = Time.timeSinceLevelLoad;
		isStarted = true;
		isPaused = false;
	}
	
	public void pause(){
		start_paused_seconds = Time.timeSinceLevelLoad;	
		isPaused = true; 
	}
	
	public void resume(){	
		isPaused = false; 	
		paused_seconds += (Time.timeSinceLevelLoad - start_paused_seconds);
	}
	
	public void SetTimeDuration(float t){
		timeDelay = t;
	}
	
	public void Increment(float t)
	{		
		// Moving start forward shortens elapsed time; if it passes now, e.g. start 10, now 12,
		// Increment(5), the timer resets and stops.
		start += t;
		if( start > Time.timeSinceLevelLoad)
		   ResetTimer();
	}
	
	public void Decrement(float t)
	{		
		start -= t;
		// Moving start back lengthens elapsed time; below 0 it resets.
		if( start < 0 )
			ResetTimer();
	}

	public int GetElapsedTime(){
		if (isPaused == false && isStarted == true)
		{			
			seconds = Time.timeSinceLevelLoad - start - paused_seconds;
            
			// The cast truncates, so 3.9 s gives 3.
			return (int)seconds;
		}
		return (int)seconds;
	}
	
	public float GetElapsedSeconds(){
		if (isPaused == false && isStarted == true)
		{
			seconds = Time.timeSinceLevelLoad - start - paused_seconds;
			return (float)seconds;
		}
		return (float)seconds;
	}

    public bool Toggle()
    {
        if (isPaused == false && isStarted == true)
        {
            seconds = Time.timeSinceLevelLoad - start - paused_seconds;

            // With delay 2, a true at 2.1 s means the next comes at 4.1 s or later; timeDelay is 0
            // until SetTimeDuration, so every running call returns true.
            if ((seconds - startTime) >= timeDelay)
            {
                startTime = seconds;
                toggleCounter++;
                return true;
            }
            else
            {
                return false;
            }
        }
        return false;
    }
	

}
