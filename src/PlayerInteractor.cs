/*
 * Each frame it sphere-casts from the camera along its forward direction. If the hit object has an
 * enabled Interactable, it shows that object's prompt and calls Interact on the frame the Interact
 * action fires.
 */
using UnityEngine;
using UnityEngine.InputSystem;

public class PlayerInteractor : MonoBehaviour
{
    [SerializeField] private PlayerController player;
    [SerializeField] private InputAction interactAction;
    [SerializeField] private Transform cameraTransform;
    [SerializeField] private float distance = 1f;
    [SerializeField] private float radius = 0.3f;
    
    void Start()
    {
        // The serialized action is replaced by the action named Interact from the shared input
        // asset.
        interactAction = GameManager.Instance.InputActions.FindAction("Interact");
    }

    void Update()
    {
        // Clearing the prompt first means it disappears as soon as nothing is hit.
        GameManager.Instance.ShowPromptText("");
        if (!Physics.SphereCast(cameraTransform.position, radius, cameraTransform.forward, out var hit, distance)) return;
        if (hit.transform.TryGetComponent(out Interactable interactable))
        {
            Interaction(interactable);
        }
    }

    private void Interaction(Interactable interactable)
    {
        if (!interactable.isActiveAndEnabled) return;
        GameManager.Instance.ShowPromptText(interactable.GetPromptText());
        if (interactAction.WasPerformedThisFrame())
        {
            interactable.Interact();
        }
    }
}
