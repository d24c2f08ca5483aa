/*
 * Looks up a hand model's finger bones and arm parts lazily from the HandModel on the same object,
 * then recolours the Renderer on one chosen part through its material instance. The first time a
 * part is coloured, its current colour is stored per renderer; resets restore that stored colour
 * and lerps blend from it, so an earlier recolour never becomes the new baseline. Out-of-range
 * indices and parts without a renderer are silently ignored.
 */
using System.Collections.Generic;
using Leap.Unity;
using UnityEngine;

namespace MellaRix
{
    /// <summary>
    /// Colours single bones of a hand model: bone j of finger i (finger 0 is the thumb, bone 0 the
    /// one nearest the wrist) and the arm parts. Each renderer's own colour is kept so it can be
    /// restored.
    /// </summary>
    public class HandColorizable : MonoBehaviour
    {
        /// <summary>
        /// When left empty, GetArmTransform fills this from the palm on first read, so index 0 then
        /// addresses the palm.
        /// </summary>
        [Tooltip("Arm parts from the wrist up; empty uses the palm.")]
        [SerializeField]
        private Transform[] _armTransforms = new Transform[0];

        /// <summary>
        /// An entry is written once, before the renderer's first recolour or lerp, and the shown
        /// code never updates or removes it, so it keeps the colour from before this component
        /// changed it.
        /// </summary>
        private readonly Dictionary<Renderer, Color> _originalColors = new Dictionary<Renderer, Color>();
        private List<Transform[]> _boneTransforms;

        /// <summary>
        /// Bone transforms per finger, from the hand model on this object.
        /// </summary>
        public List<Transform[]> GetBoneTransform
        {
            get
            {
                // Built once: null means not built yet; with no HandModel the cached list stays
                // empty and is never rebuilt.
                if (_boneTransforms == null)
                {
                    _boneTransforms = new List<Transform[]>();
                    HandModel model = GetComponent<HandModel>();
                    if (model != null)
                    {
                        foreach (FingerModel finger in model.fingers)
                        {
                            // A missing finger gets an empty array so the indices stay aligned
                            // with the model's finger order.
                            _boneTransforms.Add(finger != null ? finger.bones : new Transform[0]);
                        }
                    }
                }
                return _boneTransforms;
            }
        }

        public Transform[] GetArmTransform
        {
            get
            {
                // A found palm replaces the empty array; a missing palm leaves it empty, so the
                // lookup repeats on the next read.
                if (_armTransforms.Length == 0)
                {
                    HandModel model = GetComponent<HandModel>();
                    if (model != null && model.palm != null)
                    {
                        _armTransforms = new[] { model.palm };
                    }
                }
                return _armTransforms;
            }
        }

        public void BoneSetColor(int finger, int bone, Color color)
        {
            SetColor(GetBone(finger, bone), color);
        }

        /// <summary>
        /// Blends the bone from its own colour (t = 0) to the given colour (t = 1).
        /// </summary>
        public void BoneLerpToColor(int finger, int bone, Color color, float t)
        {
            Renderer renderer = GetRenderer(GetBone(finger, bone));
            if (renderer != null)
            {
                // Example: original red, target blue, t = 0.5 gives purple; t is clamped, so t = 2
                // gives plain blue.
                SetColor(renderer.transform, Color.Lerp(OriginalColor(renderer), color, Mathf.Clamp01(t)));
            }
        }

        public void ResetBoneColor(int finger, int bone)
        {
            ResetColor(GetBone(finger, bone));
        }

        public void ArmSetColor(int index, Color color)
        {
            SetColor(GetArm(index), color);
        }

        public void ResetArmColor(int index)
        {
            ResetColor(GetArm(index));
        }

        private Transform GetBone(int finger, int bone)
        {
            List<Transform[]> bones = GetBoneTransform;
            // Both indices are range-checked, so for example bone -1 or a finger past the list
            // yields null and the callers do nothing.
            return finger >= 0 && finger < bones.Count && bone >= 0 && bone < bones[finger].Length ? bones[finger][bone] : null;
        }

        private Transform GetArm(int index)
        {
            Transform[] arm = GetArmTransform;
            return index >= 0 && index < arm.Length ? arm[index] : null;
        }

        private static Renderer GetRenderer(Transform part)
        {
            return part != null ? part.GetComponent<Renderer>() : null;
        }

        private Color OriginalColor(Renderer renderer)
        {
            if (!_originalColors.TryGetValue(renderer, out Color color))
            {
                color = renderer.material.color;
                _originalColors[renderer] = color;
            }
            return color;
        }

        private void SetColor(Transform part, Color color)
        {
            Renderer renderer = GetRenderer(part);
            if (renderer == null || renderer.material == null)
            {
                return;
            }
            // Called for its side effect: stores the current colour as the original before the
            // assignment below overwrites it.
            OriginalColor(renderer);
            renderer.material.color = color;
        }

        private void ResetColor(Transform part)
        {
            Renderer renderer = GetRenderer(part);
            if (renderer != null && _originalColors.TryGetValue(renderer, out Color color))
            {
                renderer.material.color = color;
            }
        }
    }
}
