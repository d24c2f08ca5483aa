using UnityEngine;

namespace MellaRix.Transformations
{
    public static class RigidbodyUtility
    {
        public static Vector3 CenterOfMass(this Rigidbody rigidbody, Space space)
        {
            switch (space)
            {
                case Space.World:
                    return rigidbody.worldCenterOfMass;
                case Space.Self:
                    return rigidbody.centerOfMass;
            }

            // Only reached for a Space value outside World and Self.
            return Vector3.zero;
        }

        /// <summary>
        /// Returns the calculated center of mass for a certain solved position and rotation.
        /// The rigidbody values are not overwritten as opposed to GetSolvedWorldCenterOfMass.
        /// </summary>
        /// <param name="rigidbody"></param>
        /// <param name="solvedPos"></param>
        /// <param name="solvedRot"></param>
        /// <returns></returns>
        public static Vector3 GetSolvedCenterOfMass(this Rigidbody rigidbody, Vector3 solvedPos, Quaternion solvedRot, Vector3 scale)
        {
            var currentCenterOfMass = rigidbody.centerOfMass;
            
            // The centre of mass is given in the rigidbody's local space, so it is rotated and
            // scaled by the solved pose before being offset from the solved position.
            var solvedMatrix =  Matrix4x4.TRS(solvedPos, solvedRot, scale);

            // Example: solvedPos (1,0,0), no rotation, scale 2 and centre of mass (0,1,0) give
            // (1,2,0).
            return solvedPos + solvedMatrix.MultiplyVector(currentCenterOfMass);
        }
        
        
    }
}
