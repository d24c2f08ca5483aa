using System.Runtime.CompilerServices;
using UnityEngine;

namespace MellaRix.Ergonomics
{
    /// <summary>
    /// Holds a HumanModel on a GameObject so other components can read it from there.
    /// </summary>
    public class HumanModelContainer : MonoBehaviour
    {
        public HumanModel HumanModel;
    }

    /// <summary>
    /// Estimates body dimensions from eye height by using the six reference models as anchor
    /// points.
    /// </summary>
    public static class HumanModelUtility
    {
        static private readonly HumanModel[] _models = new HumanModel[]
        {
            HumanModel.FIVE_PERCENTILE_FEMALE,
            HumanModel.FIFTY_PERCENTILE_FEMALE,
            HumanModel.NINETYFIVE_PERCENTILE_FEMALE,
            HumanModel.FIVE_PERCENTILE_MALE,
            HumanModel.FIFTY_PERCENTILE_MALE,
            HumanModel.NINETYFIVE_PERCENTILE_MALE
        };

        /// <summary>
        /// Interpolates between the nearest reference models below and above the eye height.
        /// Outside the table it extrapolates from the single nearest one. Returns null only when no
        /// model lies strictly above or below.
        /// </summary>
        static public HumanModel GetEstimatedHumanModel(float eyeHeight)
        {
            var smallerModel = GetClosestSmallerModel(eyeHeight);
            var tallerModel = GetClosestTallerModel(eyeHeight);

            HumanModel result = null;

            if (smallerModel != null && tallerModel != null)
            {
                // Maps eye height to 0..1 between the two models, so halfway between their eye
                // heights gives 0.5.
                float percentage = eyeHeight.Map(smallerModel.EyeHeight, tallerModel.EyeHeight, 0, 1);
                result = HumanModel.InterpolateHumanModel(smallerModel, tallerModel, percentage);
            }
            else if (smallerModel != null)
            {
                result = HumanModel.ExtrapolateHumanModel(smallerModel, eyeHeight);
            }
            else if (tallerModel != null)
            {
                result = HumanModel.ExtrapolateHumanModel(tallerModel, eyeHeight);
            }

            return result;
        }

        static private HumanModel GetClosestSmallerModel(float eyeHeight)
        {
            float closestEyeHeight = 0;
            int index = -1;

            for (int i = 0; i < _models.Length; ++i)
            {
                // The comparisons are strict, so a model whose eye height equals the input is
                // skipped. Starting from 0 means models at or below 0 never count.
                if (_models[i].EyeHeight > closestEyeHeight && _models[i].EyeHeight < eyeHeight)
                {
                    closestEyeHeight = _models[i].EyeHeight;
                    index = i;
                }
            }

            if (index == -1)
                return null;

            return _models[index];
        }

        static private HumanModel GetClosestTallerModel(float eyeHeight)
        {
            // int.MaxValue is a start value that any real model eye height undercuts.
            float closestEyeHeight = int.MaxValue;
            int index = -1;

            for (int i = 0; i < _models.Length; ++i)
            {
                if (_models[i].EyeHeight < closestEyeHeight && _models[i].EyeHeight > eyeHeight)
                {
                    closestEyeHeight = _models[i].EyeHeight;
                    index = i;
                }
            }

            if (index == -1)
                return null;

            return _models[index];
        }

        /// <summary>
        /// Linear remap. Mathf.Lerp clamps, so the result stays within resultMin..resultMax. For
        /// example, Map(1.5, 1, 2, 0, 1) gives 0.5.
        /// </summary>
        static public float Map(this float value, float valueMin, float valueMax, float resultMin, float resultMax)
        {
            // Equal bounds would divide by zero, so resultMin is returned instead.
            if (valueMin == valueMax)
                return resultMin;

            return Mathf.Lerp(resultMin, resultMax, (value - valueMin) / (valueMax - valueMin));
        }
    }
}
