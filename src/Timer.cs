using UnityEngine;

/// This class is used to measure how much time has elapsed since
/// the instance of this class called the class's start() method.
public class Timer
{
    /// <summary>
    /// Time.time when the current running segment began, or 0 while paused or stopped.
    /// </summary>
    private float timeSnapshot;
    /// <summary>
    /// Seconds accumulated over earlier segments; only stop() clears it. E.g. run 2s, pause, run 3s
    /// gives 5.
    /// </summary>
    private float timeBuffer;

    /// constructor
    public Timer()
    {

    }

    /// Starts the timer, or resumes the timer after calling pause()
    public float start()
    {
        if (!isRunning())
        {
            timeSnapshot = Time.time;
        }

        return elapsedTime;
    }

    /// Starts the timer, or resumes the timer after calling pause()
    /// only when activate is true
    public float start(bool activate)
    {
        if (activate && !isRunning())
        {
            timeSnapshot = Time.time;
        }

        return elapsedTime;
    }

    /// Pauses the timer
    public float pause()
    {
        // Folds the running segment into the buffer before clearing the snapshot; pausing twice
        // adds nothing the second time.
        timeBuffer += isRunning() ? Time.time - timeSnapshot : 0;
        timeSnapshot = 0;

        return elapsedTime;
    }

    /// Pauses the timer when activate is true
    public float pause(bool activate)
    {
        if (activate)
        {
            timeBuffer += isRunning() ? Time.time - timeSnapshot : 0;
            timeSnapshot = 0;
        }

        return elapsedTime;
    }

    /// Stops the timer, next time the timer is started it will reset
    public float stop()
    {
        timeBuffer = 0;
        timeSnapshot = 0;

        return elapsedTime;
    }

    /// Stops the timer, when activate is true.
    /// Next time the timer is started it will reset.
    public float stop(bool activate)
    {
        if (activate)
        {
            timeBuffer = 0;
            timeSnapshot = 0;
        }

        return elapsedTime;
    }

    /// Stops and then starts the timer
    public float restart()
    {
        stop();
        start();

        return elapsedTime;
    }

    /// Stops and then starts the timer when activate is true
    public float restart(bool activate)
    {
        if (activate)
        {
            stop();
            start();
        }

        return elapsedTime;
    }

    /// returns true if the timer was started by calling start()
    public bool isRunning()
    {
        // A snapshot of zero doubles as the "not running" marker, so a timer started when
        // Time.time is exactly 0 reads as stopped until its next start.
        return timeSnapshot != 0;
    }

    ///Returns the amount of time that has passed since the timer was started
    public float elapsedTime { get { return timeBuffer + (isRunning() ? Time.time - timeSnapshot : 0); } }

    // starts and restarts when true, never return true in update
    public bool loop(float time)
    {
        // begin time if not already started
        if (!isRunning())
        {
            start();
        }

        // loop time when timer reaches time given
        if (elapsedTime >= time)
        {
            // The overshoot past time is discarded, so a 1s loop checked at 1.02s starts the next
            // period from zero.
            restart();

            // return true since loop passed
            return true;
        }
        else
        {
            // return false since not ready to loop
            return false;
        }
    }

    // activates when true, never return true in update
    public bool once(float time)
    {
        // start timer if never started
        if (elapsedTime == 0)
        {
            // Checks elapsedTime rather than isRunning so a paused, fired timer is not restarted;
            // only stop() or restart() re-arms it.
            start();
        }

        // stop timer when timer reaches time given
        if (isRunning() && elapsedTime >= time)
        {
            // Pausing keeps elapsedTime above zero, which stops the next call from starting again.
            pause();

            //return true since once passed
            return true;
        }
        else
        {
            return false;
        }
    }

    /// When activate is true and the timer is not running, this starts the cool down timer and returns false.
    /// When the timer has run for at least the time parameter and activate is false, this stops the timer and returns true.
    /// Otherwise this returns true only when no cool down is in progress or it has lasted at least the time parameter.
    public bool cooldown(bool activate, float time)
    {
        // begin cool down timer
        if (activate && !isRunning())
        {
            start();

            //return false since cooling is activated
            return false;
        }

        // stop cool off once they reaches cooling off time
        if (isRunning() && elapsedTime >= time && !activate)
        {
            stop();

            // return true since cool down period is over
            return true;
        }

        // return false while the cool down period is in progress
        return elapsedTime <= 0 || elapsedTime >= time;
    }

    public bool extend(bool activate, float time)
    {

        if (activate)
        {
            // restart timer
            restart();
        }

        // True while activate holds and for up to time seconds after it last was true.
        return activate || isRunning() && elapsedTime < time;
    }
}
