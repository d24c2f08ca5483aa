using UnityEngine;

namespace MellaRix.Networking
{
    /// <summary>
    /// Returns user data serialized in an objects array
    /// </summary>
    public static class UserDataFactory
    {
        /// <summary>
        /// Element order is [username, colour], which is what User reads back at indices 0 and 1.
        /// </summary>
        public static object[] CreateUserData(string username)
        {
            byte[] outlineColor = NetworkUtility.Serialize(ColorGenerator.GenerateRandomColor());
            return new object[] { username, outlineColor };
        }
    }
}
