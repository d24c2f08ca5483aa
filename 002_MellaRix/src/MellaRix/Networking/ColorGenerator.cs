using System.Security.Cryptography;
using System.Text;
using UnityEngine;

namespace MellaRix.Networking
{
    /// <summary>
    /// This class will return a color that depends on the user name
    /// If no user name is set, the color will be a dark blue
    /// </summary>
    public static class ColorGenerator
    {
        //return a unique color depending on the user name
        public static Color GenerateRandomColor()
        {
            // The value holds the user name. The same name always yields the same colour, because
            // MD5 is deterministic.
            string password = Singleton<PlayerPrefsManager>.Instance.GetUserName();
            if (password == "")
            {
                // A fallback when the user name is empty.
                return new Color32(0, 104, 175, 255); //dark blue color;
            }

            return CreateColor(ComputeHash(password));
        }

        private static Color CreateColor(byte[] hash)
        {
            // The first three hash bytes become RGB with full opacity, so different names can
            // still collide.
            return new Color32
            {
                r = hash[0],
                g = hash[1],
                b = hash[2],
                a = 255
            };
        }

        private static byte[] ComputeHash(string value)
        {
            using (var hashAlgorithm = new MD5CryptoServiceProvider())
            {
                return hashAlgorithm.ComputeHash(Encoding.UTF8.GetBytes(value));
            }
        }
    }
}
