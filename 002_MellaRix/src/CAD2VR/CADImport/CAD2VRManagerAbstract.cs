/*
 * When a derived component wakes, appends the Unity data folder's Plugins subfolder to this
 * process's PATH, so later PATH-based lookups also search there.
 */
using System;
using System.IO;
using UnityEngine;


namespace CAD2VR.CADImport
{
    public abstract class CAD2VRManagerAbstract : MonoBehaviour
    {
        protected bool dllFound;

        private void Awake()
        {
            Debug.LogError("Plugin folder to environment variable");
            string PATH = Environment.GetEnvironmentVariable("PATH");
            Debug.Log(Application.dataPath);
            string folder = Application.dataPath + Path.DirectorySeparatorChar + "Plugins";
            if (PATH != null)
            {
                // This is a substring test, so any PATH text already containing the folder also
                // prevents a second append.
                if (!PATH.Contains(folder))
                {
                    Environment.SetEnvironmentVariable("PATH", PATH + Path.PathSeparator + folder);
                }
            }
        }
    }
}
