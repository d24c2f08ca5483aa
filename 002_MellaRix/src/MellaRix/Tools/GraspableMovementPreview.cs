/*
 * Drives the origin-snapping preview for parts moved with the graspable tool. Initialize wires in
 * the sibling GraspableSnapping and GraspablePreview and subscribes to the tool's grasp and
 * release events, so grasping shows a preview and releasing hides it. While origin snapping is on,
 * Update prunes stale previews, keeps each snap preview on its part, places and fades the origin
 * preview, and hides the part's own meshes while it would snap to its origin. Update reads the
 * fields Initialize sets, so Initialize has to run first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CAD2VR.UnityExport.ObjectScripts;
using Leap.Unity.Interaction;
using MellaRix.Transformations;
using MellaRix.Tools.Graspable;
using UnityEngine;

namespace MellaRix.Tools
{
    /// <summary>
    /// Renders bounding boxes of current assembly and the preview of it moved to its registration origin
    /// as it is moved by the user with the graspable movement mechanic.
    /// </summary>
    [RequireComponent(typeof(GraspableSnapping))]
    [RequireComponent(typeof(GraspablePreview))]
    public class GraspableMovementPreview : MonoBehaviour
    {
        public bool VisualizePreview = true;

        /// <summary>
        /// Gates the per-frame preview update and the re-enabling of meshes on release.
        /// </summary>
        public bool OriginSnapping = true;

        /// <summary>
        /// When set, the origin preview is moved to the transform SnapToOrigin would snap the part
        /// to.
        /// </summary>
        public bool RightAngleSnapping;

        private int _defaultLayer;


        private GraspableTool _graspableTool;
        private GraspableSnapping _graspableSnapping;
        private GraspablePreview _graspablePreview;

        public IMovementTool MovementTool {
            get {
                return _graspableTool;
            }
        }


        public void Initialize(GraspableTool graspableTool)
        {
            _graspableTool = graspableTool;
            _graspableSnapping = GetComponent<GraspableSnapping>();
            _graspableSnapping.Initialize(this);
            _graspablePreview = GetComponent<GraspablePreview>();
            _graspablePreview.Initialize();
            _defaultLayer = LayerMask.NameToLayer("Default");

            _graspableTool.OnObjectGrasped += ObjectGrasped;
            _graspableTool.OnObjectReleased += ObjectReleased;
        }


        /// <summary>
        /// Meshes are switched back on because SnappedMode hides them while a part would snap;
        /// without this a part released in snapping range would stay hidden.
        /// </summary>
        private void ObjectReleased(ComponentScript component)
        {
            if (this.VisualizePreview)
            {
                _graspablePreview.HidePreview(component);
            }

            if (this.OriginSnapping)
            {
                component.MeshRenderers.ForEach(x => x.enabled = true);
            }
        }

        private void ObjectGrasped(ComponentScript component)
        {
            if (this.VisualizePreview)
            {
                _graspablePreview.ShowPreview(component);
            }
        }

        public void UpdatePreview()
        {

        }


        /// <summary>
        /// Alpha for whichever preview PreviewSnap does not draw opaque.
        /// </summary>
        private float _targetAlpha = 0.4f;
        /// <summary>
        /// Seconds accumulated while previews exist; drives the sine pulse below.
        /// </summary>
        private float _timeSinceLastFade;

        private void Update()
        {
            if (!this.OriginSnapping)
            {
                return;
            }


            if (_graspablePreview.Previews.Count <= 0)
            {
                return;
            }

            // check if a component was destroyed and cant find
            // its gameobject anymore
            if (_graspablePreview.Previews.Count > 0)
            {
                // Runs before the loop so destroyed or released entries are removed instead of
                // being touched below.
                CheckComponents();
            }

            _timeSinceLastFade += Time.deltaTime;

            foreach (var entry in _graspablePreview.Previews)
            {
                // snappingPreview
                entry.Value.SnapPreview.transform.position = entry.Value.Component.transform.position;
                entry.Value.SnapPreview.transform.rotation = entry.Value.Component.transform.rotation;

                entry.Value.OriginPreview.transform.localScale = entry.Value.Component.transform.localScale;

                Vector3 boundsCenter = entry.Value.Component.Bounds.center;

                Vector3 originCenter = entry.Value.Component.GetBoundsCenterOrigin();

                var abs = Mathf.Abs(Vector3.SqrMagnitude(boundsCenter - originCenter));

                var currentAlpha = entry.Value.OriginPreview.AverageIntensity;

                const float minAlpha = 0.1f;
                // maxAlpha falls as the preview gets brighter: AverageIntensity 0 gives 0.8, 0.5
                // gives 0.6 and 1 gives 0.4.
                float maxAlpha = (1 - currentAlpha) * 0.4f + 0.4f;


                // Sine mapped to 0..1 with a period of π seconds (about 3.1 s), so alpha swings
                // between 0.1 and maxAlpha.
                var lerp = 0.5f * (Mathf.Sin(2.0f * _timeSinceLastFade) + 1);


                var alpha = Mathf.Lerp(minAlpha, maxAlpha, lerp);

                entry.Value.OriginPreview.SetAlpha(alpha);


                var willSnap = WillSnapToOrigin(entry.Value);
                // willSnap is true only when the mechanic is exactly SnapToOrigin, so the cast
                // holds; the snapped position and rotation are local to the part's parent and are
                // turned into world space through it.
                if (willSnap && RightAngleSnapping) {
                    var snappedToOriginTransform = ((SnapToOrigin)MovementTool.TransformMechanic).GetOriginSnappedTransform(entry.Value.Component);
                    entry.Value.OriginPreview.transform.SetPositionAndRotation(entry.Value.Component.Parent.TransformPoint(snappedToOriginTransform.position), entry.Value.Component.Parent.rotation * snappedToOriginTransform.rotation);
                    entry.Value.OriginPreview.transform.localScale = entry.Value.Component.transform.localScale;
                }

                SnappedMode(willSnap, entry.Value, alpha);
            }
        }


        /// <summary>
        /// Returns null when no preview exists for that assembly ID.
        /// </summary>
        public PreviewContainer GetPreviewContainer(int assemblyID)
        {
            if (!_graspablePreview.Previews.ContainsKey(assemblyID))
            {
                return null;
            }

            return _graspablePreview.Previews[assemblyID];
        }

        /// <summary>
        /// IsSnapping remembers the last state so meshes are toggled only on a change: entering
        /// snapping range hides the part, leaving it shows the part again.
        /// </summary>
        private void SnappedMode(bool snap, PreviewContainer preview, float alpha)
        {
            //snap enabled
            if (snap)
            {
                if (preview.IsSnapping == false)
                {
                    preview.IsSnapping = true;
                    preview.Component.MeshRenderers.ForEach(x => x.enabled = false);
                }
            }
            else
            {
                if (preview.IsSnapping)
                {
                    preview.IsSnapping = false;
                    preview.Component.MeshRenderers.ForEach(x => x.enabled = true);
                }
            }
            PreviewSnap(preview, alpha);

        }

        /// <summary>
        /// StopAllCoroutines halts every coroutine on this behaviour. Both previews are reactivated
        /// if hidden; the origin preview is opaque while snapping and the snap preview is opaque
        /// otherwise, the other one drawn at _targetAlpha.
        /// </summary>
        private void PreviewSnap(PreviewContainer preview, float alpha)
        {
            StopAllCoroutines();

            if (!preview.OriginPreview.gameObject.activeInHierarchy)
            {
                preview.OriginPreview.gameObject.SetActive(true);
            }

            if (!preview.SnapPreview.gameObject.activeInHierarchy)
            {
                preview.SnapPreview.gameObject.SetActive(true);
            }

            if (preview.IsSnapping)
            {
                preview.OriginPreview.SetAlpha(1);
                preview.SnapPreview.SetAlpha(this._targetAlpha);
            }
            else
            {
                preview.OriginPreview.SetAlpha(this._targetAlpha);
                preview.SnapPreview.SetAlpha(1);
            }
        }

        private bool WillSnapToOrigin(PreviewContainer preview)
        {
            // Requires the mechanic to be exactly SnapToOrigin and the part to still exist;
            // SnapToOrigin then decides from the part's bounds center whether it is in range.
            if (!OriginSnappingEnabled())
            {
                return false;
            }

            if (preview.Component == null)
            {
                return false;
            }

            var t = (SnapToOrigin)MovementTool.TransformMechanic;
            var center = preview.Component.Bounds.center;
            return t.WithinSnappingBoundRange(preview.Component, center);
        }



        /// <summary>
        /// sometimes the component script is destroyed by the unitymanager,
        /// so it does not find the gameobject anymore but the preview stays.
        /// this removes every preview without components from the list.
        /// </summary>
        private void CheckComponents()
        {
            // IDs are collected first and removed after the loop so the collection is not changed
            // while it is enumerated; entries also go once the part is no longer grasped, so a
            // release ends its preview here.
            var toDelete = new List<int>();

            foreach (var previewEntry in _graspablePreview.Previews)
            {
                if (previewEntry.Value == null)
                {
                    toDelete.Add(previewEntry.Key);
                    continue;
                }

                if (previewEntry.Value.Component == null)
                {
                    toDelete.Add(previewEntry.Key);
                    continue;
                }

                if (previewEntry.Value.InteractionBehaviour == null)
                {
                    toDelete.Add(previewEntry.Key);
                    continue;
                }

                if (!previewEntry.Value.InteractionBehaviour.isGrasped)
                {
                    toDelete.Add(previewEntry.Key);
                }
            }
            foreach (var id in toDelete)
            {
                _graspablePreview.DestroyContainer(id, _graspablePreview.Previews[id]);
            }

        }

        private bool OriginSnappingEnabled()
        {
            // Exact type comparison: a subclass of SnapToOrigin does not count, and both casts to
            // SnapToOrigin in this class rely on this check.
            if (!MovementTool.TransformMechanic.GetType().Equals(typeof(SnapToOrigin)))
            {
                return false;
            }

            return true;
        }
    }
}
