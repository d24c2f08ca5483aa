using System;
using UnityEngine;
using CAD2VR.DataModel.Data.Rendered;
using CAD2VR.DataModel.Data.Modifications;
using MellaRix;

namespace CAD2VR.UnityExport.Factories
{
    /// <summary>
    /// Places a simple red sphere as a marker for each product manufacturing annotation.
    /// </summary>
    public class PMIFactory
    {
        public PMIFactory() { }

        /// <summary>
        /// Create a PMI marker in the unity scene.
        /// </summary>
        /// <param name="pmi">The PMI to create in the unity scene.</param>
        /// <param name="parent">Parent of the PMI.</param>
        /// <returns>Always null.</returns>
        public Transform CreatePMI(InternalPMI pmi, Transform parent)
        {
            try
            {
                CreatePMIObject(pmi, parent);
            }
            catch (Exception e)
            {
                Debug.LogException(e, parent);
                CCLogger.LogError($"Failed to create PMI object");
            }
            return null;
        }

        /// <summary>
        /// Create a PMI marker object in the unity scene.
        /// </summary>
        /// <param name="pmi">Pmi, which gets created.</param>
        /// <param name="parent">Parent in the unity scene.</param>
        private void CreatePMIObject(InternalPMI pmi, Transform parent)
        {
            InternalTransformation transformation = pmi.Transformation;
            Transform pmiTransform = GameObject.CreatePrimitive(PrimitiveType.Sphere).transform;
            pmiTransform.SetParent(parent, false);
            Debug.Log("CreatePMIObjec");
            // Positions are multiplied by 0.001, so 250 input units become 0.25 Unity units.
            pmiTransform.localPosition = UnityConverter.ConvertPosition(transformation.Position, 0.001f, true);
            pmiTransform.localRotation = UnityConverter.ConvertRotation(transformation.Rotation, true);
            // The marker size is fixed; the annotation's own scale is only logged.
            pmiTransform.localScale = new Vector3(0.05f, 0.05f, 0.05f);
            // Reading .material creates a per-renderer material instance, so coloring one marker
            // does not affect others.
            pmiTransform.GetComponent<Renderer>().material.color = Color.red;
            Debug.Log(UnityConverter.ConvertScale(transformation.Scale), pmiTransform);
        }
    }
}
