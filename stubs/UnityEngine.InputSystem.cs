// Stand-in for the Unity Input System (UnityEngine.InputSystem): named actions that the host presses or holds.
using System;
using System.Collections.Generic;

namespace UnityEngine.InputSystem
{
    public class InputActionAsset
    {
        private readonly Dictionary<string, InputAction> actions = new();

        /// <summary>
        /// Stand-in only: an asset with an action of each name.
        /// </summary>
        public InputActionAsset(params string[] names)
        {
            foreach (var name in names) actions[name] = new InputAction();
        }

        public InputAction FindAction(string actionNameOrId)
        {
            return actions.GetValueOrDefault(actionNameOrId);
        }
    }

    public class InputAction
    {
        public struct CallbackContext { }

        private Vector2 held;
        private int performedFrame = -1;

        public event Action<CallbackContext> performed;

        public T ReadValue<T>() where T : struct
        {
            return (T)(object)held;
        }

        public bool WasPerformedThisFrame()
        {
            return performedFrame == Time.frameCount;
        }

        /// <summary>
        /// Stand-in only: performs the action now and for the next frame.
        /// </summary>
        public void Press()
        {
            performedFrame = Time.frameCount + 1;
            performed?.Invoke(default);
        }

        /// <summary>
        /// Stand-in only: the value that ReadValue gives until the next Hold.
        /// </summary>
        public void Hold(Vector2 value)
        {
            held = value;
        }
    }

    public class InputActionReference { }
}
