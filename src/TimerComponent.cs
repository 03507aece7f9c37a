/*
 * Hosts a Timer on a GameObject, hands it this component in Awake to run its coroutines, and
 * forwards the start, pause, resume and reset calls.
 */
using UnityEngine;

public class TimerComponent : MonoBehaviour
{
    [SerializeField] private Timer timer;

    private void Awake()
    {
        timer.Init(this);
    }

    public void StartTimer()
    {
        timer.StartTimer();
    }

    public void PauseTimer()
    {
        timer.PauseTimer();
    }

    public void ResumeTimer()
    {
        timer.ResumeTimer();
    }

    public void ResetTimer()
    {
        timer.ResetTimer();
    }
}
