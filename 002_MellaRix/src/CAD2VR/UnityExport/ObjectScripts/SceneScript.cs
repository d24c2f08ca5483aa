using System.Collections.Generic;
using MellaRix;
using MellaRix.Configuration;
using MellaRix.Tools;
using UnityEngine;

namespace CAD2VR.UnityExport.ObjectScripts
{
    /// <summary>
    /// Root object of the imported scene. It holds the assembly trees and places each new one
    /// following the import offset settings.
    /// </summary>
    public class SceneScript : MonoBehaviour, ISceneScript
    {
        private readonly List<AssemblyTreeScript> _assemblies = new List<AssemblyTreeScript>();
        private readonly List<IAssemblyTreeScript> _assemblyInterfaces = new List<IAssemblyTreeScript>();

        /// <summary>The assembly trees, in the order they were added.</summary>
        public List<IAssemblyTreeScript> Assemblies => _assemblyInterfaces;

        /// <summary>The assembly trees already in the scene.</summary>
        public List<AssemblyTreeScript> SceneAssemblys => _assemblies;

        /// <summary>The scaling component, set by it on start.</summary>
        public SceneScaling SceneScaling { get; set; }

        /// <summary>World bounds of all assembly trees (a zero box at the scene when empty).</summary>
        public Bounds CurrentBounds
        {
            get
            {
                var first = true;
                var bounds = new Bounds(transform.position, Vector3.zero);
                foreach (var assembly in _assemblies)
                {
                    if (assembly == null)
                        continue;
                    assembly.RecalculateBounds();
                    if (first)
                        bounds = assembly.Bounds;
                    else
                        bounds.Encapsulate(assembly.Bounds);
                    first = false;
                }
                return bounds;
            }
        }

        public void AddAssembly(AssemblyTreeScript assembly)
        {
            if (assembly == null || _assemblies.Contains(assembly))
                return;
            _assemblies.Add(assembly);
            _assemblyInterfaces.Add(assembly);
        }

        public void RemoveAssembly(AssemblyTreeScript assembly)
        {
            _assemblies.Remove(assembly);
            _assemblyInterfaces.Remove(assembly);
        }

        /// <summary>
        /// Places a new assembly: in front of the camera, or centred on the origin (OriginOffset),
        /// and with its lowest point on the ground plus GroundOffset (ZeroGround / in front of camera).
        /// </summary>
        public void PositioningNewAssembly(AssemblyTreeScript assembly)
        {
            var settings = ConfigManager.Instance.General.OffsetImport;
            assembly.RecalculateBounds();
            var bounds = assembly.Bounds;
            var shift = Vector3.zero;

            var camera = Camera.main;
            if (settings.ImportInFrontOfCamera && camera != null)
            {
                var forward = Vector3.ProjectOnPlane(camera.transform.forward, Vector3.up);
                forward = forward.sqrMagnitude < 1e-6f ? Vector3.forward : forward.normalized;
                var target = camera.transform.position + forward * (bounds.extents.magnitude + 0.5f);
                shift = new Vector3(target.x - bounds.center.x, 0f, target.z - bounds.center.z);
            }
            else if (settings.OriginOffset)
            {
                shift = new Vector3(transform.position.x - bounds.center.x, 0f, transform.position.z - bounds.center.z);
            }

            if (settings.ZeroGround || settings.ImportInFrontOfCamera)
            {
                float.TryParse(settings.GroundOffset, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var groundOffset);
                shift.y = transform.position.y + groundOffset - bounds.min.y;
            }

            assembly.transform.position += shift;
            assembly.RecalculateBounds();
        }
    }
}
