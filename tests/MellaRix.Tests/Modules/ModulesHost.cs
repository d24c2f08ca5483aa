using System;
using System.Collections.Generic;
using System.Reflection;
using MellaRix.Licensing;
using MellaRix.Module;
using UnityEngine;

namespace MellaRix.Tests.Modules
{
    /// <summary>
    /// The main scene as the player builds it. The modules are licence-gated: <see cref="License"/> begins behind the
    /// check, setting the LicenseManager's private licence state by reflection (test only) as a verified licence
    /// file would leave it, and raising its OnSuccess as the manager does after a verification.
    /// </summary>
    public abstract class ModulesHost : AppHost
    {
        /// <summary>Loads the main scene (Awake only); the caller wires what a prefab would hold, then steps.</summary>
        protected static void LoadMain() => UnityEngine.StandIn.Player.LoadScene(MellaRix.Player.Scenes.Main);

        /// <summary>
        /// The main scene as the player builds it, except that <paramref name="before"/> may put on a manager's object
        /// the components its prefab holds beside it (before the manager's Awake looks for them).
        /// </summary>
        protected static void LoadMain(Action<Type, GameObject> before)
        {
            UnityEngine.StandIn.Player.RegisterScene("main-wired", () =>
            {
                foreach (Type type in MellaRix.Player.Scenes.MainScene())
                {
                    var go = new GameObject(type.Name);
                    before(type, go);
                    go.AddComponent(type);
                }
            });
            UnityEngine.StandIn.Player.LoadScene("main-wired");
        }

        protected static void License(params ModuleID[] modules)
        {
            var manager = (LicenseManager)Singleton<ILicenseManager>.Instance;
            var file = new LicenseFile
            {
                Version = 1,
                License = new LicenseConfiguration_v1
                {
                    LicenseType = LicenseType.Pro, ActiveModules = modules,
                    SupportedFileFormats = new[] { FileFormat.FormatID.XVR }
                }
            };
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.NonPublic;
            typeof(LicenseManager).GetField("_licenseFile", flags).SetValue(manager, file);
            typeof(LicenseManager).GetField("_isFreeVersion", flags).SetValue(manager, false);
            typeof(LicenseManager).GetField("_teldevelLicenseCheck", flags).SetValue(manager, false);
            manager.OnSuccess.Invoke();
        }
    }
}
