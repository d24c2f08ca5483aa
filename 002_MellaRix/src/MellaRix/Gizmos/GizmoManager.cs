/*
 * Creates preview, bounding-box and rotation gizmos for CAD components given as ComponentScript.
 * Awake loads three prefabs from Resources once. Each factory method instantiates one of them, or
 * a mesh copy, and hands the targets to the gizmo's Initialize. A leaf component gets a copy of
 * its own mesh hierarchy with DefaultPreviewMaterial. Nodes and multiple targets get a box prefab
 * placed and scaled to their bounds, with PreviewBoxMaterial.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using ObjectScripts = CAD2VR.UnityExport.ObjectScripts;

namespace MellaRix.Gizmos
{	
	public class GizmoManager : Singleton<GizmoManager>
	{
		[Tooltip("The Material to use for the previews by default")]
		public Material DefaultPreviewMaterial;

		public Material PreviewBoxMaterial;  // 在盒子上使用的材料，初始化时传入

		private GameObject PreviewObjectPrefab;  // 预制的系统自动生成的盒子的外形
		private GameObject BoundingBoxPrefab;	// 手柄的外观
		private GameObject RotationGizmoPrefab;	// 旋转手柄的外观

		void Awake()
		{
			base.Awake();
			PreviewObjectPrefab = (GameObject)Resources.Load("Prefabs/PreviewObject");
			BoundingBoxPrefab = (GameObject)Resources.Load("Prefabs/BoundingBox");
			RotationGizmoPrefab = (GameObject)Resources.Load("Prefabs/RotationGizmo");
		}

		public BoundingBox CreateBoundingBox(params ObjectScripts.ComponentScript[] originals)
		{
			GameObject boxObject = Instantiate(BoundingBoxPrefab);
			BoundingBox boundingBox = boxObject.GetComponent<BoundingBox>();
			boundingBox.Initialize(originals);
			return boundingBox;
		}

		public RotationGizmo CreateRotationGizmo(params ObjectScripts.ComponentScript[] originals)
		{
			GameObject rotationGizmoObject = Instantiate(RotationGizmoPrefab);
			RotationGizmo rotationGizmo = rotationGizmoObject.GetComponent<RotationGizmo>();
			rotationGizmo.Initialize(originals);
			return rotationGizmo;
		}

		/// <summary>
		/// Needs at least one original, since the box is sized from the union of their bounds.
		/// </summary>
		public Preview CreateMultiTargetPreview(ObjectScripts.ComponentScript[] originals)
		{
			// This is a multitarget preview (Preview Box)
			Bounds? optionalBounds = null;
			for (int i = 0; i < originals.Length; ++i)
			{
				ObjectScripts.ComponentScript obj = originals[i];
				obj.RecalculateBounds();

				// The first component seeds the bounds and each later one is encapsulated; e.g.
				// boxes spanning x 0..1 and x 2..3 merge into center x 1.5, size x 3.
				if (optionalBounds == null)
				{
					optionalBounds = obj.Bounds;
				}
				else
				{
					Bounds bounds = optionalBounds.Value;
					bounds.Encapsulate(obj.Bounds);
					optionalBounds = bounds;
				}
			}

			GameObject previewObject = Instantiate(PreviewObjectPrefab);
			previewObject.transform.position = optionalBounds.Value.center;
			previewObject.transform.localScale = optionalBounds.Value.size;

			var preview = previewObject.GetComponent<Preview>();
			preview.Initialize(originals,PreviewBoxMaterial);

			return preview;
		}

		public Preview CreateLeafPreview(ObjectScripts.ComponentScript original)
		{
			// We need to make sure the bounds are up to date
			original.RecalculateBounds();

			List<MeshRenderer> renderers;
			GameObject obj = Copy(original, out renderers);

			// Renderers must be set before Initialize, because a precise preview converts their
			// materials during initialization.
			Preview preview = obj.AddComponent<Preview>();
			preview.Renderers = renderers;
			preview.Initialize(new[] { original }, DefaultPreviewMaterial);
			return preview;
		}

		public Preview CreateNodePreview(ObjectScripts.ComponentScript original)
		{
			// We need to make sure the bounds are up to date
			original.RecalculateBounds();

			GameObject previewObject = Instantiate(PreviewObjectPrefab);
			previewObject.transform.position = original.Bounds.center;
			previewObject.transform.localScale = original.Bounds.size;
			
			
			var preview = previewObject.GetComponent<Preview>();
			preview.Initialize(new[] { original }, PreviewBoxMaterial);
			return preview;
		}

		// 创建预览框
		public Preview CreatePreview(ObjectScripts.ComponentScript original)
		{
            original.RecalculateBounds();

            GameObject obj;
            List<MeshRenderer> renderers = null;
            if (original != null && original.IsLeaf())
            {
                obj = Copy(original, out renderers);
            }
            else
            {
                obj = Instantiate(PreviewObjectPrefab);
                if (original != null)
                {
                    obj.transform.position = original.Bounds.center;
                    // Scaling by 1.001 puts the box faces just outside the bounds, e.g. a size of
                    // 2 becomes 2.002.
                    obj.transform.localScale = original.Bounds.size*1.001f;
                }
            }
            // A prefab instance already holds a Preview; a mesh copy gets one added.
            Preview preview = obj.GetComponent<Preview>();
            if (preview == null) preview = obj.AddComponent<Preview>();
            if (original != null && original.IsLeaf())
            {
                preview.Renderers = renderers;
				// 初始化，使用renderer的材料
                preview.Initialize(new[] { original }, DefaultPreviewMaterial);
            }
            else
            {
                preview.Initialize(new[] { original }, PreviewBoxMaterial);
            }
            return preview;
		}

		private GameObject Copy(ObjectScripts.ComponentScript original, out List<MeshRenderer> renderers)
		{
			// Builds a standalone copy of the component's mesh hierarchy and collects every copied
			// MeshRenderer into renderers, in traversal order.
			renderers = new List<MeshRenderer>(original.MeshRenderers.Count);
			GameObject copy = CopyRecursive(original.transform, null, ref renderers);

            // Match the original exactly
            copy.transform.position = original.transform.position;
            copy.transform.rotation = original.transform.rotation;
            // The copy has no parent, so its local scale takes the original's world scale to match
            // its size in the scene.
            copy.transform.localScale = original.transform.lossyScale;

            return copy;
		}

		// 创建的时候不直接复制脚本
		private GameObject CopyRecursive(Transform t, Transform parent, ref List<MeshRenderer> renderers)
		{
			// An object with a TextMeshPro is skipped together with its whole subtree.
			if (t.GetComponent<TextMeshPro>() != null) return null;
			
			var meshRenderer = t.GetComponent<MeshRenderer>();
			var meshFilter = t.GetComponent<MeshFilter>();
			GameObject copy;

			// If we have a mesh renderer and a mesh filter copy both
			// both are required anyway
			if (meshFilter != null && meshRenderer != null)
			{
				copy = new GameObject(t.name);

				var meshCopyFilter = copy.AddComponent<MeshFilter>();
				var meshCopyRenderer = copy.AddComponent<MeshRenderer>();

				// Mesh and materials are shared by reference; Preview later replaces the materials
				// of precise previews with its own copies.
				meshCopyFilter.sharedMesh = meshFilter.sharedMesh;
				meshCopyRenderer.sharedMaterials = meshRenderer.sharedMaterials;
				
				renderers.Add(meshCopyRenderer);
			}
			else
			{
				// If neither are available check if there are any children with mesh renderers
				// and copy them
				if (t.childCount == 0) return null;
				// Copy the Gameobject
				copy = new GameObject(t.name);
			}
			// Set the parent if a new parent was specified
			if (parent != null)
			{
				// SetParent keeps the world pose by default, but the local values are overwritten
				// right after, so the copy ends up with the original's local transform.
				copy.transform.SetParent(parent);
			}

			// Do not forget to copy the transform of the object relative to its parent.
			copy.transform.localPosition = t.localPosition;
			copy.transform.localRotation = t.localRotation;
			copy.transform.localScale = t.localScale;
            // Copies go to the Default layer whatever the source layer is.
            copy.layer = LayerMask.NameToLayer("Default");
			
			foreach (Transform child in t)
			{
				// Children that return null are not added; a node whose children all return null
				// still remains as an empty object.
				CopyRecursive(child, copy.transform, ref renderers);	
			}

			return copy;
		}
	}
}
