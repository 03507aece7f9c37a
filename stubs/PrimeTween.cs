// Stand-in for PrimeTween: tweens of a value, a position and a rotation, run by the engine stand-in's frames.
using System;
using System.Collections;
using UnityEngine;

namespace PrimeTween
{
    public enum Ease { InOutSine }

    /// <summary>
    /// A default Tween is not alive.
    /// </summary>
    public struct Tween
    {
        private Coroutine routine;

        public bool isAlive => routine != null && !routine.done;

        public void Stop()
        {
            routine.done = true;
        }

        public static Tween Custom(float startValue, float endValue, float duration, Action<float> onValueChange)
        {
            return Run(duration, t => onValueChange(startValue + (endValue - startValue) * t));
        }

        public static Tween Position(Transform target, Vector3 endValue, float duration, Ease ease)
        {
            var start = target.position;
            return Run(duration, t => target.position = start + (endValue - start) * InOutSine(t));
        }

        public static Tween Rotation(Transform target, Quaternion endValue, float duration, Ease ease)
        {
            var start = target.rotation;
            // The shorter way round: q and -q are the same rotation.
            var sign = start.x * endValue.x + start.y * endValue.y + start.z * endValue.z + start.w * endValue.w < 0 ? -1 : 1;
            return Run(duration, t =>
            {
                var k = InOutSine(t);
                var q = new Quaternion(start.x + (sign * endValue.x - start.x) * k, start.y + (sign * endValue.y - start.y) * k,
                    start.z + (sign * endValue.z - start.z) * k, start.w + (sign * endValue.w - start.w) * k);
                var length = MathF.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
                target.rotation = new Quaternion(q.x / length, q.y / length, q.z / length, q.w / length);
            });
        }

        private static float InOutSine(float t) => (1 - MathF.Cos(MathF.PI * t)) / 2;

        private static Tween Run(float duration, Action<float> apply)
        {
            return new Tween { routine = Host.Run(Progress(duration, apply)) };
        }

        private static IEnumerator Progress(float duration, Action<float> apply)
        {
            for (float elapsed = 0; elapsed < duration;)
            {
                yield return null;
                elapsed += Time.deltaTime;
                apply(MathF.Min(elapsed / duration, 1));
            }
        }
    }
}
