/*
 * Exposes an inspector-wired UnityEvent that Interact fires, plus a prompt string for a caller to
 * show.
 */
using UnityEngine;
using UnityEngine.Events;

public class Interactable : MonoBehaviour
{
    [SerializeField] private UnityEvent OnInteracted;
    [SerializeField] private string promptText = "взаимодействовать";

    public void Interact()
    {
        OnInteracted.Invoke();
    }

    public string GetPromptText()
    {
        return promptText;
    }
}
