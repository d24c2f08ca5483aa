/*
 * Gathers the colliders of the left and right contact hands from the scene into two lists held by
 * this singleton, filling each side once.
 */
using MellaRix;
using Leap.Unity.Interaction;
using System.Collections.Generic;
using UnityEngine;

namespace MellaRix.Interaction.VR
{
    public class InteractableManager : Singleton<InteractableManager>
    {
        [Header("Usability")]
        [SerializeField] private float _deactivationTime = 0.5f;

        private List<Collider> _bonesLeft = new List<Collider>();
        private List<Collider> _bonesRight = new List<Collider>();
        private float _hoverDistance = 0.075f;

        private void Update()
        {
            // Repeats the scene-wide search every frame until both lists hold at least one
            // collider; a side with no matching ContactBoneParent keeps the search running.
            if (_bonesLeft.Count == 0 || _bonesRight.Count == 0)
            {
                ContactBoneParent[] _bones = FindObjectsOfType<ContactBoneParent>();
                foreach (ContactBoneParent bone in _bones)
                {
                    // A list is filled only while it is still empty, so once a side holds
                    // colliders, later parents for that side add nothing.
                    if (_bonesLeft.Count == 0 && bone.controller.isLeft)
                        _bonesLeft.AddRange(bone.GetComponentsInChildren<Collider>());
                    else if (_bonesRight.Count == 0 && bone.controller.isRight)
                        _bonesRight.AddRange(bone.GetComponentsInChildren<Collider>());
                }
            }
        }
    }

}
