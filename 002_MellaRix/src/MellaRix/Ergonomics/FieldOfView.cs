/*
 * Holds references to an inner and an outer field-of-view object.
 */
using UnityEngine;

namespace MellaRix.Ergonomics
{
    public class FieldOfView : MonoBehaviour
    {
        public GameObject Inner;
        public GameObject Outer;
    }
}
