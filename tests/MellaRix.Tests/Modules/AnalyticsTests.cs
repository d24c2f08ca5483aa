using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using MellaRix.Analytics;
using MellaRix.Configuration;
using UnityEngine;
using Xunit;

namespace MellaRix.Tests.Modules
{
    public class AnalyticsTests : ModulesHost
    {
        private readonly List<string> _log = new List<string>();

        /// <summary>
        /// The first launch of this machine (no PlayerPrefs); the once-per-process flags of the install and hardware
        /// events and the first-launch answer are cleared by reflection (test only), as a new process starts with them clear.
        /// </summary>
        private void FirstLaunch(bool analytics)
        {
            PlayerPrefs.DeleteAll();
            foreach (var type in new[] { typeof(InstallAnalytics), typeof(HardwareSpecsAnalytics) })
                type.GetField("_initialized", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, false);
            typeof(PlayerPrefsManager).GetField("_isFirstLaunch", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
            Application.logMessageReceivedThreaded += (condition, stack, type) => { lock (_log) _log.Add(condition); };
            LoadMain();
            ConfigManager.Instance.General.Data.Analytics = analytics;
            Frames(3);
        }

        /// <summary>
        /// Raises the config's change event to the analytics manager's handler (the scene's other handlers lack
        /// their inspector-wired parts and throw, which would stop the event before it).
        /// </summary>
        private static void SettingsChanged()
        {
            foreach (var handler in ConfigManager.OnSettingsChanged.GetInvocationList())
                if (handler.Target is AnalyticsManager) handler.DynamicInvoke();
        }

        private IEnumerable<string> Events => _log.Where(l => l.StartsWith("Analytics event "));

        [Fact]
        public void FirstLaunchSendsInstallAndSpecsEventsAndLogsTheBuild()
        {
            FirstLaunch(analytics: true);

            Assert.Contains(Events, e => e.StartsWith("Analytics event Install: Version="));
            Assert.Contains(Events, e => e.StartsWith("Analytics event Specs: GPU="));
            Assert.Contains(_log, l => l.EndsWith(" {Info}    [AnalyticsManager] Analytics Configuration: Development"));
        }

        /// <summary>Analytics off in the config sends nothing; switched on in the settings, the events follow.</summary>
        [Fact]
        public void EventsFollowTheAnalyticsSetting()
        {
            FirstLaunch(analytics: false);
            Assert.Empty(Events);

            ConfigManager.Instance.General.Data.Analytics = true;
            SettingsChanged();
            Assert.Contains(Events, e => e.StartsWith("Analytics event Install:"));

            ConfigManager.Instance.General.Data.Analytics = false;
            SettingsChanged();
            Assert.False(UnityEngine.Analytics.Analytics.enabled);
            Assert.Null(AnalyticsManager.Instance.ToolsAnalytics);
        }
    }
}
