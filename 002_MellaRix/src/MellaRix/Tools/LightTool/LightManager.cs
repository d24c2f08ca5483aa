/*
 * After each successful import, creates a Unity Light object for every light in each imported
 * assembly's internal tree. Each light is parented under its assembly root and tracked in
 * LihgtObjects. The ActivateLightFromFile setting decides whether these objects are active, read
 * in Start and re-applied on settings changes. Clearing the environment destroys them all.
 */
using System.Collections.Generic;
using CAD2VR.DataModel;
using CAD2VR.DataModel.Data.AssemblyTree;
using CAD2VR.DataModel.Data.Modifications;
using CAD2VR.UnityExport;
using CAD2VR.UnityExport.ObjectScripts;
using MellaRix.Configuration;
using MellaRix.Data.Import;
using MellaRix.Rendering;
using UnityEngine;

namespace MellaRix.Tools.LightTool
{
    public class LightManager : MonoBehaviour
    {
        /// <summary>
        /// Reassigned to a fresh list at the start of each import.
        /// </summary>
        public List<GameObject> LihgtObjects = new List<GameObject>();
        /// <summary>
        /// Set only here in the shown code; gates the extra point light added under spot lights.
        /// </summary>
        private bool _isLightingEffect = true;
        private bool _isActivateLightFromFile = true;

        private void Start()
        {
            ModelImportBase.Instance.OnImportSucceed += ImportSucceed;
            ApplicationManager.Instance.OnEnvironmentCleared += EnvironmentCleared;

            _isActivateLightFromFile = ConfigManager.Instance.GeneralImport.ActivateLightFromFile;
            ConfigManager.OnSettingsChanged += SettingsChanged;
        }

        private void SettingsChanged()
        {
            // Acts only when the setting actually changed, so unrelated settings changes do not
            // re-toggle the lights.
            if (_isActivateLightFromFile != ConfigManager.Instance.GeneralImport.ActivateLightFromFile)
            {
                _isActivateLightFromFile = ConfigManager.Instance.GeneralImport.ActivateLightFromFile;

                if (LihgtObjects == null) return;

                if (LihgtObjects.Count <= 0) return;

                foreach (GameObject lightObj in LihgtObjects)
                {
                    lightObj.SetActive(_isActivateLightFromFile);
                }
            }
        }

        private void EnvironmentCleared()
        {
            foreach (GameObject lightObj in LihgtObjects)
            {
                // Destroys each object immediately; Clear then drops the references.
                DestroyImmediate(lightObj);
            }
            LihgtObjects.Clear();
        }

        private void ImportSucceed(ISceneScript scene)
        {
            LihgtObjects = new List<GameObject>();

            SceneFactory factory = DataManager.Instance.GetFactory();
            InternalAssemblyTree iAssemblyTree;

            foreach (IAssemblyTreeScript treeScript in scene.Assemblies)
            {
                // Requires each IAssemblyTreeScript to be an AssemblyTreeScript: otherwise the
                // as-cast yields null and reading AssemblyID throws.
                iAssemblyTree = factory.GetById((treeScript as AssemblyTreeScript).AssemblyID) as InternalAssemblyTree;
                CreatingLight(iAssemblyTree);
            }
        }

        private void CreatingLight(InternalAssemblyTree iAssemblyTree)
        {
            // The assembly root's transform becomes the parent, so the positions below are local
            // to that root.
            var assemlbyRoot = UnityObjectManager.Instance.GetByID(iAssemblyTree.Root.AssemblyID);
            foreach (InternalLight iLight in iAssemblyTree.InternalLight)
            {
                // The name is built from the light type and ID, for example "SpotLight 42".
                GameObject obj = new GameObject(iLight.Type.ToString() + "Light " + iLight.AssemblyID.ToString());
                obj.transform.SetParent(assemlbyRoot);
                LihgtObjects.Add(obj);
                obj.transform.localPosition = iLight.Transformation.GetPosition();
                var internalRotation = iLight.Transformation.GetRotation();
                // Copies the internal rotation component-wise into a UnityEngine.Quaternion.
                obj.transform.localRotation = new Quaternion(internalRotation.x, internalRotation.y, internalRotation.z, internalRotation.w);

                Light l = obj.AddComponent<Light>();
                l.type = iLight.Type;
                // Each RGBA channel is cast to byte, so values above 255 wrap (256 becomes 0).
                l.color = new Color32((byte)iLight.Color.RGBA[0], (byte)iLight.Color.RGBA[1], (byte)iLight.Color.RGBA[2], (byte)iLight.Color.RGBA[3]);
                // SpotAngle is read as a fraction: 0.75 gives (1 - 0.75) * 180 = 45 degrees, and 0
                // gives 180.
                l.spotAngle = (1f - iLight.SpotAngle) * 180.0f;
                l.intensity = iLight.Intensity;
                l.renderMode = LightRenderMode.ForcePixel;
                l.range = iLight.Radius;
                // Uses the CAD layers visible at creation; later visibility changes are not
                // applied here.
                l.cullingMask = (int)CameraManager.Instance.VisibleCADLayers;

                // Spot lights get a child point light at the same spot, with the same color and
                // intensity and a short 0.2 range.
                if (_isLightingEffect && iLight.Type == LightType.Spot)
                {
                    GameObject effect = new GameObject(iLight.Type.ToString() + "Light Effect " + iLight.AssemblyID.ToString());
                    effect.transform.SetParent(obj.transform);
                    effect.transform.localPosition = Vector3.zero;
                    effect.transform.localRotation = Quaternion.identity;

                    var le = effect.AddComponent<Light>();
                    le.type = LightType.Point;
                    le.color = new Color32((byte)iLight.Color.RGBA[0], (byte)iLight.Color.RGBA[1], (byte)iLight.Color.RGBA[2], (byte)iLight.Color.RGBA[3]);
                    le.intensity = iLight.Intensity;
                    le.renderMode = LightRenderMode.ForcePixel;
                    le.range = 0.2f;
                    le.cullingMask = (int)CameraManager.Instance.VisibleCADLayers;
                }

                // Active state follows the setting at creation time.
                obj.SetActive(_isActivateLightFromFile);
            }
        }
    }
}
