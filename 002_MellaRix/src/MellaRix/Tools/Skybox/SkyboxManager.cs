/*
 * On Start, hands this manager to the SkyboxTool found in its own or a child object.
 */
using UnityEngine;

namespace MellaRix.Tools.Skybox
{
    public class SkyboxManager : MonoBehaviour
    {
        private SkyboxTool _tool;

        void Start()
        {
            _tool = GetComponentInChildren<SkyboxTool>();
            _tool.Instantiate(this);
        }
    }
}
