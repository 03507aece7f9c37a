// Stand-in for Unity UI (UnityEngine.UI): a slider whose value setter notifies its listeners.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Slider : MonoBehaviour
    {
        private float current;
        public UnityEvent<float> onValueChanged = new();

        public float value
        {
            get => current;
            set
            {
                current = value;
                onValueChanged.Invoke(value);
            }
        }

        public void SetValueWithoutNotify(float input)
        {
            current = input;
        }
    }
}
