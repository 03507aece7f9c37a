/*
 * A serializable countdown that runs as a coroutine on a host MonoBehaviour, lowers timeRemaining
 * by frame time, fires onTimerEnd at zero and restarts when loop is set. Init must supply the host
 * before any start, pause or stop, because every coroutine call goes through parent. Pausing stops
 * the coroutine, and resuming starts a fresh one that continues from the remaining time.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Events;

[Serializable]
public class Timer
{
    [TextArea(3, 10)]
    [SerializeField] private string description = "";

    [Tooltip("Timer duration (sec)")]
    [SerializeField] public float duration = 5.0f;

    [SerializeField] private bool loop = false;

    [SerializeField] private bool startOnSceneLoad = false;

    [Header("Events")]
    [SerializeField] private UnityEvent onTimerStart;
    public UnityEvent OnTimerEnd => onTimerEnd;
    public UnityEvent OnTimerStart => onTimerStart;

    [SerializeField] private UnityEvent onTimerEnd;

    private Coroutine timerCoroutine;
    private bool isPaused = false;
    private bool isRunning = false;

    // Hidden
    [HideInInspector] public float timeRemaining;
    [HideInInspector] public MonoBehaviour parent;

    /// <summary>
    /// This form leaves the events as serialization sets them, and every invoke guards them with a
    /// null check.
    /// </summary>
    public Timer() { }

    public Timer(float duration)
    {
        this.duration = duration;
        onTimerStart = new UnityEvent();
        onTimerEnd = new UnityEvent();
    }

    public Timer(float duration, UnityEvent onTimerStart, UnityEvent onTimerEnd)
    {
        this.duration = duration;
        this.onTimerStart = onTimerStart;
        this.onTimerEnd = onTimerEnd;
    }

    public void Init(MonoBehaviour parent)
    {
        this.parent = parent;
        if (startOnSceneLoad) StartTimer();
    }

    public void StartTimer()
    {
        // Restarting stops the running routine first so two countdowns never run together, and
        // clears a pause so the new countdown runs.
        if (timerCoroutine != null) parent.StopCoroutine(timerCoroutine);
        // With a duration of zero or less, the routine finishes inside StartCoroutine, so
        // onTimerEnd fires before onTimerStart.
        timeRemaining = duration;
        isPaused = false;
        timerCoroutine = parent.StartCoroutine(TimerRoutine());
        onTimerStart?.Invoke();
    }

    public void PauseTimer()
    {
        if (timerCoroutine != null && !isPaused)
        {
            parent.StopCoroutine(timerCoroutine);
            isPaused = true;
        }
    }

    public void ResumeTimer()
    {
        if (isPaused)
        {
            timerCoroutine = parent.StartCoroutine(TimerRoutine());
            isPaused = false;
        }
    }

    /// <summary>
    /// StartTimer repeats these first steps itself, so a reset acts as a full restart and fires
    /// onTimerStart.
    /// </summary>
    public void ResetTimer()
    {
        if (timerCoroutine != null) parent.StopCoroutine(timerCoroutine);
        timeRemaining = duration;
        isPaused = false;
        StartTimer();
    }

    /// <summary>
    /// Stopping leaves timeRemaining where it was and clears the pause, so ResumeTimer does nothing
    /// afterward; only StartTimer or ResetTimer begins again.
    /// </summary>
    public void StopTimer(bool removeListeners = false)
    {
        if (timerCoroutine != null)
        {
            parent.StopCoroutine(timerCoroutine);
            timerCoroutine = null;
        }
        if (removeListeners)
        {
            onTimerStart?.RemoveAllListeners();
            onTimerEnd?.RemoveAllListeners();
        }
        isPaused = false;
    }

    private IEnumerator TimerRoutine()
    {
        while (timeRemaining > 0)
        {
            // The routine waits a frame before the first subtraction, so the countdown ends no
            // earlier than the frame after it starts.
            yield return null;
            if (!isPaused) timeRemaining -= Time.deltaTime;
        }

        timeRemaining = 0;
        onTimerEnd?.Invoke();
        if (loop) StartTimer();
    }
}
