/*
 * Stores the SkyboxManager passed to Instantiate and otherwise leaves Activate and Deactivate to
 * the CCTool base behaviour.
 */
using UnityEngine;

namespace MellaRix.Tools.Skybox
{
    public class SkyboxTool : CCTool
    {
        SkyboxManager _manager;
        private void Start()
        {
        }

        public void Instantiate(SkyboxManager manager)
        {
            _manager = manager;
        }
        
        public override void Activate()
        {
            base.Activate();
           
        }

        public override void Deactivate()
        {
           base.Deactivate();
        }

    }
}
