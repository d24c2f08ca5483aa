using System;
using System.Collections.Generic;
using CAD2VR.DataModel.Data.Collider;
using CAD2VR.UnityExport.Colliders;
using CAD2VR.UnityExport.ObjectScripts;
using MellaRix.ColliderGeneration;
using UnityEngine;

namespace CAD2VR.UnityExport
{
    /// <summary>
    /// Encapsulates a ColliderController and supplies methods for generating Unity colliders, meshes AND box colliders.
    /// </summary>
    public class UnityColliderBuilder
    {
        /// <summary>
        /// Called when the BoxCollider and/or MeshColliders are created successfully.
        /// </summary>
        public static ColliderCreationEvent OnCreateCollider = new();

        /// <summary>
        /// Set once in the constructor and never null afterwards, because the constructor rejects
        /// null.
        /// </summary>
        private ColliderController _colliderController;
        /// <summary>
        /// When true, every collider built by CreateCollider is also registered with the NodeScript
        /// above the controller.
        /// </summary>
        private bool _notifyNode;
        /// <summary>
        /// Collected through AddMeshCollider(s) and only read when Build runs, so all additions
        /// must happen before Build.
        /// </summary>
        private List<InternalMeshCollider> _meshColliders;
        private bool _isRunning;

        private HashSet<Collider> _resultingColliders;

        /// <summary>
        /// Threshold for IsTooSmallToCalculate, in the same units as mesh bounds. The value is
        /// doubled there, so sizes below about 0.02 count as too small.
        /// </summary>
        private static float _precisionLimit = 0.04F;

        /// <summary>
        /// Creates a new UnityColliderBuilder based on an existing ColliderController.
        /// </summary>
        /// <param name="colliderController">The ColliderController where the colliders should be generated.</param>
        /// <param name="notifyNode">Indicates whether the node should be notified when the generation process is done.</param>
        /// <exception cref="ArgumentNullException">Thrown when the colliderController is null.</exception>
        public UnityColliderBuilder(ColliderController colliderController, bool notifyNode)
        {
            // Rejecting null here means the later null check in Build can only fail if the field
            // is changed afterwards.
            if (colliderController == null)
            {
                throw new ArgumentNullException(nameof(colliderController));
            }

            _colliderController = colliderController;
            _notifyNode = notifyNode;

            _meshColliders = new();
        }

        /// <summary>
        /// Adds a new mesh collider to be composed
        /// </summary>
        /// <param name="meshData">The InternalMeshCollider</param>
        public void AddMeshCollider(InternalMeshCollider meshData)
        {
            _meshColliders.Add(meshData);
        }

        /// <summary>
        /// Adds a set of mesh colliders to be composed
        /// </summary>
        /// <param name="meshData">The InternalMeshCollider</param>
        public void AddMeshColliders(IEnumerable<InternalMeshCollider> meshData)
        {
            if (meshData != null)
            {
                _meshColliders.AddRange(meshData);
            }
        }

        /// <summary>
        /// Creates a new Unity collider by using the generated MeshCollider(s) and/or the given BoxCollider.
        /// The colliders are added to the 'ColliderCollection' object of the corresponding ColliderController.
        /// </summary>
        /// <see cref="ColliderController"/>
        public void Build()
        {
            // Build can be called more than once; every call creates new collider GameObjects for
            // all collected meshes.
            if (_colliderController == null)
            {
                return;
            }

            // placeholder for the generated colliders
            HashSet<Collider> generatedColliders = new();

            // convert the added mesh colliders to Unity meshes
            List<Mesh> unityMeshesBounds = CreateUnityMeshes();

            // The box collider is sized from the render mesh on the controller's MeshFilter, not
            // from the collider meshes.
            var bounds = _colliderController.MeshFilter.sharedMesh;
            
            // check if any triangles were created
            if (unityMeshesBounds.Count != 0)
            {
                // Replaces the empty set. With no meshes collected, the controller's MeshColliders
                // property is left as it was.
                generatedColliders = CreateMeshColliders(unityMeshesBounds);
            }

            // create BoxCollider
            if (_colliderController.BoxCollider == null)
            {
                // A box collider is only created when the controller has none yet, so repeated
                // builds do not stack box colliders.
                BoxCollider boxCollider = CreateBoxCollider(bounds);
                _colliderController.AddBoxCollider(boxCollider);
                generatedColliders.Add(boxCollider);
            }
            
            // Fires even when nothing new was created, so listeners must not assume new colliders
            // exist.
            OnCreateCollider.Invoke(_colliderController);
        }

        private HashSet<Collider> CreateMeshColliders(List<Mesh> unityMeshes)
        {
            HashSet<Collider> generatedColliders = new();
            for (int i = 0; i < unityMeshes.Count; i++)
            {
                // The name needs the controller to have a parent transform; a root controller
                // throws here. The flag is true whenever the loop runs, so every mesh skips the
                // size test and gets a MeshCollider.
                Collider col = CreateCollider(unityMeshes[i], $"{_colliderController.transform.parent.name}_Collider_{i}", unityMeshes.Count >= 1);
                // In box mode the mesh colliders still exist but stay disabled, so switching modes
                // can enable them without rebuilding.
                if (_colliderController.Mode == ColliderCreator.ColliderMode.BoxCollider)
                {
                    col.enabled = false;
                }
                    
                generatedColliders.Add(col);
            }

            // append the array of collider for the ColliderController usage
            _colliderController.MeshColliders = generatedColliders;

            return generatedColliders;
        }

