using System.Collections;
using System.Collections.Generic;
using CAD2VR.DataModel;
using CAD2VR.DataModel.Data.AssemblyTree;
using CAD2VR.DataModel.Data.Modifications;
using CAD2VR.DataModel.Data.Rendered;
using MellaRix;
using UnityEngine;

namespace CAD2VR.UnityExport.ObjectScripts
{
    /// <summary>
    /// Scene object of one assembly component. It links the Unity object to its data (assembly and
    /// part id, type, user changes) and caches the renderers and colliders of everything below it.
    /// Transformations handed in and out are in the parent's local Unity space; the user changes
    /// keep them in the CAD space of the data model, as the files store them.
    /// </summary>
    public class ComponentScript : MonoBehaviour, IData
    {
        private Transform _parent;
        private InternalTransformation _originalTransformation;
        private Bounds _bounds;
        private bool _boundsValid;

        public int AssemblyID { get; set; }

        public int PartID { get; set; } = -1;

        /// <summary>The value of <see cref="InternalComponent.AssemblyComponentType"/>.</summary>
        public int ComponentType { get; set; }

        /// <summary>The user changes shared with the data model (null until the first edit).</summary>
        public InternalUserChanges UserChanges { get; set; }

        /// <summary>The transform this component was created under; defaults to the current parent.</summary>
        public Transform Parent
        {
            get { return _parent != null ? _parent : transform.parent; }
            set { _parent = value; }
        }

        /// <summary>The nearest component above this one, or null for the top.</summary>
        public ComponentScript ParentComponent
        {
            get { return transform.parent != null ? transform.parent.GetComponentInParent<ComponentScript>() : null; }
        }

        /// <summary>Every renderer of this component and of the components below it.</summary>
        public List<MeshRenderer> MeshRenderers { get; set; } = new List<MeshRenderer>();

        /// <summary>Every collider of this component and of the components below it.</summary>
        public LockableSet<Collider> Colliders { get; set; } = new LockableSet<Collider>();

        public Rigidbody Rigidbody { get; set; }

        public bool IsGraspable
        {
            get { return GetGraspable(); }
        }

        /// <summary>World bounds of the renderers, computed on first use and by <see cref="RecalculateBounds"/>.</summary>
        public Bounds Bounds
        {
            get
            {
                if (!_boundsValid)
                    RecalculateBounds();
                return _bounds;
            }
        }

        /// <summary>Size of the last computed bounds (zero until they are computed).</summary>
        public Vector3 BoundSize => _bounds.size;

        /// <summary>True when no child object carries a component of its own.</summary>
        public bool IsLeaf()
        {
            return ComponentExtensions.IsLeaf(this);
        }

        /// <summary>
        /// Encloses the world bounds of all live renderers; without any, a zero box at the position.
        /// </summary>
        public void RecalculateBounds()
        {
            var first = true;
            var bounds = new Bounds(transform.position, Vector3.zero);
            if (MeshRenderers != null)
            {
                foreach (var meshRenderer in MeshRenderers)
                {
                    if (meshRenderer == null)
                        continue;
                    if (first)
                        bounds = meshRenderer.bounds;
                    else
                        bounds.Encapsulate(meshRenderer.bounds);
                    first = false;
                }
            }

            _bounds = bounds;
            _boundsValid = true;
        }

        /// <summary>Keeps the placement of the first frame as original for objects without component data.</summary>
        protected virtual void Start()
        {
            GetOriginalTransformation();
        }

        /// <summary>
        /// The placement the import gave this component, in local Unity space. Components take it
        /// from their data; other objects (assembly trees) from their first placement.
        /// </summary>
        public InternalTransformation GetOriginalTransformation()
        {
            if (_originalTransformation != null)
                return _originalTransformation;

            if (GetData() is InternalComponent component && component.Transformation != null)
            {
                var t = component.Transformation;
                _originalTransformation = ToUnitySpace(t.Position.ConvertPosition(0.001f, true), t.Rotation.ConvertRotation(true), t.Scale.ConvertScale());
            }
            else
            {
                _originalTransformation = ToUnitySpace(transform.localPosition, transform.localRotation, transform.localScale);
            }

            return _originalTransformation;
        }

        public bool HasCustomTransformation()
        {
            return UserChanges != null && UserChanges.Transformation != null;
        }

        /// <summary>The user's placement in local Unity space, or null when there is none.</summary>
        public InternalTransformation GetTransformation()
        {
            if (!HasCustomTransformation())
                return null;
            var t = UserChanges.Transformation;
            return ToUnitySpace(t.Position.ConvertPosition(0.001f, true), t.Rotation.ConvertRotation(true), t.Scale.ConvertScale());
        }

