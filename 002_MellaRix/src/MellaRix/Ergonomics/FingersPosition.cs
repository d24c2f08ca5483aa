/*
 * Each frame copies Bone's world position and rotation onto this object.
 */
using UnityEngine;

namespace MellaRix.Ergonomics
{
    public class FingersPosition : MonoBehaviour
    {
        public Transform Bone;

        protected void Update()
        {
            transform.position = Bone.position;
            transform.rotation = Bone.rotation;
        }
    }
}
