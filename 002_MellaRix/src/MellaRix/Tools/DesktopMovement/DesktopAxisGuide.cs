/*
 * Finds the axis handles among this object's children, including inactive ones, and exposes one
 * ModificationHandle per axis, picked by each handle's Type.
 */
using UnityEngine;

namespace MellaRix.Tools.DesktopMovement
{
    public class DesktopAxisGuide : MonoBehaviour
    {
        #region PublicProperties

        public ModificationHandle AxisGuideX { get; protected set; }
        public ModificationHandle AxisGuideY { get; protected set; }
        public ModificationHandle AxisGuideZ { get; protected set; }

        #endregion

        #region PrivateProperties

        private MovementObject _movementObject;

        #endregion

        #region PublicMethods

        /// <summary>
        /// Must run before the AxisGuide properties are read. Until then they stay null, as does
        /// any axis that has no matching child.
        /// </summary>
        public void Initialize(MovementObject movementObject)
        {
            _movementObject = movementObject;
            // Passing true includes inactive children, so handles hidden at call time are still
            // found.
            var handles = GetComponentsInChildren<ModificationHandle>(true);
            // If several children share a Type, the last one returned wins. Handles of type None
            // are ignored.
            foreach (var handle in handles)
            {
                switch (handle.Type)
                {
                    case HandleType.None:
                        break;
                    case HandleType.HandleX:
                        AxisGuideX = handle;
                        break;
                    case HandleType.HandleY:
                        AxisGuideY = handle;
                        break;
                    case HandleType.HandleZ:
                        AxisGuideZ = handle;
                        break;
                }
            }
        }

        #endregion
    }
}
