/*
 * Central player component that other scripts reach through GameManager.Player to get the look,
 * motor and camera references. PlayerMotor reads canMove each frame.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour
{
    [SerializeField] private PlayerLook playerLook;
    [SerializeField] private PlayerMotor playerMotor;
    [SerializeField] private PlayerInteractor playerInteractor;
    [SerializeField] private Transform cameraTransform;

    public CapabilityLock MovementLock { get; } = new CapabilityLock();
    public CapabilityLock LookLock { get; } = new CapabilityLock();
    public bool canMove = true;
    public bool canLook = true;
    
    public PlayerLook PlayerLook()
    {
        return playerLook;
    }

    public PlayerMotor PlayerMotor()
    {
        return playerMotor;
    }

    public Transform Camera()
    {
        return cameraTransform;
    }
    
    void Start()
    {
        
    }

    void Update()
    {
    }
}
