using CAD2VR.UnityExport.ObjectScripts;
using Leap.Unity.Interaction;
using MellaRix.Utilities;
using UnityEngine;

namespace MellaRix.Tools.Scaling
{
    /// <summary>
    /// One of the six handles of <see cref="ScaleHandle"/>, on a face of the box being scaled. It
    /// reads and sets the size of the component along its axis in millimetres of the model (the
    /// zoom of the scene left out); dragging the grasped handle along its axis resizes the
    /// component with the opposite face kept in place.
    /// </summary>
    public class ScaleAxisHandle : MonoBehaviour
    {
        /// <summary>The face of the box this handle sits on.</summary>
        public Direction Direction;

        private ScaleHandle _scaleHandle;
        private InteractionBehaviour _interaction;
        private Vector3 _grabStart;
        private float _grabStartSize;

        /// <summary>The box of the component being scaled, in the component's local space.</summary>
        public OrientedBoundingBox OrientedBounds { get; set; }

        /// <summary>True while a hand holds this handle.</summary>
        public bool IsGrasped => _interaction != null && _interaction.isGrasped;

        private Transform Target => OrientedBounds?.Component != null ? OrientedBounds.Component.transform : null;

        /// <summary>The handle's direction in the world, turning with the component.</summary>
        public Vector3 WorldDirection => Target != null ? Target.TransformDirection(Direction.GetDirectionVector()).normalized : Direction.GetDirectionVector();

        private void Awake()
        {
            _scaleHandle = GetComponentInParent<ScaleHandle>();
            _interaction = GetComponent<InteractionBehaviour>();
            if (_interaction == null) return;
            _interaction.OnGraspBegin += GraspBegin;
            _interaction.OnGraspStay += GraspStay;
            _interaction.OnGraspEnd += GraspEnd;
        }

        /// <summary>The size of the component along this handle's axis in mm; 0 without a target.</summary>
        public float GetScalingValue()
        {
            if (Target == null) return 0f;
            int axis = Direction.GetDirectionIndex();
            return OrientedBounds.Bounds.size[axis] * Mathf.Abs(Target.lossyScale[axis]) / SceneScale() * 1000f;
        }

        /// <summary>
        /// Resizes the component along this axis to the given size in mm (kept within the
        /// manager's limits), around the box centre or with the opposite face kept in place.
        /// </summary>
        public void SetScalingValue(float value, bool keepOppositeFace = false)
        {
            float current = GetScalingValue();
            if (Target == null || current <= 0f) return;

            ScalingManager manager = Singleton<ScalingManager>.Instance;
            if (manager != null) value = Mathf.Clamp(value, manager.MinScalingLimit, manager.MaxScalingLimit);

            int axis = Direction.GetDirectionIndex();
            Bounds bounds = OrientedBounds.Bounds;
            Vector3 anchor = bounds.center;
            if (keepOppositeFace) anchor -= Vector3.Scale(Direction.GetDirectionVector(), bounds.extents);

            Vector3 before = Target.TransformPoint(anchor);
            Vector3 scale = Target.localScale;
            scale[axis] *= value / current;
            Target.localScale = scale;
            Target.position += before - Target.TransformPoint(anchor);
        }

        private float SceneScale()
        {
            SceneScaling scene = Target.GetComponentInParent<SceneScaling>();
            float scale = scene != null ? Mathf.Abs(scene.transform.lossyScale.x) : 1f;
            return scale > 0f ? scale : 1f;
        }

        private void GraspBegin()
        {
            _grabStart = transform.position;
            _grabStartSize = GetScalingValue();
            if (_scaleHandle != null) _scaleHandle.OnGrab();
        }

        private void GraspStay()
        {
            if (Target == null) return;
            float moved = Vector3.Dot(transform.position - _grabStart, WorldDirection);
            SetScalingValue(_grabStartSize + moved / SceneScale() * 1000f, true);
            ScalingTool tool = Singleton<ScalingManager>.Instance?.GetScalingTool();
            if (tool != null) tool.OnUpdate();
        }

        private void GraspEnd()
        {
            if (_scaleHandle != null) _scaleHandle.OnRelease();
        }
    }
}