        private BoxCollider CreateBoxCollider(Mesh mesh)
        {
            // The box is added to the controller's own GameObject, whose lossy scale decides the
            // sign flip in the overload.
            BoxCollider boxCollider = CreateBoxCollider(mesh, _colliderController.gameObject);

            // if the detailed collider is created, disable the box collider if in mesh mode
            if (_colliderController.HasDetailedColliders && _colliderController.Mode == ColliderCreator.ColliderMode.MeshCollider)
            {
                // The box is only disabled when detailed colliders exist and mesh mode is active;
                // otherwise it remains the active collider.
                boxCollider.enabled = false;
            }

            _colliderController.BoxCollider = boxCollider;

            return boxCollider;
        }

        private List<Mesh> CreateUnityMeshes()
        {
            List<Mesh> resultingMeshes = new();
            
            foreach (InternalMeshCollider meshCollider in _meshColliders)
            {
                // The order of the resulting meshes follows insertion order, which sets the
                // _Collider_{i} suffix.
                resultingMeshes.Add(UnityConverter.ConvertToUnityMesh(meshCollider));
            }

            return resultingMeshes;
        }
        
        /// <summary>
        /// Creates a new collider with the given name within its own GameObject based on either a MeshCollider or a BoxCollider.
        /// Which collider is used is determined by if the resulting bounding box of the mesh is near zero.
        /// </summary>
        /// <param name="unityMesh">The mesh data</param>
        /// <param name="name">The name of the GameObject that will be attached to the scenegraph</param>
        /// <param name="isSubMesh">Indicates whether the mesh is one of several meshes; sub meshes always get a MeshCollider</param>
        private Collider CreateCollider(Mesh unityMesh, string name, bool isSubMesh)
        {
            // create collider gameObject in the scene graph
            var colliderObject = new GameObject(name);
            // The collider is parented before its local transform is reset, so it lines up exactly
            // with the controller.
            colliderObject.transform.parent = _colliderController.transform;

            // match layer of collider and parent
            colliderObject.layer = _colliderController.gameObject.layer;

            Collider collider;
                
            // create a new BoxCollider if the bounding box is too small
            if (IsTooSmallToCalculate(unityMesh, isSubMesh))
            {
                // A convex MeshCollider on near-zero bounds would be degenerate, so a box collider
                // is used instead.
                collider = CreateBoxCollider(unityMesh, colliderObject);
            }
            else
            {
                collider = CreateMeshCollider(unityMesh, colliderObject);
            }

            // notify the corresponding node, if the colliders should be added to the node
            if (_notifyNode)
            {
                // Looks upward from the controller, including the controller's own GameObject, so
                // the nearest NodeScript receives the collider.
                NodeScript node = _colliderController.GetComponentInParent<NodeScript>();
                if (node)
                {
                    node.AddCollider(collider);
                }
            }
            
            // set both attached object and collider object to local 0 coordinates
            SetLocalTransformZero(colliderObject.transform);

            return collider;
        }

        private Collider CreateMeshCollider(Mesh unityMesh, GameObject colliderObject)
        {
            // Both lookups search the parent chain. If either is missing, the mesh keeps the
            // generic name.
            ComponentScript component = _colliderController.GetComponentInParent<ComponentScript>();
            NodeScript node = _colliderController.GetComponentInParent<NodeScript>();

            // name the mesh after its component and node, if both are available
            string meshName = "Collider";
            if (component != null && node != null)
            {
                meshName = $"{component.gameObject.name} -> {node.gameObject.name}";
            }

            MeshCollider meshCollider = colliderObject.AddComponent<MeshCollider>();
            meshCollider.sharedMesh = unityMesh;
            // Renames the shared mesh object, so any other user of the same Mesh sees the new name
            // too.
            meshCollider.sharedMesh.name = meshName;
            // The collider is made convex, which keeps it usable with non-kinematic rigidbodies in
            // Unity.
            meshCollider.convex = true;

            return meshCollider;
        }
        
        private BoxCollider CreateBoxCollider(Mesh unityMesh, GameObject colliderObject)
        {
            // scale bounding box to prevent negative values
            Vector3 size = unityMesh.bounds.size;

            // Lossy scale includes all parent scales, so a mirrored parent gives negative
            // components here.
            Vector3 scale = colliderObject.transform.lossyScale;

            for (int i = 0; i < 3; i++)
            {
                // Example: size (2, 1, 1) with scale (-1, 1, 1) becomes (-2, 1, 1).
                size[i] *= Mathf.Sign(scale[i]);
            }

            BoxCollider boxCollider = colliderObject.AddComponent<BoxCollider>();
            boxCollider.center = unityMesh.bounds.center;
            boxCollider.size = size;

            return boxCollider;
        }

        private static bool IsTooSmallToCalculate(Mesh unityMesh, bool isSubMesh)
        {
            if (isSubMesh)
            {
                // Sub meshes always get a MeshCollider regardless of size.
                return false;
            }

            // true if the point on the corner of the bounding box is nearly the same as it's opposite point
            // computing a convex mesh collider would throw a warning as the triangle is kind of a point (0.0001f distance between vertices)
            // returns true if the distance between the two points is within the defined precision bounds
            return Vector3.Distance(unityMesh.bounds.size, -unityMesh.bounds.size) < _precisionLimit;
        }
        
        private void SetLocalTransformZero(Transform transform)
        {
            transform.localPosition = Vector3.zero;
            transform.localRotation = Quaternion.identity;
            transform.localScale = Vector3.one;
        }
    }
}
