using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using MellaRix;
using Siccity.GLTFUtility;
using UnityEngine;

namespace CAD2VR.CADImport.HalleImporter
{
    /// <summary>
    /// Shows the static hall (a fixed environment model from the "3D Halle" folder) around the
    /// scene. The model is a glTF/GLB file in that folder or in a Halle.zip there (extracted on
    /// first use); it is loaded as a plain object outside the CAD scene, so tools do not act on it.
    /// </summary>
    public class HalleImporter : Singleton<HalleImporter>
    {
        private GameObject _halle;

        /// <summary>Shows the hall, loading it on first use; logs a warning when no model is found.</summary>
        public void CreatingHale()
        {
            if (_halle != null)
            {
                _halle.SetActive(true);
                return;
            }

            var file = FindModel(IOUtility.CADHalleDirectory);
            if (file == null)
            {
                Debug.LogWarning("No hall model (.glb/.gltf) found in " + IOUtility.CADHalleDirectory);
                return;
            }

            try
            {
                _halle = GLTFLoader.LoadFromFile(file);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                _halle = null;
            }
            if (_halle == null)
                return;
            _halle.name = "Halle";
            _halle.transform.SetParent(transform, false);
        }

        /// <summary>Removes the hall.</summary>
        public void DestroyingHale()
        {
            if (_halle == null)
                return;
            Destroy(_halle);
            _halle = null;
        }

        /// <summary>The first glTF model in the folder, after extracting any zip archive there.</summary>
        private static string FindModel(string folder)
        {
            if (!Directory.Exists(folder))
                return null;
            foreach (var archive in Directory.GetFiles(folder, "*.zip"))
            {
                var target = Path.Combine(folder, Path.GetFileNameWithoutExtension(archive));
                if (Directory.Exists(target))
                    continue;
                try
                {
                    ZipFile.ExtractToDirectory(archive, target);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
            return Directory.GetFiles(folder, "*.*", SearchOption.AllDirectories)
                .Where(f => f.EndsWith(".glb", StringComparison.OrdinalIgnoreCase) || f.EndsWith(".gltf", StringComparison.OrdinalIgnoreCase))
                .OrderBy(f => f, StringComparer.OrdinalIgnoreCase)
                .FirstOrDefault();
        }
    }
}
