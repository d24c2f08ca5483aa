/*
 * Gives each axis handle its default color when it starts: Base and Hover renderers without a
 * shared material get the X, Y or Z base material from ToolsMaterialsManager, chosen by Type.
 */
using MellaRix.Tools.Materials;
using UnityEngine;

namespace MellaRix.Tools.DesktopMovement
{
    public class ModificationHandle : MonoBehaviour
    {
        public HandleType Type;

        [Header("Haptic")]
        public MeshCollider Collider;

        [Header("Visual")]
        public MeshRenderer Base;
        public MeshRenderer Hover;

        /// <summary>
        /// Reads the materials manager in Start, so its instance must exist by then.
        /// </summary>
        private void Start()
        {
            var materialX = ToolsMaterialsManager.Instance.BaseX;
            var materialY = ToolsMaterialsManager.Instance.BaseY;
            var materialZ = ToolsMaterialsManager.Instance.BaseZ;

            // Materials already assigned are kept, both renderers get the same material, and other
            // handle types are left unchanged.
            switch (Type)
            {
                case HandleType.HandleX:

                    if (Base.sharedMaterial == null)
                    {
                        Base.sharedMaterial = materialX;
                    }

                    if (Hover.sharedMaterial == null)
                    {
                        Hover.sharedMaterial = materialX;
                    }

                    break;
                case HandleType.HandleY:

                    if (Base.sharedMaterial == null)
                    {
                        Base.sharedMaterial = materialY;
                    }

                    if (Hover.sharedMaterial == null)
                    {
                        Hover.sharedMaterial = materialY;
                    }

                    break;
                case HandleType.HandleZ:

                    if (Base.sharedMaterial == null)
                    {
                        Base.sharedMaterial = materialZ;
                    }

                    if (Hover.sharedMaterial == null)
                    {
                        Hover.sharedMaterial = materialZ;
                    }

                    break;
                default:
                    break;
            }
        }
    }
}
