/*
 * Patient is the live state of a patient; PatientDefinition is its authored setup, holding
 * prefabs, dialogue graphs and ranges for rolling starting health.
 */
using System;
using UnityEngine;
using UnityEngine.AddressableAssets;
using Random = UnityEngine.Random;

[Serializable]
public class Patient
{
    public HealthSystem health;
    public int currentGraphNumber;
}

[Serializable]
public class PatientDefinition
{
    public AssetReferenceGameObject[] Prefabs;
    public DialogueGraph[] graphs;
    [SerializeField] private MENTALSTAT_Vec2_Dictionary initHealth;

    public HealthSystem GetInitHealth()
    {
        HealthSystem health = new HealthSystem();
        foreach (var (stat, vec) in initHealth)
        {
            // Each listed stat gets a random value between x and y, clamped by HealthSystem; stats
            // not listed stay at 0.
            health.Add(stat, Random.Range(vec.x, vec.y));
        }
        return health;
    }
}
