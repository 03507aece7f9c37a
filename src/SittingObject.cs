/*
 * A seat the player can use. Sit mounts the player at releaseSpot, switches to this seat's camera
 * and disables the seat's Interactable until the player stands up.
 */
using System;
using Unity.Cinemachine;
using UnityEngine;

public class SittingObject : MonoBehaviour
{
    PlayerController playerController;
    [SerializeField] private Transform releaseSpot;
    [SerializeField] private CinemachineCamera sitCamera;
    [SerializeField] private Interactable interaction;
    [SerializeField] private bool unlockCursor;
    
    public void Sit()
    {
        if (playerController == null)
        {
            playerController = GameManager.Instance.Player;
        }
        playerController.PlayerMotor().MountTo(releaseSpot.position, releaseSpot.rotation);
        playerController.PlayerLook().SwitchCamera(sitCamera);
        interaction.enabled = false;

        // The delegate is declared before it is assigned so the lambda can unsubscribe itself
        // after one stand-up.
        Action standUp = null;
        standUp = () =>
        {
            interaction.enabled = true;
            playerController.PlayerMotor().playerUnfixed -= standUp;
        };
        playerController.PlayerMotor().playerUnfixed += standUp;

        // If the cursor is unlocked here, standing up locks it again through ResetCamera.
        if (unlockCursor)
        {
            GameManager.Instance.SetCursorLock(false);
        }
    }
}
