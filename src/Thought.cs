/*
 * One thought slot. It holds data and a priority, reports each set and clear through events, and
 * can clear itself when a fade timer ends.
 */
using System;
using UnityEngine;
using UnityEngine.Serialization;
using Random = UnityEngine.Random;

[Serializable]
public class Thought
{
    public ThoughtData data = ThoughtData.Empty;
    public Timer fadeTimer;
    public int priority;

    public bool IsEmpty => data == null || data.type == THOUGHT_TYPE.none;

    public event Action<Thought> OnThoughtSet;
    public event Action<Thought> OnThoughtCleared;

    public void SetThought(ThoughtData newData, int newpriority, float destroyTimer)
    {
        fadeTimer?.StopTimer();
        priority = newpriority;
        data = newData;
        // A destroyTimer of zero or less keeps the thought until something else clears it.
        if (destroyTimer > 0)
        {
            fadeTimer = new Timer(destroyTimer);
            fadeTimer.OnTimerEnd.AddListener(() =>
            {
                ClearThought();
            });
            fadeTimer.parent = GameManager.Instance.ThoughtManager;
            fadeTimer.StartTimer();
        }
        OnThoughtSet?.Invoke(this);
    }

    public void ClearThought()
    {
        fadeTimer?.StopTimer();
        priority = 0;
        // The data is reset before OnThoughtCleared fires, so handlers see the empty value rather
        // than the old thought.
        data = ThoughtData.Empty;
        fadeTimer = null;
        OnThoughtCleared?.Invoke(this);
    }
}
