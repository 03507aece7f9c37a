/*
 * Stores one value per mental stat, indexed by the enum's integer value and clamped to -100..100,
 * and sorts a value into a deviation.
 */
using System;
using UnityEngine;

[Serializable]
public class HealthSystem
{
    [SerializeField] float[] values = new float[4];

    public float this[MENTAL_STAT stat]
    {
        get { return values[(int)stat]; }
        set { values[(int)stat] = Mathf.Clamp( value, -100,100); }
    }

    public void Add(MENTAL_STAT stat, float amount)
    {
        this[stat] += amount;
    }

    public DEVIATION GetDeviation(MENTAL_STAT stat)
    {
        // Both thresholds are exclusive: -30 and 30 count as Medium, and -31 is Low.
        if (values[(int)stat] < -30)
        {
            return DEVIATION.Low;
        }
        if (values[(int)stat] > 30)
        {
            return DEVIATION.High;
        }

        return DEVIATION.Medium;
    }
}
