using System;
using System.IO;
using MellaRix.Configuration;
using CAD2VR.UnityExport.ObjectScripts;
using MellaRix.Module;
using MellaRix.Moduls.MTM;
using MellaRix.Tools.Grab;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

namespace MellaRix.Tests.Modules
{
    public class MtmTests : ModulesHost
    {
        private static string MtmDir => Path.Combine(AppRoot, "MTM");

        /// <summary>
        /// Loads the main scene with the MTM manager wired as its prefab holds it: the report tool as a child, the
        /// human, grab and graspable trackers on the manager's object.
        /// </summary>
        private static MTMManager StartMtm(params ModuleID[] modules)
        {
            if (Directory.Exists(MtmDir)) Directory.Delete(MtmDir, true);
            LoadMain();
            MTMManager manager = MTMManager.Instance;
            new GameObject("MTMTool").AddComponent<MTMTool>().transform.SetParent(manager.transform);
            manager.МТМHumanTracking = manager.gameObject.AddComponent<МТМHumanTracking>();
            manager.МТМHumanTracking.HumanTrackingPause = 0.001f;
            manager.МТМGrabTracking = manager.gameObject.AddComponent<MTMGrabTrackingHands>();
            manager.МТМGraspableTracking = manager.gameObject.AddComponent<MTMGraspableTrackingHands>();
            Frames(3);
            License(modules);
            return manager;
        }

        [Fact]
        public void TrackedWalkAndGrabBecomeRecordsOfTheSavedReport()
        {
            MTMManager manager = StartMtm(ModuleID.MTM);
            // The tracker looks every HumanTrackingPause seconds of real time (5 s as the scene holds it): a short pause.
            manager.МТМHumanTracking.HumanTrackingPause = 0.01f;
            manager.StartModul();
            Assert.True(manager.МТМHumanTracking.IsHumanTrackingEnable);

            Transform head = VRCamera.Instance.Camera.transform;
            head.position += new Vector3(0f, 0f, 2f);
            for (int i = 0; i < 3; i++)
            {
                System.Threading.Thread.Sleep(20);
                Frames(1);
            }
            var part = new GameObject("Bracket").AddComponent<ComponentScript>();
            GrabToolManager.Instance.OnGrabComponent(part, false);
            manager.ReportSave();

            string report = Assert.Single(Directory.GetFiles(MtmDir, "MTM_Report-_*.json"));
            JObject json = JObject.Parse(File.ReadAllText(report));
            Assert.Equal(2, (int)json["version"]);
            JToken walk = Assert.Single(json["c1"]["c11"]);
            Assert.Equal(2f, (float)walk["distance"], 3);
            Assert.Equal(2, (int)walk["steps"]);
            Assert.Equal("Bracket", (string)Assert.Single(json["obj"])["objectName"]);
            // A grasped part carries no risk flag of its own.
            Assert.False((bool)json["obj"][0]["vibrating"]);
            Assert.Equal("right", (string)Assert.Single(json["c2"]["c21"])["side"]);
            Assert.False(manager.МТМHumanTracking.IsHumanTrackingEnable);
        }

        /// <summary>
        /// With mailing on in the MTM settings, the saved report goes to the configured SMTP server (here a listener on
        /// 127.0.0.1). The code connects with STARTTLS required, so the exchange ends at the TLS upgrade.
        /// </summary>
        [Fact]
        public void SavedReportIsMailedToTheConfiguredServer()
        {
            using var smtp = new SmtpListener();
            MTMManager manager = StartMtm(ModuleID.MTM);
            MTMConfig settings = ConfigManager.Instance.MTM;
            settings.ByЕmail = true;
            settings.ToЕmail = "planner@example.test";
            settings.SmtpServer = "127.0.0.1";
            settings.SmtpPort = smtp.Port;

            manager.StartModul();
            manager.ReportSave();

            Assert.True(smtp.Session.Wait(TimeSpan.FromSeconds(10)));
            Assert.StartsWith("EHLO ", smtp.Commands[0]);
            Assert.Equal("STARTTLS", smtp.Commands[1]);
            Assert.Single(Directory.GetFiles(MtmDir, "MTM_Report-_*.json"));
        }

        /// <summary>Mailing off, no recipient, or a report file that is gone: no connection is made.</summary>
        [Fact]
        public void NoMailWithoutTheFlagTheRecipientOrTheFile()
        {
            using var smtp = new SmtpListener();
            StartMtm();
            MTMConfig settings = ConfigManager.Instance.MTM;
            settings.SmtpServer = "127.0.0.1";
            settings.SmtpPort = smtp.Port;
            string report = Path.Combine(AppRoot, "j15_report.json");
            File.WriteAllText(report, "{}");

            settings.ByЕmail = false;
            settings.ToЕmail = "planner@example.test";
            Email.EmailSenderManager.Instance.OnSendEmail(report);
            settings.ByЕmail = true;
            settings.ToЕmail = "";
            Email.EmailSenderManager.Instance.OnSendEmail(report);
            settings.ToЕmail = "planner@example.test";
            File.Delete(report);
            Email.EmailSenderManager.Instance.OnSendEmail(report);

            Assert.False(smtp.Session.Wait(200));
            Assert.Empty(smtp.Commands);
        }
    }
}
