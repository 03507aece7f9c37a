/*
 * Holds serialized references to the player, a look input action, a Cinemachine camera and minimum
 * and maximum pitch values, plus a pitch field.
 */
using Unity.Cinemachine;
using UnityEngine;
using UnityEngine.InputSystem;

public class CameraController : MonoBehaviour
{
    [SerializeField] private PlayerController player;
    [SerializeField] private InputActionReference lookAction;
    [SerializeField] private CinemachineCamera cinemachineCamera;
    [SerializeField] private float minPitch, maxPitch;
    
    private float pitch;

    void Start()
    {
        
    }

    void Update()
    {
    }
}
