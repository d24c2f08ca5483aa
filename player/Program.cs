using System;
using System.Linq;
using MellaRix.Licensing;
using UnityEngine;
using UnityEngine.StandIn;

namespace MellaRix.Player
{
    /// <summary>
    /// The start of the program: plays the part of the Unity host. It registers the two scenes, loads the first
    /// one (the licence scene, or the main scene with <c>--scene main</c>, as the editor plays the open scene) and
    /// runs frames until the app calls <c>Application.Quit()</c>.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            int sceneArg = Array.IndexOf(args, "--scene");
            string first = sceneArg >= 0 && sceneArg + 1 < args.Length ? args[sceneArg + 1] : Scenes.License;
            Scenes.Register();
            UnityEngine.StandIn.Player.LoadScene(first);
            return UnityEngine.StandIn.Player.Run();
        }
    }

    /// <summary>
    /// The builders of the scenes: one GameObject per root MonoBehaviour that the code expects in the scene. No
    /// scene or prefab content is written: inspector-wired fields stay null unless the code fills them.
    /// </summary>
    public static class Scenes
    {
        public const string License = "license";
        public const string Main = "main";

        /// <summary>The objects of the licence dialog's flow.</summary>
        private static readonly Type[] LicenseScene =
        {
            typeof(Configuration.ConfigManager), typeof(Localization.LocalizationManager),
            typeof(TELDEVEL.TeldevelLicenseManager.TeldevelLicenseManager), typeof(LicenseManager), typeof(LicenseVerificationDialog),
        };

        public static void Register()
        {
            UnityEngine.StandIn.Player.RegisterScene(License, () => Build(LicenseScene));
            UnityEngine.StandIn.Player.RegisterScene(Main, () => Build(MainScene()));
        }

        /// <summary>
        /// Every manager that the code reaches through <c>Singleton&lt;T&gt;.Instance</c>: each concrete subclass of
        /// <c>Singleton&lt;T&gt;</c>, but never <see cref="ProxyLicenseManager"/>, which the host does not place.
        /// </summary>
        public static Type[] MainScene()
        {
            return typeof(LicenseManager).Assembly.GetTypes()
                .Where(t => !t.IsAbstract && !t.IsGenericType && t != typeof(ProxyLicenseManager) && IsSingleton(t))
                .OrderBy(t => t.FullName, StringComparer.Ordinal)
                .ToArray();
        }

        private static bool IsSingleton(Type t)
        {
            for (Type b = t.BaseType; b != null; b = b.BaseType)
            {
                if (b.IsGenericType && b.GetGenericTypeDefinition() == typeof(Singleton<>)) return true;
            }
            return false;
        }

        /// <summary>Creates one GameObject per type, unless an object of that type was kept from an earlier scene.</summary>
        private static void Build(Type[] types)
        {
            foreach (Type type in types)
            {
                if (UnityEngine.Object.FindObjectOfType(type) != null) continue;
                new GameObject(type.Name).AddComponent(type);
            }
        }
    }
}
