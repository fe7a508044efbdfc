/*
 * Measures game time from Time.time, minus the time spent paused. StartTimer must be called first,
 * then UpdateTimer each frame to refresh the cached elapsed value that both getters read. Pause
 * and Unpause add up paused spans and ignore repeated calls.
 */
using UnityEngine;

public class GameTimer
{
    float startTime;
    float elapsedTime;
    float pauseStartTime;
    float pauseTotalTime;
    bool isPaused;

    int minutes;
    int seconds;
    int fraction;

    public GameTimer()
    {
        // -1 indicates timer hasn't started
        startTime = -1;
        pauseStartTime = 0.0f;
        pauseTotalTime = 0.0f;
        isPaused = false;
    }

    public void StartTimer()
    {
        startTime = Time.time;
        pauseStartTime = 0.0f;
        pauseTotalTime = 0.0f;
        isPaused = false;
    }

    public void Pause()
    {
        if (!isPaused)
        {
            isPaused = true;
            pauseStartTime = Time.time;
        }
    }

    public void Unpause()
    {
        if (isPaused)
        {
            isPaused = false;
            pauseTotalTime += Time.time - pauseStartTime;
        }
    }

    public void UpdateTimer()
    {
        // Before StartTimer (startTime -1), or while paused, the stored value is kept, so the
        // reading freezes.
        if (startTime != -1 && !isPaused)
        {
            elapsedTime = Time.time - startTime - pauseTotalTime;
        }
    }

    public string GetElapsedTimeAsString(string format = "{0:00}:{1:00}:{2:000}")
    {
        // Example: 125.4567 s gives minutes 2, seconds 5 and fraction 456, formatted as 02:05:456.
        minutes = (int)elapsedTime / 60;
        seconds = (int)elapsedTime % 60;
        fraction = (int)(elapsedTime * 1000) % 1000;

        return string.Format(format, minutes, seconds, fraction);
    }

    public float GetElapsedTime()
    {
        return elapsedTime;
    }
}
