using System;
using System.IO;
using System.Reflection;
using MellaRix.Configuration;
using MellaRix.UI;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Scenes = MellaRix.Player.Scenes;

namespace MellaRix.Tests.Start
{
    /// <summary>
    /// The start of the program for the tests of the start: each test is a new start, so the config is read again
    /// (its static cache and listeners begin empty, as in a new process); the main scene is built as the player
    /// builds it, with the main menus, lights, XR origin and tree view that the scene's inspector wires.
    /// </summary>
    public abstract class StartHost : AppHost
    {
        protected static string ConfigFile => Path.Combine(AppRoot, "Config", "config.json");

        protected StartHost()
        {
            NewProgramStart();
        }

        public override void Dispose()
        {
            base.Dispose();
            ForgetStatics();
        }

        /// <summary>What a new process begins without: the config read, its listeners, PUN's offline room.</summary>
        private static void ForgetStatics()
        {
            typeof(ConfigManager).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            ConfigManager.OnSettingsChanged = () => { };
            KeepAnnounceOnThisMachine();
            Photon.Pun.PhotonNetwork.OfflineMode = false;
        }

        /// <summary>A new start of the program (the app's folders are kept).</summary>
        protected static void NewProgramStart()
        {
            ForgetStatics();
            UnityEngine.StandIn.Player.Reset(forgetRegistrations: true);
            Scenes.Register();
            UnityEngine.StandIn.Player.RegisterScene(Scenes.Main, () =>
            {
                foreach (Type type in Scenes.MainScene()) new GameObject(type.Name).AddComponent(type);
                WireMainMenus(UnityEngine.Object.FindObjectOfType<MainMenuManager>());
                // The scene's two lights, which the lighting switches with the settings.
                var lighting = UnityEngine.Object.FindObjectOfType<MellaRix.Lighting.Lighting>();
                lighting.ShadowDirectionalLight = new GameObject("ShadowDirectionalLight");
                lighting.DirectionalLight = new GameObject("DirectionalLight");
                // The XR origin that holds the VR camera under its floor offset.
                var rig = new GameObject("XR Origin").AddComponent<UnityEngine.XR.Interaction.Toolkit.XRRig>();
                rig.cameraFloorOffsetObject = new GameObject("Camera Floor Offset Object");
                rig.cameraFloorOffsetObject.transform.SetParent(rig.transform, false);
                Singleton<MainCamera<VRCamera>>.Instance.transform.SetParent(rig.cameraFloorOffsetObject.transform, false);
                // The desktop assembly tree's view.
                AssemblyTreeDesktop.Instance.treeView = new GameObject("TreeView", typeof(RectTransform)).AddComponent<CCAssemblyTreeView>();
            });
        }

        /// <summary>
        /// What the main scene's inspector wires into <see cref="MainMenuManager"/>: a VR main menu, and a desktop main
        /// menu with a bar and a screen that holds the progress page and the welcome page (with its texts and buttons).
        /// </summary>
        private static void WireMainMenus(MainMenuManager manager)
        {
            MenuScreen screen = MainMenus.Wire(manager);
            WelcomeGreeting welcome = Child<WelcomeGreeting>(screen.transform);
            welcome.PagesType = ScreenPages.WelcomeGreeting;
            welcome.Headline = Child<TextMeshProUGUI>(welcome.transform);
            welcome.Subline = Child<TextMeshProUGUI>(welcome.transform);
            welcome.Version = Child<TextMeshProUGUI>(welcome.transform);
            welcome.Button = Child<Button>(welcome.transform);
            Child<TextMeshProUGUI>(welcome.Button.transform);
            welcome.Session = new GameObject("Session", typeof(RectTransform));
            welcome.Session.transform.SetParent(welcome.transform, false);
            welcome.NewSession = Child<TextMeshProUGUI>(welcome.transform);
            welcome.NewSessionButton = Child<Button>(welcome.transform);
            welcome.LastSession = Child<TextMeshProUGUI>(welcome.transform);
            welcome.LastSessionButton = Child<Button>(welcome.transform);
        }

        private static T Child<T>(Transform parent) where T : Component => MainMenus.Child<T>(parent);
    }
}
