using System;
using System.Collections.Generic;
using System.Linq;
using CAD2VR.UnityExport.ObjectScripts;

#if CATIACONNECTION

using ProtoBuf;

#endif

using MellaRix.Tools.Isolated;
using MellaRix.Rendering;
using CAD2VR.UnityExport;
using MellaRix.Networking;
using MellaRix.LayerManagement;
using MellaRix.Selection;
using MellaRix.Networking.RoomManagement;
using UnityEngine;
using MellaRix.UI;
using MellaRix.UI.AssemblyTree;

#if CATIACONNECTION
namespace MellaRix
{


    [ProtoContract]
    public class IsolatedCommand : Command
    {
        #region ProtoMembers

        [ProtoMember(1, OverwriteList = true)]
        public List<int> Targets { get; set; }

        [ProtoMember(2)]
        public bool Enabled { get; set; }

        #endregion

        public IsolatedCommand()
        {
        }

        /// <summary>
        /// isolation command
        /// </summary>
        /// <param name="enabled">true isolates the targets, false releases them from isolation</param>
        public IsolatedCommand(List<int> targets, bool enabled)
        {
            Targets = targets;
            Enabled = enabled;
        }

        private List<ComponentScript> GetComponent(List<int> targets)
        {
            List<ComponentScript> _list = new List<ComponentScript>();
            for (int i = 0; i < Targets.Count; i++)
            {
                Transform parent = UnityObjectManager.Instance.GetByID(Targets[i]);
                if (parent == null)
                {
                    continue;
                }
                ComponentScript component = parent.GetComponentScript();
                if (component == null) continue;
                _list.Add(component);
            }
            return _list;
        }

        public override bool Execute()
        {

            DeselectObjects();

            AddComponentsToLayer();

            DeselectObjects();

            return true;
        }

        private void DeselectObjects()
        {
            foreach (var item in new List<ComponentScript>(SelectionManager.Instance.SelectedObjects))
            {
                AssemblyTreeDesktop.Instance.Deselect(item);
                if (SelectionManager.Instance.IsSelected(item))
                {
                    SelectionManager.Instance.DeselectObject(item);
                }
            }
        }

        private void AddComponentsToLayer()
        {
            AssemblyTreeSuppress.Instance.OnSuspensionBy(AssemblyTreeSuppressType.Isolation);

            AddLayerComponent();
        }

        private void AddLayerComponent()
        {
            var components = GetComponent(Targets);

            foreach (var component in components)
            {
                if (component == null) continue;

                if (Enabled)
                {
                    IsolatedComponent(component);
                }
                else
                {
                    DeisolatedComponent(component);
                }

            }
            RefreshVisualEffect();

            AssemblyTreeSuppress.Instance.OnReleaseBy(AssemblyTreeSuppressType.Isolation);

        }

        private void DeisolatedComponent(ComponentScript component)
        {
            if (!IsolatedManager.Instance.IsolatedComponents.Contains(component))
            {
                return;
            }

            IsolatedManager.Instance.IsolatedComponents.Remove(component);

            for (int i = 0; i < component.MeshRenderers.Count; i++)
            {
                if (component.MeshRenderers[i] == null)
                {
                    continue;
                }

                LayerManager.Instance.RemoveLayerRecursive(component.MeshRenderers[i].gameObject, LayerMask.NameToLayer("Isolate"));
            }


        }

        private void IsolatedComponent(ComponentScript component)
        {
            if (IsolatedManager.Instance.IsolatedComponents.Contains(component))
            {
                return;
            }

            IsolatedManager.Instance.IsolatedComponents.Add(component);

            for (int i = 0; i < component.MeshRenderers.Count; i++)
            {
                if (component.MeshRenderers[i] == null)
                {
                    continue;
                }

                LayerManager.Instance.SetLayerRecursive(component.MeshRenderers[i].gameObject, LayerMask.NameToLayer("Isolate"));
            }
        }

        private void RefreshVisualEffect()
        {
            if (IsolatedManager.Instance.IsolatedComponents.Count > 0)
            {
                SetInvisible();
            }
            else
            {
                SetVisible();
            }
        }

        public void SetVisible()
        {
            CameraManager.Instance.SetLayerVisible(LayerMask.NameToLayer("CAD"));
            Physics.IgnoreLayerCollision(LayerMask.NameToLayer("IndexTipLayer"), LayerMask.NameToLayer("CAD"), false);
        }

        private void SetInvisible()
        {
            CameraManager.Instance.SetLayerInvisible(LayerMask.NameToLayer("CAD"));
            Physics.IgnoreLayerCollision(LayerMask.NameToLayer("IndexTipLayer"), LayerMask.NameToLayer("CAD"), true);
        }

        public override bool Undo()
        {
            AssemblyTreeSuppress.Instance.OnSuspensionBy(AssemblyTreeSuppressType.Isolation);

            RemoveLayerComponent();

            return true;
        }

        private void RemoveLayerComponent()
        {

            List<ComponentScript> components = GetComponent(Targets);

            foreach (var component in components)
            {
                if (component == null) continue;
                if (!Enabled)
                {
                    IsolatedComponent(component);
                }
                else
                {
                    DeisolatedComponent(component);
                }
            }

            RefreshVisualEffect();

            AssemblyTreeSuppress.Instance.OnReleaseBy(AssemblyTreeSuppressType.Isolation);
        }

    }
}
#endif
