/*
 * Turns both directional lights on or off from the SceneLight config flag. The flag is applied
 * once in Start and again each time the settings change.
 */
using UnityEngine;
using MellaRix.Configuration;

namespace MellaRix.Lighting
{
    public class Lighting : Singleton<Lighting>
    {
        public GameObject ShadowDirectionalLight;
        public GameObject DirectionalLight;

        private void Start()
        {
            // The handler is subscribed first, then called once so the lights match the current
            // config.
            ConfigManager.OnSettingsChanged += SettingsChanged;
            SettingsChanged();
        }

        private void SettingsChanged()
        {
            var sceneLight = ConfigManager.Instance.General.Visualization.SceneLight;
            ShadowDirectionalLight.SetActive(sceneLight);
            DirectionalLight.SetActive(sceneLight);
        }
    }
}
