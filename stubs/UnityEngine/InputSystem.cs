// Stand-in for the Unity engine: the input system's PlayerInput, sending each action as a message.
using System.Linq;

namespace UnityEngine.InputSystem
{
    public class InputValue
    {
        readonly object value;
        internal InputValue(object value) { this.value = value; }
        public T Get<T>() => (T)value;
    }

    public class PlayerInput : Behaviour
    {
        // while enabled: the action (Move, Look, Sprint, Jump, Pause, Attack, Interact, Help) as On<action> to the scripts of this object and its children
        public void Perform(string action, object value = null)
        {
            if (!enabled) return;
            foreach (MonoBehaviour m in gameObject.Tree().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList())
                m.Call("On" + action, new InputValue(value));
        }
    }
}
