/*
 * Drives the appointment schedule. On Start it rolls fresh health for every patient, then opens
 * the appointment scheduled for the current day and slot through one reused EncounterController.
 */
using UnityEngine;

public class EncountersManager : MonoBehaviour
{
    [SerializeField] private Number_PatientIDlist_Dictionary AppointmentsSchedule;
    [SerializeField] private SO_PatientDatabase patientDatabase;
    public PatientID_Patient_Dictionary<PATIENT_ID, Patient> patients;
    
    private EncounterController currentEncounter = new EncounterController();
    private int dayNumber;
    private int appointmentNumber;

    public EncounterController GetCurrentEncounter()
    {
        return currentEncounter;
    }
    
    
    private void Start()
    {
        SetInitPatientHealth();
        StartNextEncounter();
    }

    void StartNextEncounter()
    {
        var id = AppointmentsSchedule[dayNumber][appointmentNumber];
        var pat = patients[id];
        
        // The previous runner is detached first; on the first call there is none, so
        // EndAppointment returns at once.
        currentEncounter.EndAppointment();
        currentEncounter.StartAppointment(pat, patientDatabase.Get(id), pat.currentGraphNumber);
    }

    void SetInitPatientHealth()
    {
        foreach (var (id, patient) in patients)
        {
            patient.health = patientDatabase.Get(id).GetInitHealth();
        }
    }
}
