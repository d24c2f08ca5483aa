/*
 * Fades the reach-zone spheres according to how close each hand's index fingertip is to a sphere's
 * surface. ReachAreaEffect calls Initialize and then AddSpheres, which records each sphere with
 * its material. Each FixedUpdate resolves the left and right fingertips by user role; once both
 * exist, it measures every sphere center against the same-side fingertip. A distance inside a band
 * around the radius becomes a step from 0 to 200 that maps to a falloff value. That value is
 * written as material alpha on Android and as a falloff float elsewhere.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using MellaRix.Interactions;
using Unity.XR.CoreUtils;
using UnityEngine;
using UnityEngine.Events;

namespace MellaRix.Ergonomics
{
    public class ReachAreaТracking : MonoBehaviour
    {
        /// <summary>
        /// Divisor for the Android alpha; there y stays between 1 and 2, so alpha ranges from
        /// 4/Counter (0.04 at 100) down to 0.
        /// </summary>
        public int Counter = 100;
        /// <summary>
        /// Lowest falloff value, reached when the fingertip sits at the middle of a band, which is
        /// the sphere's radius.
        /// </summary>
        public float MinLimit = 0.6f;

        public Transform LeftTrackingBone;
        public Transform RightTrackingBone;

        private ReachAreaEffect _reachAreaEffect;
        private GameObject[] _reachAreaSpheres;

        private Dictionary<GameObject, Material> _effect = new Dictionary<GameObject, Material>();

        private float _innerRadius;
        private float _outerRadius;

        public void Initialize(ReachAreaEffect reachAreaEffect)
        {
            _reachAreaEffect = reachAreaEffect;

            if (UserPermissions.IsAndroid)
                MinLimit = 1;
        }

        //FixedUpdate is used to avoid tracking jitter
        private void FixedUpdate()
        {
            if (_reachAreaEffect == null)
                return;

            // Nothing happens until AddSpheres has stored at least one sphere.
            if (_effect.Count <= 0)
                return;

            // While either bone is missing, the step only retries the lookup, so measuring starts
            // on the step after both are found.
            if (LeftTrackingBone == null || RightTrackingBone == null)
            {
                TrackingBoneReference();
                return;
            }

            TrackingBone();
        }

        public void UpdateTracking()
        {
            LeftTrackingBone = null;
            RightTrackingBone = null;
        }

        private void TrackingBoneReference()
        {
            // Offline users and admins read their own hand's contact bones, while online joiners
            // and non-admin hosts read the admin's hand. Any other state logs an error and is
            // retried on the next fixed step.
            if (UserPermissions.IsOffline)
            {
                TrakingAdminHand();
                return;
            }

            if (UserPermissions.IsAdmin)
            {
                TrakingAdminHand();
                return;
            }
            if (UserPermissions.IsOnlineJoiner)
            {
                TrakingJoinerHand();
                return;
            }
            if (UserPermissions.IsOnlineHost && !UserPermissions.IsAdmin)
            {
                TrakingJoinerHand();
                return;
            }

            Debug.LogError("User status is not defined.");
        }

        private void TrakingJoinerHand()
        {
            // Each side is looked up only while it is still unset, so a side that was already
            // found is kept.
            if (LeftTrackingBone == null)
            {
                LeftTrackingBone = HandInteractionsManager.Instance.GetAdminHand(
                           Chirality.Left,
                           FingersType.Index,
                           BoneType.Tip);
            }

            if (RightTrackingBone == null)
            {
                RightTrackingBone = HandInteractionsManager.Instance.GetAdminHand(
                        Chirality.Right,
                        FingersType.Index,
                        BoneType.Tip);
            }
        }

        private void TrakingAdminHand()
        {
            if (LeftTrackingBone == null)
            {
                var handPokeList = HandInteractionsManager.Instance.GetContactBone(
                            Chirality.Left,
                            FingersType.Index,
                            BoneType.Tip);

                // A missing result or bone leaves that side null, and FixedUpdate keeps retrying.
                if (handPokeList != null && handPokeList.BoneTransform != null)
                {
                    LeftTrackingBone = handPokeList.BoneTransform;
                }
            }

            if (RightTrackingBone == null)
            {
                var handPokeList = HandInteractionsManager.Instance.GetContactBone(
                    Chirality.Right,
                    FingersType.Index,
                    BoneType.Tip);

                if (handPokeList != null && handPokeList.BoneTransform != null)
                {
                    RightTrackingBone = handPokeList.BoneTransform;
                }
            }
        }

        public void AddSpheres(GameObject[] reachAreaSpheres, MeshRenderer[] reachAreaRenderers, float innerRadius, float outerRadius)
        {
            // The map is replaced before validation, so null, empty or mismatched arrays leave it
            // empty and tracking stays idle. A null material is logged but still stored.
            _effect = new Dictionary<GameObject, Material>();
            _reachAreaSpheres = reachAreaSpheres;

            if (reachAreaSpheres == null || reachAreaRenderers == null)
                return;

            if (reachAreaSpheres.Length == 0 || reachAreaRenderers.Length == 0)
                return;

            if (reachAreaSpheres.Length != reachAreaRenderers.Length)
                return;

            for (int i = 0; i < reachAreaSpheres.Length; i++)
            {
                var material = reachAreaRenderers[i].sharedMaterial;

                if (material == null)
                {
                    Debug.LogError("Material = null");
                }

                _effect.Add(reachAreaSpheres[i], material);
            }
        }

        private void TrackingBone()
        {
            // Only the four-sphere layout from ReachAreaEffect is handled.
            if (_effect.Count != 4)
                return;

            TrackingLeftBone();
        }

        private void TrackingLeftBone()
        {
            // Radii are read from the effect on each step, so recalibration applies without
            // another AddSpheres call; a zero radius skips the step.
            _innerRadius = _reachAreaEffect.InnerRadius;
            _outerRadius = _reachAreaEffect.OuterRadius;

            if (_innerRadius == 0 || _outerRadius == 0)
                return;

            Vector3 leftBonePosition = LeftTrackingBone.position;
            // The band spans half the gap between the rings on each side of a radius. For example,
            // inner 0.4 and outer 0.6 give offsets 0.1, an inner band of 0.3–0.5 and an outer band
            // of 0.5–0.7.
            float offsets = (_outerRadius - _innerRadius) / 2;
            float maxInner = _innerRadius + offsets;
            float minInner = _innerRadius - offsets;
            float maxOuter = _outerRadius + offsets;
            float minOuter = _outerRadius - offsets;

            Vector3 rightBonePosition = RightTrackingBone.position;
            // Spheres 0 and 2 are measured against the left fingertip, and spheres 1 and 3 against
            // the right one.
            SetEffect(_reachAreaSpheres[0], maxInner, minInner, offsets, leftBonePosition);
            SetEffect(_reachAreaSpheres[1], maxInner, minInner, offsets, rightBonePosition);

            SetEffect(_reachAreaSpheres[2], maxOuter, minOuter, offsets, leftBonePosition);
            SetEffect(_reachAreaSpheres[3], maxOuter, minOuter, offsets, rightBonePosition);
        }

        private void SetEffect(GameObject reachArea, float max, float min, float offsets, Vector3 bone)
        {
            float distance = Vector3.Distance(reachArea.transform.position, bone);

            if (UserPermissions.IsAndroid)
            {
                // Example with band 0.3–0.5: a distance of 0.45 gives a step of about 150, and a
                // distance outside the band sends 0, which clears the alpha.
                if (distance > min && distance < max)
                {
                    float currentOffset = offsets / 100;
                    // This equals (distance - min) * 100 / offsets, so c runs from 0 to 200
                    // across the band.
                    int currentDistance = (int)((distance - min) / currentOffset);
                    SetEffectInnerLeft(reachArea, currentDistance);
                }
                else
                {
                    SetEffectInnerLeft(reachArea, 0);
                }
                return;
            }

            // Off Android, the falloff float is only written inside the band; outside it, the
            // material keeps its last value.
            if (distance > min && distance < max)
            {
                float currentOffset = offsets / 100;
                int currentDistance = (int)((distance - min) / currentOffset);
                SetEffectInnerLeft(_effect[reachArea], currentDistance);
            }
        }

        private void SetEffectInnerLeft(GameObject obj, int c)
        {
            Material mat = _effect[obj];
            Color matColor = mat.GetColor("_Color");
            Color matSecondColor = mat.GetColor("_SecondaryColor");
            // Step 0 hides both colors by zeroing their alpha; other steps keep RGB and change
            // only alpha.
            if (c == 0)
            {
                matColor.a = 0;
                mat.SetColor("_Color", matColor);
                matSecondColor.a = 0;
                mat.SetColor("_SecondaryColor", matSecondColor);
            }
            else
            {
                // Example on Android (MinLimit 1, Counter 100): step 100 gives y = 1 and alpha
                // 0.04, while step 150 gives y = 1.5 and alpha 0.02.
                float x = c / 100f;
                float y;
                if (x > 1)
                {
                    y = MinLimit + (x - 1);
                    if (x > 2)
                    {
                        y = 2;
                    }
                }
                else
                {
                    y = 1 + MinLimit - x;
                }

                matColor.a = (8 - y * 4) / Counter;
                mat.SetColor("_Color", matColor);
                matSecondColor.a = (8 - y * 4) / Counter;
                mat.SetColor("_SecondaryColor", matSecondColor);
            }
        }

        private void SetEffectInnerLeft(Material mat, int c)
        {
            // Same curve as the alpha overload. With MinLimit 0.6, steps 50, 100 and 150 give 1.1,
            // 0.6 and 1.1, and steps above 200 are capped at 2.
            float x = c / 100f;
            float y;
            if (x > 1)
            {
                y = MinLimit + (x - 1);
                if (x > 2)
                {
                    y = 2;
                }
            }
            else
            {
                y = 1 + MinLimit - x;
            }
            mat.SetFloat("_ReachAreaFalloff", y);
        }
    }
}
