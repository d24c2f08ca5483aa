namespace CAD2VR {
    using UnityEngine;

    /// <summary>
    /// Basic 3D node to store local/global transform, name, and parent.
    /// </summary>
    public class NodeBasic {
        /// <summary>
        /// Node Name.
        /// </summary>
        public string Name;
        /// <summary>
        /// Parent object.
        /// </summary>
        public NodeBasic Parent;
        ///<summary>
        /// Position of this transform relative to its parent.
        ///</summary>
        ///<remarks>
        /// This corresponds to the values exposed in the unctionin the Tranform (or RectTransform, in the case of elements inside a canvas) Inspector.
        ///</remarks>
        public Vector3 LocalPosition;
        ///<summary>
        /// The rotation of the transform relative to the transform rotation of the parent.
        ///</summary>
        ///<remarks>
        /// This corresponds to the values exposed in the unctionin the Tranform (or RectTransform, in the case of elements inside a canvas) Inspector.
        ///</remarks>
        public Quaternion LocalRotation;
        ///<summary>
        /// The scale of the transform relative to the parent.
        ///</summary>
        ///<remarks>
        ///A value of 1 means the Transform has the same scale as its parent. A value of 2 means the Transform is twice as large as its parent. A value of 0.5 means the Transform is half the size of its parent.
        ///</remarks>
        public Vector3 LocalScale;
        ///<summary>
        ///Position of the transform in world space.
        ///</summary>
        public Vector3 GlobalPosition;
        ///<summary>
        ///The rotation of the transform in world space.
        ///</summary>
        ///<remarks>
        /// Since they are stored as quaternions internally to avoid the problem of gimbal lock, the exposed values will not always match the ones viewable in the transform inspector. However, directional information is preserved - so a fixed value of the 'up' direction will always give a result that does not change with different representations of rotation when the fixed value is used. To work with Euler angles check eulerAngles. The encapsulation of Euler angle rotations within quaternion rotations ensures that the order of applied rotations always works to properly rotate the transform and avoids the problem of gimbal lock.
        ///</remarks>
        public Quaternion GlobalRotation;
        ///<summary>
        ///The global scale of the object.
        ///</summary>
        public Vector3 GlobalScale;

        /// <summary>
        /// Starts as an identity transform at the origin, with Name and Parent null until assigned.
        /// Global fields are stored values and nothing recomputes them from Parent and the local
        /// fields, so whoever fills a node must keep the two sets consistent.
        /// </summary>
        public NodeBasic() {
            LocalPosition = Vector3.zero;
            LocalRotation = Quaternion.identity;
            // Scale starts at one, not zero, so an untouched node keeps unit size.
            LocalScale = Vector3.one;
            GlobalPosition = Vector3.zero;
            GlobalRotation = Quaternion.identity;
            GlobalScale = Vector3.one;
        }

        public override string ToString() {
            // Rotations print as Euler angles, which are easier to read than quaternion components
            // and print identical rotations the same way.
            return "Lp=" + LocalPosition.ToString() + "/lr=" + LocalRotation.eulerAngles.ToString() + "/ls=" + LocalScale.ToString() +
            "/Gp=" + GlobalPosition.ToString() + "/Gr=" + GlobalRotation.eulerAngles.ToString() + "/Gs=" + GlobalScale.ToString();
        }
    }
}
