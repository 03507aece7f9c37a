// Stand-in for Cinemachine (Unity.Cinemachine): cameras that become live when prioritized, their input
// axis controllers and pan-tilt axes, and the vector helper the scripts use.
namespace Unity.Cinemachine
{
    using UnityEngine;

    public class CinemachineCamera : MonoBehaviour
    {
        /// <summary>
        /// Stand-in only: the camera that the view comes from.
        /// </summary>
        public static CinemachineCamera Live { get; private set; }

        public void Prioritize()
        {
            Live = this;
        }
    }

    public class CinemachineInputAxisController : MonoBehaviour { }

    public struct InputAxis
    {
        public float Value;
    }

    public class CinemachinePanTilt : MonoBehaviour
    {
        public InputAxis PanAxis;
        public InputAxis TiltAxis;
    }

    public static class UnityVectorExtensions
    {
        public static Vector3 ProjectOntoPlane(this Vector3 vector, Vector3 planeNormal)
        {
            return vector - planeNormal * (Vector3.Dot(vector, planeNormal) / Vector3.Dot(planeNormal, planeNormal));
        }
    }
}
