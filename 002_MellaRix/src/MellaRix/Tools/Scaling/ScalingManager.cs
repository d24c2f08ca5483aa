using System;
using MellaRix.Selection;
using UnityEngine;

namespace MellaRix.Tools.Scaling
{
    /// <summary>
    /// Owns the scaling tool: says whether the selection can be scaled, switches the tool on and
    /// off (telling the listeners, which suppress other editing while it runs) and holds the size
    /// limits in millimetres that the tool and its panel keep to.
    /// </summary>
    public class ScalingManager : Singleton<ScalingManager>
    {
        [SerializeField, Tooltip("Smallest size of an axis in mm.")]
        private float _minScalingLimit = 1f;

        [SerializeField, Tooltip("Largest size of an axis in mm.")]
        private float _maxScalingLimit = 100000f;

        /// <summary>Raised with true when the scaling tool starts and false when it ends.</summary>
        public Action<bool> OnScalingEnable = (x) => { };

        private ScalingTool _scalingTool;

        public float MinScalingLimit => _minScalingLimit;

        public float MaxScalingLimit => _maxScalingLimit;

        private void Start()
        {
            GetScalingTool();
        }

        /// <summary>
        /// The scaling tool below this manager; made (and handed this manager) the first time it is
        /// asked for when the scene holds none.
        /// </summary>
        public ScalingTool GetScalingTool()
        {
            if (_scalingTool != null) return _scalingTool;

            ScalingTool tool = GetComponentInChildren<ScalingTool>(true);
            if (tool == null)
            {
                GameObject toolObject = new GameObject("ScalingTool");
                toolObject.transform.SetParent(transform, false);
                tool = toolObject.AddComponent<ScalingTool>();
            }
            // Set before Instantiate: the handles that it creates ask for the tool.
            _scalingTool = tool;
            tool.Instantiate(this);
            return _scalingTool;
        }

        /// <summary>True when a live component is selected; the tool scales the first selected one.</summary>
        public bool CanScale()
        {
            if (!Singleton<SelectionManager>.Exists() || SelectionManager.Instance.NothingSelected) return false;
            var component = SelectionManager.Instance.First();
            return component != null && component.gameObject.activeInHierarchy;
        }

        public void ScalingToolActive()
        {
            ScalingTool tool = GetScalingTool();
            if (tool.IsActive || !CanScale()) return;
            tool.Activate();
            OnScalingEnable(true);
        }

        public void ScalingToolDeactive()
        {
            ScalingTool tool = GetScalingTool();
            if (!tool.IsActive) return;
            tool.Deactivate();
            OnScalingEnable(false);
        }
    }
}
