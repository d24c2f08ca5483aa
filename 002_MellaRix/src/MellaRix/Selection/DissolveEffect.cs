/*
 * Wraps a dissolve material: it writes the noise settings, the dissolve point and the radius into
 * the material's shader properties, and supplies the GPU Perlin noise textures that the shader
 * samples. The constructor stores the material first, then binds the noise textures and copies
 * every serialized field into the material. After that, each setter only needs to rewrite the one
 * property it changes. Changing Seed rebuilds the noise object and rebinds both textures.
 */
using ImprovedPerlinNoise;
using UnityEngine;

namespace MellaRix.Selection
{
    [System.Serializable]
    public class DissolveEffect
    {
        [SerializeField] private float _frequency = 50f;
        [SerializeField] private float _lacunarity = 2f;
        [SerializeField] private float _gain = 0.5f;
        [SerializeField] private Vector3 _dissolvePosition = Vector3.zero;
        [SerializeField] private float _radius = 0.1f;
        private int _seed;
        private GPUPerlinNoise _perlin;
        private Material _dissolveMaterial;

        /// <summary>
        /// Assigning a seed creates a new noise generator and rebinds its textures. The constructor
        /// runs before any seed is assigned, so the first textures are built with seed 0.
        /// </summary>
        public int Seed
        {
            get => _seed;
            set
            {
                _seed = value;
                InitializeNoiseResources();
            }
        }

        public float Frequency
        {
            get => _frequency;
            set
            {
                _frequency = value;
                _dissolveMaterial.SetFloat("_Frequency", Frequency);
            }
        }

        public float Lacunarity
        {
            get => _lacunarity;
            set
            {
                _lacunarity = value;
                _dissolveMaterial.SetFloat("_Lacunarity", Lacunarity);
            }
        }

        public float Gain
        {
            get => _gain;
            set
            {
                _gain = value;
                _dissolveMaterial.SetFloat("_Gain", Gain);
            }
        }

        public Vector3 DissolvePosition
        {
            get => _dissolvePosition;
            set
            {
                _dissolvePosition = value;
                _dissolveMaterial.SetVector("_DissolvePoint", DissolvePosition);
            }
        }

        public float Radius
        {
            get => _radius;
            set
            {
                _radius = value;
                _dissolveMaterial.SetFloat("_Radius", Radius);
            }
        }

        /// <summary>
        /// Alpha is not kept in a field; it is the alpha of the _Emission colour. The setter reads
        /// that colour, replaces only its alpha and writes it back, so RGB is left unchanged.
        /// </summary>
        public float Alpha
        {
            get => DissolveMaterial.GetColor("_Emission").a;
            set
            {
                Color emissionColor = DissolveMaterial.GetColor("_Emission");
                emissionColor.a = value;
                _dissolveMaterial.SetColor("_Emission", emissionColor);
            }
        }
        public Material DissolveMaterial => _dissolveMaterial;

        public DissolveEffect(Material material)
        {
            _dissolveMaterial = material;

            InitializeNoiseResources();
            InitializeMaterialProperties();
        }

        /// <summary>
        /// The 3D noise resources are loaded before binding so that the permutation and gradient
        /// textures exist when they are set on the material.
        /// </summary>
        private void InitializeNoiseResources()
        {
            _perlin = new GPUPerlinNoise(Seed);
            _perlin.LoadResourcesFor3DNoise();
            _dissolveMaterial.SetTexture("_PermTable2D", _perlin.PermutationTable2D);
            _dissolveMaterial.SetTexture("_Gradient3D", _perlin.Gradient3D);
        }

        private void InitializeMaterialProperties()
        {
            _dissolveMaterial.SetFloat("_Frequency", Frequency);
            _dissolveMaterial.SetFloat("_Lacunarity", Lacunarity);
            _dissolveMaterial.SetFloat("_Gain", Gain);
            _dissolveMaterial.SetVector("_DissolvePoint", DissolvePosition);
            _dissolveMaterial.SetFloat("_Radius", Radius);
        }
    }
}
