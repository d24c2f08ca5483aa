/*
 * Raises UnityEvents for one configurable key, checked each frame. On the first frame the key is
 * held, OnKeyDown and then OnKeyPressed both fire. OnKeyPressed then repeats on every held frame,
 * and OnKeyUp fires on the release frame.
 */
using UnityEngine;
using UnityEngine.Events;

namespace MellaRix.Utilities
{
    public class KeyInput : MonoBehaviour
    {
        public UnityEvent OnKeyDown = new UnityEvent();
        public UnityEvent OnKeyUp = new UnityEvent();
        public UnityEvent OnKeyPressed = new UnityEvent();
        public KeyCode InputKey;

        private void Update()
        {
            if (Input.GetKeyDown(InputKey))
            {
                OnKeyDown.Invoke();
            }
            if (Input.GetKeyUp(InputKey))
            {
                OnKeyUp.Invoke();
            }
            if (Input.GetKey(InputKey))
            {
                OnKeyPressed.Invoke();
            }
        }
    }
}