        /// <summary>Stores a placement given in local Unity space (rotation as x, y, z, w).</summary>
        public void SetTransformation(float[] position, float[] rotation, float[] scale)
        {
            GetOriginalTransformation();
            var p = new Vector3(position[0], position[1], position[2]).ConvertPosition(true);
            var r = new Quaternion(rotation[0], rotation[1], rotation[2], rotation[3]).ConvertRotation(true);
            EditUserChanges().Transformation = new InternalTransformation(
                new InternalVector3(p[0], p[1], p[2]),
                new InternalVector4(r[0], r[1], r[2], r[3]),
                new InternalVector3(scale[0], scale[1], scale[2])) { AssemblyID = AssemblyID };
        }

        public void RemoveCustomTransformation()
        {
            if (UserChanges != null)
                UserChanges.Transformation = null;
        }

        /// <summary>True when the local placement equals the original one (within a small tolerance).</summary>
        public bool IsInOriginalPosition()
        {
            var original = GetOriginalTransformation();
            const float tolerance = 1e-4f;
            return (transform.localPosition - original.GetPosition()).sqrMagnitude < tolerance * tolerance
                && Mathf.Abs(Quaternion.Dot(transform.localRotation, original.GetRotation())) > 1f - tolerance
                && (transform.localScale - original.GetScale()).sqrMagnitude < tolerance * tolerance;
        }

        public bool HasColorAnnotation()
        {
            return UserChanges != null && UserChanges.CustomColor != null && UserChanges.CustomColor.IsValid;
        }

        /// <summary>The annotated colour as RGBA 0-255, or null.</summary>
        public int[] GetColorAnnotation()
        {
            return HasColorAnnotation() ? (int[])UserChanges.CustomColor.RGBA.Clone() : null;
        }

        public void SetColorAnnotation(int[] color)
        {
            EditUserChanges().CustomColor = new InternalColor(color);
        }

        public void RemoveColorAnnotation()
        {
            if (UserChanges != null)
                UserChanges.CustomColor = null;
        }

        /// <summary>The stored visibility (visible unless the user hid it).</summary>
        public bool GetEnabled()
        {
            return UserChanges == null || UserChanges.Enabled;
        }

        public void SetEnabled(bool enabled)
        {
            EditUserChanges().Enabled = enabled;
        }

        public bool GetGraspable()
        {
            if (UserChanges != null)
                return UserChanges.Graspable;
            return GetData() is InternalComponent component && component.Graspable;
        }

        public void SetGraspable(bool graspable)
        {
            EditUserChanges().Graspable = graspable;
        }

        /// <summary>
        /// Returns the user changes, creating them on the first edit and attaching them to the data.
        /// </summary>
        private InternalUserChanges EditUserChanges()
        {
            if (UserChanges != null)
                return UserChanges;

            var editable = GetData() as IEditableData;
            UserChanges = editable?.UserChanges ?? new InternalUserChanges();
            if (editable != null)
                editable.UserChanges = UserChanges;
            return UserChanges;
        }

        private IData GetData()
        {
            if (!DataManager.Exists())
                return null;
            var map = DataManager.Instance.GetReader().GetDataMap();
            return map != null && map.TryGetValue(AssemblyID, out var data) ? data : null;
        }

        private static InternalTransformation ToUnitySpace(Vector3 position, Quaternion rotation, Vector3 scale)
        {
            return new InternalTransformation(
                new InternalVector3(position.x, position.y, position.z),
                new InternalVector4(rotation.x, rotation.y, rotation.z, rotation.w),
                new InternalVector3(scale.x, scale.y, scale.z));
        }
    }

    /// <summary>
    /// A hash set that can be locked while a worker iterates it; writers wait for
    /// <see cref="IsLocked"/> to clear. Lock and Release nest.
    /// </summary>
    public class LockableSet<T> : IEnumerable<T>
    {
        private readonly HashSet<T> _items;
        private int _locks;

        public LockableSet()
        {
            _items = new HashSet<T>();
        }

        public LockableSet(IEnumerable<T> items)
        {
            _items = new HashSet<T>(items);
        }

        public static implicit operator LockableSet<T>(HashSet<T> set)
        {
            return set == null ? null : new LockableSet<T>(set);
        }

        public int Count => _items.Count;

        public bool IsLocked => _locks > 0;

        public void Lock()
        {
            _locks++;
        }

        public void Release()
        {
            if (_locks > 0)
                _locks--;
        }

        public bool Add(T item) => _items.Add(item);

        public bool Remove(T item) => _items.Remove(item);

        public bool Contains(T item) => _items.Contains(item);

        public void UnionWith(IEnumerable<T> items) => _items.UnionWith(items);

        public void RemoveRange(IEnumerable<T> items) => _items.ExceptWith(items);

        public IEnumerator<T> GetEnumerator() => _items.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => _items.GetEnumerator();
    }
}
