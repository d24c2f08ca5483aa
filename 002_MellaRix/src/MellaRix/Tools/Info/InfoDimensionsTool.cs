/*
 * Shows dimension information for each top-level selected component while active. Selection
 * events, and Active for the current selection, create one CreateLineMeshBounds per component,
 * keyed by AssemblyID. Deselection, Deactive, a cleared environment or a switch between desktop
 * and XR mode remove them. Instantiate must run first, because Active and Deactive return while no
 * manager is set.
 */
using System.Collections.Generic;
using CAD2VR.UnityExport.ObjectScripts;
using MellaRix.XRMode;
using UnityEngine;

namespace MellaRix.Tools.Info
{
    public class InfoDimensionsTool : MonoBehaviour
    {
        private ComponentInfoManager _manager;
        public bool IsActive { get; protected set; }

        /// <summary>
        /// Maps AssemblyID to its info object; an entry may hold a destroyed object, which is
        /// treated as missing.
        /// </summary>
        private Dictionary<int, CreateLineMeshBounds> _infoComponents = new Dictionary<int, CreateLineMeshBounds>();

        public void Instantiate(ComponentInfoManager manager)
        {
            _manager = manager;

            _infoComponents = new Dictionary<int, CreateLineMeshBounds>();

            MellaRix.Selection.SelectionManager.Instance.OnSelect += x => { InstantiateComponentTools(x); };

            MellaRix.Selection.SelectionManager.Instance.OnDeselect +=
                x => { RemoveComponentTools(x.AssemblyID); };

            ApplicationManager.Instance.OnEnvironmentCleared += EnvironmentCleared;
            
            XRManager.Instance.OnSwitchToDesktopMode += () =>
            {
                Deactive();
            };
            XRManager.Instance.OnSwitchToXRMode += () =>
            {
                Deactive();
            };
        }

        private void EnvironmentCleared()
        {
            // Keys are copied into a list first because RemoveComponentTools removes dictionary
            // entries while the loop runs.
            foreach (var assemblyID in new List<int>(_infoComponents.Keys))
            {
                RemoveComponentTools(assemblyID);
            }
            _infoComponents = new Dictionary<int, CreateLineMeshBounds>();
        }

        public void Active()
        {
            if (_manager == null)
                return;
            
            if (IsActive)
                return;

            IsActive = true;

            MellaRix.Selection.SelectionManager.Instance.ForEach(x => InstantiateComponentTools(x));
        }

        public void Deactive()
        {
            if (_manager == null)
                return;
            
                        
            MellaRix.Selection.SelectionManager.Instance.ForEach(x => RemoveComponentTools(x.AssemblyID));

            IsActive = false;
        }
        
        private void InstantiateComponentTools(ComponentScript component)
        {
            if (!IsActive)
                return;

            // Only components that are selected and have no selected parent get info, so a
            // selected assembly shows one box rather than one per child.
            if (!MellaRix.Selection.SelectionManager.Instance.IsSelected(component))
                return;

            if (MellaRix.Selection.SelectionManager.Instance.IsParentSelected(component))
                return;

            if (_infoComponents.ContainsKey(component.AssemblyID))
            {
                // A destroyed Unity object compares equal to null, so such an entry is removed and
                // rebuilt; a live entry means this component already has info.
                if (_infoComponents[component.AssemblyID] == null)
                {
                    RemoveComponentTools(component.AssemblyID);
                }
                else
                {
                    return;
                }
            }

            var obj = Instantiate(Resources.Load("CreateLineMeshBounds")) as GameObject;
            obj.transform.SetParent(transform);

            var createLineMeshBounds = obj.GetComponent<CreateLineMeshBounds>();
            createLineMeshBounds.Activate(component);

            _infoComponents.Add(component.AssemblyID, createLineMeshBounds);
        }
        
        private void RemoveComponentTools(int assemblyID)
        {
            if (_infoComponents == null)
                return;

            if (_infoComponents.Count <= 0)
                return;

            if (_infoComponents.ContainsKey(assemblyID))
            {
                if (_infoComponents[assemblyID] != null)
                {
                    var createLineMeshBounds = _infoComponents[assemblyID];

                    createLineMeshBounds.Deactivate();
                    Destroy(createLineMeshBounds.gameObject);
                }

                // The key is removed even when its object was already destroyed.
                _infoComponents.Remove(assemblyID);
            }
        }
    }
}
