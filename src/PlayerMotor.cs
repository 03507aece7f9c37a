/*
 * Moves the player through a CharacterController from the Move action, or holds the player at a
 * mount point. MountTo tweens the player to that point over half a second. After the tween, the
 * player is pinned there each frame until Jump is pressed, which releases the player, recenters
 * the look camera and raises playerUnfixed. While the position tween is alive, neither free
 * movement nor pinning runs.
 */
using System;
using PrimeTween;
using Unity.Cinemachine;
using UnityEngine;
using UnityEngine.InputSystem;

public class PlayerMotor : MonoBehaviour
{
    [SerializeField] private PlayerController player;
    [SerializeField] private InputAction moveAction;
    [SerializeField] private InputAction unfixAction;
    [SerializeField] private CharacterController characterController;
    [SerializeField] private float moveSpeed;
    
    private Vector3? attachmentPoint;
    private Tween tweenMovement;

    public event Action playerUnfixed;
    
    void Start()
    {
        moveAction = GameManager.Instance.InputActions.FindAction("Move");
        unfixAction = GameManager.Instance.InputActions.FindAction("Jump");
    }

    void Update()
    {
        Movement();
        MountUpdate();
    }

    void Movement()
    {
        if (!player.canMove || attachmentPoint != null || tweenMovement.isAlive)
            return;

        // Both directions are passed through ProjectOntoPlane with the player's up and then
        // normalized, so each has length 1 whatever the camera's pitch.
        Vector3 forward = player.Camera().transform.forward.ProjectOntoPlane(transform.up).normalized;
        Vector3 right = player.Camera().transform.right.ProjectOntoPlane(transform.up).normalized;
        Vector3 input = moveAction.ReadValue<Vector2>();
        // The constant -10 along up keeps pushing the controller downward and is scaled by
        // moveSpeed like the input: with moveSpeed 2 at 60 fps, that is about 0.33 units down per
        // frame.
        Vector3 move = forward * input.y + right * input.x + transform.up * -10;
        
        characterController.Move(move * (moveSpeed * Time.deltaTime));
    }

    void MountUpdate()
    {
        if (attachmentPoint == null || tweenMovement.isAlive)
            return;

        // Setting the position every frame keeps the player on the mount point for as long as it
        // is mounted.
        transform.position = (Vector3)attachmentPoint;
        
        if (unfixAction.WasPerformedThisFrame())
        {
            attachmentPoint = null;
            player.PlayerLook().ResetCamera(true);
            playerUnfixed?.Invoke();
        }
    }

    public void MountTo(Vector3 fixPos)
    {
        attachmentPoint = fixPos;
        // Only the position tween is stored, so only it holds back Movement and MountUpdate; the
        // rotation tween in the other overload is not tracked.
        tweenMovement = Tween.Position(transform, fixPos, 0.5f, Ease.InOutSine);
    }
    public void MountTo(Vector3 fixPos, Quaternion fixRot)
    {
        MountTo(fixPos);
        Tween.Rotation(transform, fixRot, 0.5f, Ease.InOutSine);
    }
}
