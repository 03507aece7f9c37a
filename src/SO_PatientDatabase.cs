/*
 * Asset that maps each patient ID to its PatientDefinition; Get looks the ID up directly.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "SO_PatientDatabase", menuName = "Scriptable Objects/SO_PatientDatabase")]
public class SO_PatientDatabase : ScriptableObject
{
    [SerializeField] PatientID_Definition_Dictionary<PATIENT_ID, PatientDefinition> data;

    public PatientDefinition Get(PATIENT_ID id)
    {
        return data[id];
    }
}
