/*
 * Runs one patient appointment at a time. StartAppointment builds a DialogueRunner on the chosen
 * graph and the patient's health, wires it to thought activation and message forwarding, then
 * starts it. EndAppointment undoes that wiring.
 */
using System;

public class EncounterController
{
    public event Action<DialogueRunner.ActorsMessage> OnActorSpeak;

    
    private Patient currentPatient;
    private DialogueRunner dialogueRunner;
    public void StartAppointment(Patient patient, PatientDefinition patientData, int graphID)
    {
        currentPatient = patient;
        dialogueRunner = new DialogueRunner(patientData.graphs[graphID], patient.health);
        
        GameManager.Instance.ThoughtManager.OnThoughtActivated += dialogueRunner.PlayerAnswered;
        // This copies the handlers OnActorSpeak has at this moment; handlers added afterwards
        // don't hear this runner.
        dialogueRunner.OnMessage += OnActorSpeak;
        dialogueRunner.StartDialogue();
    }
    
    public void EndAppointment()
    {
        if (dialogueRunner == null)
        {
            return;
        }
        GameManager.Instance.ThoughtManager.OnThoughtActivated -= dialogueRunner.PlayerAnswered;
        dialogueRunner.OnMessage -= OnActorSpeak;
    }
}
