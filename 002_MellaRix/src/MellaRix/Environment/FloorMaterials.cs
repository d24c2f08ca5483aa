/*
 * Cycles the floor renderer through an inspector-assigned list of materials, starting from the
 * index saved in the visualization settings. NextMaterial and PreviousMaterial step the index, and
 * UpdateMaterial wraps it into range, applies the material, writes the index back and saves the
 * configuration on every change, including the first call from Start.
 */
using System.Collections.Generic;
using UnityEngine;
using MellaRix.Configuration;

namespace MellaRix.Environment
{
    public class FloorMaterials : MonoBehaviour
    {
        public MeshRenderer Floor;
        public List<Material> Materials;

        private int _floorId;
        private int _currentMaterial;

        void Start()
        {
            _currentMaterial = ConfigManager.Instance.General.Visualization.FloorTextureID;

            // A null or empty list resets the index to 0 before the first update.
            if (Materials == null || Materials.Count == 0 || Materials.Count < _floorId)
            {
                _currentMaterial = 0;
            }

            UpdateMaterial();
        }

        void UpdateMaterial()
        {
            // Wraps at both ends: with 3 materials, PreviousMaterial from 0 goes to 2 and
            // NextMaterial from 2 goes to 0. A stored index that is out of range, such as 7, also
            // lands on 0.
            if (_currentMaterial < 0)
            {
                _currentMaterial = Materials.Count - 1;
            }

            if (_currentMaterial >= Materials.Count)
            {
                _currentMaterial = 0;
            }

            // sharedMaterial replaces the renderer's shared material slot without creating a
            // per-renderer material copy.
            Floor.sharedMaterial = Materials[_currentMaterial];
            ConfigManager.Instance.General.Visualization.FloorTextureID = _currentMaterial;
            ConfigManager.SaveConfig();
        }

        public void NextMaterial()
        {
            _currentMaterial++;
            UpdateMaterial();
        }

        public void PreviousMaterial()
        {
            _currentMaterial--;
            UpdateMaterial();
        }
    }
}
