using System.Reflection;
using MellaRix.Ergonomics;
using MellaRix.Utilities;
using UnityEngine;
using Xunit;

namespace MellaRix.Tests.Modules
{
    public class ReachViewAreaTests : ModulesHost
    {
        private static void Set(object target, string field, object value) =>
            target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);

        /// <summary>
        /// A task on a child of the manager with its effect prefab wired (created inactive, so the task's Awake sees
        /// the field set, as a scene object's serialized field is set before Awake).
        /// </summary>
        private static T Task<T>(Transform parent, string id, System.Action<T> wire) where T : ErgonomicsTask
        {
            var go = new GameObject(id);
            go.SetActive(false);
            go.transform.SetParent(parent);
            T task = go.AddComponent<T>();
            task.Identifier = id;
            wire(task);
            go.SetActive(true);
            return task;
        }

        /// <summary>
        /// The main scene with the ergonomics manager as the scene holds it: its state machine beside it, and its
        /// configuration, reach area and view area tasks (with their effect prefabs) wired into its serialized fields.
        /// </summary>
        private static ErgonomicsSystemManager StartScene()
        {
            LoadMain((type, go) => { if (type == typeof(ErgonomicsSystemManager)) go.AddComponent<CCStateMachine>(); });
            var manager = (ErgonomicsSystemManager)ErgonomicsSystem.Instance;
            // The effect prefabs as assets (loaded through the stand-in's prefab registry, so they never awake).
            UnityEngine.StandIn.Player.RegisterPrefab("Tests/ReachAreaEffect", () =>
            {
                var effect = new GameObject("ReachAreaEffect").AddComponent<ReachAreaEffect>();
                effect.SphereMaterialInner = new Material(Shader.Find("Standard"));
                effect.SphereMaterialOuter = new Material(Shader.Find("Standard"));
                return effect.gameObject;
            });
            UnityEngine.StandIn.Player.RegisterPrefab("Tests/ViewAreaEffect", () =>
            {
                var effect = new GameObject("ViewAreaEffect").AddComponent<ViewAreaEffect>();
                effect.FovStandingPrefab = new GameObject("FovStanding");
                return effect.gameObject;
            });
            var reachPrefab = Resources.Load<GameObject>("Tests/ReachAreaEffect");
            var viewPrefab = Resources.Load<GameObject>("Tests/ViewAreaEffect");
            Set(manager, "_configurationTask", Task<ErgonomicsConfigTask>(manager.transform, "config", t => { }));
            Set(manager, "_reachAreaTask", Task<ReachAreaTask>(manager.transform, "ReachArea", t => t.ReachAreaPrefab = reachPrefab));
            Set(manager, "_viewAreaTask", Task<ViewAreaTask>(manager.transform, "fov", t => t.ViewAreaPrefab = viewPrefab));
            Frames(3);
            return manager;
        }

        [Fact]
        public void ReachAndViewZonesFollowTheHumanModel()
        {
            ErgonomicsSystemManager manager = StartScene();
            HumanModel model = HumanModel.FIFTY_PERCENTILE_MALE;
            manager.ChangeHeight(model);

            manager.ActivateReachAreaTask();
            ReachAreaEffect reach = manager.GetComponentInChildren<ReachAreaEffect>();
            Assert.True(reach.gameObject.activeInHierarchy);
            Assert.Equal(model.ShoulderHeight - 0.05f, reach.transform.position.y, 3);
            Assert.Equal(-model.HeadLength / 3f, reach.transform.position.z, 3);
            Assert.Equal(model.FrontRange - model.BodyDepth / 2, reach.OuterRadius, 4);
            Assert.Equal(reach.OuterRadius - model.HandLength, reach.InnerRadius, 4);
            Assert.Equal(-model.ShoulderWidthBiacromial / 2, reach.transform.Find("LeftZone").localPosition.x, 4);

            manager.ActivateViewAreaTask();
            Assert.False(reach.gameObject.activeInHierarchy);
            ViewAreaEffect view = manager.GetComponentInChildren<ViewAreaEffect>();
            Assert.Equal(model.EyeHeight, view.transform.position.y, 3);

            manager.DeactivateViewAreaTask();
            Assert.False(view.gameObject.activeInHierarchy);
        }

        [Fact]
        public void ReachZoneWithoutHumanModelSitsAtTheHead()
        {
            ErgonomicsSystemManager manager = StartScene();
            Set(manager, "_configuredPosition", new Vector3(1f, 1.7f, 2f));
            Set(manager, "_configuredRotation", Quaternion.Euler(0, 90, 0));

            // No configuration has finished, so there is no human model yet.
            manager.ActivateReachAreaTask();
            ReachAreaEffect reach = manager.GetComponentInChildren<ReachAreaEffect>();
            Assert.True(reach.gameObject.activeInHierarchy);
            Assert.Equal(1.7f, reach.transform.position.y, 3);
            Assert.Equal(1f, reach.transform.position.x, 3);
            Assert.Equal(90f, reach.transform.rotation.eulerAngles.y, 2);
        }
    }
}
