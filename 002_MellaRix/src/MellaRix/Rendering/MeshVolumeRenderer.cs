using System;
using UnityEngine;

namespace MellaRix.Rendering
{
    [RequireComponent(typeof(MeshRenderer))]
    public class MeshVolumeRenderer : MonoBehaviour, IComparable<MeshVolumeRenderer>
    {
        [SerializeField]
        private int _order;

        public int Order { get => _order; set => _order = value; }
        public Material Material { get; private set; }
        public MeshRenderer MeshRenderer { get; private set; }

        void Awake()
        {
            MeshRenderer = GetComponent<MeshRenderer>();
            // Disabled so the regular camera does not draw it; it is drawn only through the volume
            // command buffer.
            MeshRenderer.enabled = false; // don't render in original camera stack
            // Reading .material gives this renderer its own material instance, which the command
            // buffer draws with.
            Material = MeshRenderer.material;
        }

        /// <summary>
        /// Registers the volume renderer.
        /// </summary>
        void OnEnable()
        {
            VolumeRenderingSystem.Instance.RegisterVolumeRenderer(this);
        }

        /// <summary>
        /// Unregisters the volume renderer.
        /// </summary>
        private void OnDisable()
        {
            VolumeRenderingSystem.Instance.UnregisterVolumeRenderer(this);
        }

        /// <summary>
        /// Compares itself to another MeshVolumeRenderer
        /// </summary>
        public int CompareTo(MeshVolumeRenderer other)
        {
            // Lower order sorts first and is drawn first; negative values are allowed, and the
            // default is 0.
            return Order.CompareTo(other.Order); // lower order in front, higher further back, default 0, can be negative
        }
    }
}
