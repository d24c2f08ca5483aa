/*
 * Shows a see-through preview of CAD components and fades it. Initialize picks a precise preview
 * when there is exactly one leaf target; its pre-assigned mesh copies get their own Fade-mode
 * material copies. Otherwise it makes a box preview, which collects the renderers of its prefab.
 * Alpha changes go per material slot through a reused MaterialPropertyBlock, with RGB taken from
 * each material, and the two coroutines also switch the materials between Fade and Opaque. Destroy
 * frees runtime materials and clears Renderers, which most material methods check first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using MellaRix.Ergonomics;
using CAD2VR.UnityExport.ObjectScripts;
using Photon.Pun;
using UnityEngine;

namespace MellaRix.Gizmos
{
    public class Preview : Gizmo
    {
        public List<MeshRenderer> Renderers { get; set; }
        /// <summary>
        /// True only for a single leaf component; it decides whether materials are copied here and
        /// later destroyed.
        /// </summary>
        public bool IsPrecise { get => _isPrecise; protected set => _isPrecise = value; }
        public float AverageIntensity { get; protected set; }
        public float LerpSpeed = 5.0f;

        private bool _isPrecise;
        /// <summary>
        /// Fade progress from 0 up to at least 1 on the last step; both coroutines share it, so
        /// running them at once would mix their progress.
        /// </summary>
        private float _lerpFactor;
        private MaterialPropertyBlock _propertyBlock;

        public override void Initialize(ComponentScript[] targets, Material PreviewMaterial)
        {
            base.Initialize(targets);

            _propertyBlock = new MaterialPropertyBlock();

            IsPrecise = targets.Length == 1 && targets[0].IsLeaf();

            string name = targets != null ? this.Name : "Default";
            gameObject.name = $"Preview [{name}]";
            
            if (IsPrecise)
            {
                InitializePrecise(targets, PreviewMaterial);
            }
            else
            {
                InitializePreviewBox(PreviewMaterial);
            }
        }
		// 初始化创建预览框
        private void InitializePreviewBox(Material PreviewMaterial)
        {
			// 拿到预览盒子上的renderer组件
            Renderers = new List<MeshRenderer>();
            GetComponentsInChildren(Renderers);
        }

        /// <summary>
        /// Initializes this preview instance. The given targets will be added to the preview,
        /// the preview material is the shared material all the materials will derive from.
        /// </summary>
        /// <param name="targets">The ComponentScript of the target.</param>
        /// <param name="PreviewMaterial">The material to derive the shared materiales from.</param>
        private void InitializePrecise(ComponentScript[] targets, Material PreviewMaterial)
        {
            if (Renderers == null)
            {
                Debug.LogError("Please assign renderers to the preview before initializing when creating a precise preview.");
                return;
            }

            AverageIntensity averageIntensityRGB = new AverageIntensity();

            // Each slot gets a Fade-mode copy that keeps the original RGB and takes
            // PreviewMaterial's alpha, e.g. opaque red with a preview alpha of 0.3 becomes red at
            // 0.3; null slots stay null.
            for (int i = 0; i < Renderers.Count; ++i)
            {
                Material[] materials = new Material[Renderers[i].sharedMaterials.Length];
                for (int j = 0; j < Renderers[i].sharedMaterials.Length; ++j)
                {
                    if (Renderers[i].sharedMaterials[j] == null) continue;

                    // Copy rgb from the object
                    Color col = Renderers[i].sharedMaterials[j].color;
                    // Colors are gathered before the alpha is replaced, so AverageIntensity
                    // reflects the original materials.
                    averageIntensityRGB.Add(col);
                    // Make a copy of the shared material first
                    // and set its color and transparency
                    float alpha = PreviewMaterial.color.a;
                    col.a = alpha;
                    materials[j] = new Material(Renderers[i].sharedMaterials[j]);
                    StandardShaderUtility.ChangeRenderingMode(materials[j], StandardShaderUtility.RenderingMode.Fade);
                    materials[j].color = col;
                    materials[j].name = "runtime_Preview_" + Name;
                }
                // After this assignment, reads of sharedMaterials return these copies rather than
                // the source materials.
                Renderers[i].materials = materials;
                Renderers[i].shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
                Renderers[i].receiveShadows = false;
            }
            this.AverageIntensity = averageIntensityRGB.GetAverageIntensityResult();
        }

        public void SetAlpha(float alpha)
        {
            // The materials themselves are untouched; the alpha goes into a per-slot property
            // block that overrides _Color for this renderer only.
            for (int i = 0; i < Renderers.Count; i++)
            {
                for (int j = 0; j < Renderers[i].sharedMaterials.Length; j++)
                {
                    if (Renderers[i].sharedMaterials[j] == null) continue;
                    Color col = Renderers[i].sharedMaterials[j].color;
                    col.a = alpha;
                    this._propertyBlock.SetColor("_Color", col);
                    Renderers[i].SetPropertyBlock(this._propertyBlock, j);
                }
            }
        }
		
        // Sets the shared material of every mesh renderer of this preview.
        public void SetSharedMaterial(Material newMaterial)
		{
            if (Renderers == null)
			{
                // return if materials have already been destroyed
				return;
			}
			
            foreach (var aRenderer in Renderers)
            {
                // The array is copied out, edited and assigned back, because editing the array
                // that sharedMaterials returns does not change the renderer.
                var sharedMaterials = aRenderer.sharedMaterials;
				for(int i = 0; i < sharedMaterials.Length; ++i)
                { 
                    sharedMaterials[i] = newMaterial;
                }
                aRenderer.sharedMaterials = sharedMaterials;
            }
        }
		private void SetMaterialsToTransparent()
		{
			if (Renderers == null) return;

			foreach (var meshRenderer in Renderers)
			{
				foreach (var material in meshRenderer.sharedMaterials)
				{
					if (material == null) continue;
					StandardShaderUtility.ChangeRenderingMode(material, StandardShaderUtility.RenderingMode.Fade);
				}
			}
		}

		private void SetMaterialsToOpaque()
		{
			if (Renderers == null) return;

			foreach (var meshRenderer in Renderers)
			{
				foreach (var material in meshRenderer.sharedMaterials)
				{
					if (material == null) continue;
					StandardShaderUtility.ChangeRenderingMode(material, StandardShaderUtility.RenderingMode.Opaque);
				}
			}
		}

		private void SetMaterialAlphaOpaque(float lerpFactor)
        {
			if (Renderers == null)
			{
				// return if materials have already been destroyed
				return;
			}
	        
			for (int i = 0; i < Renderers.Count; i++)
            {
                if (Renderers[i] == null) continue;
                for (int j = 0; j < Renderers[i].sharedMaterials.Length; j++)
                {
                    if (Renderers[i].sharedMaterials[j] == null) continue;
                    Color col = Renderers[i].sharedMaterials[j].color;
                    // Lerps from the material's own alpha rather than from the last value applied,
                    // e.g. alpha 0.3 with a factor of 0.5 gives 0.65, and a factor of 1 gives 1.
                    col.a = Mathf.Lerp(col.a, 1.0f, lerpFactor);
                    this._propertyBlock.SetColor("_Color", col);
                    Renderers[i].SetPropertyBlock(this._propertyBlock, j);
                }
            }
        }
		private void SetMaterialAlphaTransparent(float alpha)
		{
			if (Renderers == null)
			{
				// return if materials have already been destroyed
				return;
			}
			
			for (int i = 0; i < Renderers.Count; i++)
			{
				if (Renderers[i] == null) continue;
				for (int j = 0; j < Renderers[i].sharedMaterials.Length; j++)
				{
					if (Renderers[i].sharedMaterials[j] == null) continue;
					Color col = Renderers[i].sharedMaterials[j].color;
					col.a = alpha;
					this._propertyBlock.SetColor("_Color", col);
					Renderers[i].SetPropertyBlock(this._propertyBlock, j);
				}
			}
		}

		public IEnumerator LerpToTransparent(float targetAlpha, Action postCoroutineAction = null)
		{
			// Starting at full opacity in Fade mode makes every fade begin at alpha 1.
			SetAlpha(1f);
			SetMaterialsToTransparent();
			_lerpFactor = 0f;
			while (true)
			{
				// With LerpSpeed 5 at 60 frames per second the factor grows by about 0.083 a frame
				// and passes 1 after 12 frames. Mathf.Lerp clamps it, so the last step, applied
				// before the check, lands exactly on targetAlpha.
				_lerpFactor += LerpSpeed * Time.deltaTime;
				float alpha = Mathf.Lerp(1.0f, targetAlpha, _lerpFactor);
				SetMaterialAlphaTransparent(alpha);
			
				if (!(_lerpFactor < 1f)) break;
				yield return null;
			}

			_lerpFactor = 0f;
			postCoroutineAction?.Invoke();
		}

		public IEnumerator LerpToOpaque(Action postCoroutineAction = null)
		{
			_lerpFactor = 0f;
			while (true)
			{
				_lerpFactor += LerpSpeed * Time.deltaTime;
				SetMaterialAlphaOpaque(_lerpFactor);
				if (!(_lerpFactor < 1f)) break;
				yield return null;
			}

			_lerpFactor = 0f;
			// Switching to Opaque only after the loop keeps the rising alpha visible while it
			// runs.
			SetMaterialsToOpaque();
			postCoroutineAction?.Invoke();
		}
		
		public void SetLayer(int layer)
		{
			for (int i = 0; i < Renderers.Count; i++)
			{
				Renderers[i].gameObject.layer = layer;
			}
		}
		
        public override void Destroy()
        {
            if (IsPrecise)
			{
				for (int i = Renderers.Count - 1; i >= 0; i--)
				{
					// Frees the runtime material copies of a precise preview; a box preview skips
					// this because its materials were not copied here.
					Destroy(Renderers[i].sharedMaterial);
				}
			}
			// With Renderers null, SetSharedMaterial, the mode switches and the lerp alpha methods
			// return early.
			Renderers = null;
			base.Destroy();
		}
	}
}
