/*
 * Chooses which Cinemachine camera the player looks through. Switching disables the old camera's
 * input axis controller, raises the new camera's priority and enables its controller, so only the
 * active camera takes look input. ResetCamera returns to the start camera and locks the cursor,
 * and can first zero that camera's pan and tilt.
 */
using Unity.Cinemachine;
using UnityEngine;
using UnityEngine.InputSystem;

public class PlayerLook : MonoBehaviour
{
    [SerializeField] private PlayerController player;
    [SerializeField] private CinemachineCamera startCinemachineCamera;
    CinemachineCamera cinemachineCamera;
    

    void Start()
    {
        ResetCamera();
    }

    public void SwitchCamera(CinemachineCamera newCamera)
    {
        // On the first switch there is no previous camera to disable.
        if (cinemachineCamera != null)
        {
            if (cinemachineCamera.TryGetComponent(out CinemachineInputAxisController oldController))
            {
                oldController.enabled = false;
            }
        }

        cinemachineCamera = newCamera;
        cinemachineCamera.Prioritize();
        if (cinemachineCamera.TryGetComponent(out CinemachineInputAxisController controller))
        {
            controller.enabled = true;
        }
    }

    public void ResetCamera(bool recenter = false)
    {
        if (recenter)
        {
            // Recentering changes only the start camera's pan-tilt values, before that camera
            // becomes active.
            if (startCinemachineCamera.TryGetComponent(out CinemachinePanTilt pt))
            {
                pt.PanAxis.Value = 0f;
                pt.TiltAxis.Value = 0f;
            }
        }
        SwitchCamera(startCinemachineCamera);
        GameManager.Instance.SetCursorLock(true);
    }
}
