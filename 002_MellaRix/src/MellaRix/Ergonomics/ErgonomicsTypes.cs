/*
 * Names six human model variants with None as 0. Also declares a task that accepts a head
 * position, a head rotation and a human model, either one at a time through write-only properties
 * or together through SetCalibration.
 */
using UnityEngine;

namespace MellaRix.Ergonomics
{
    public enum HumanModelType
    {
        None = 0,
        Female5 = 1,
        Female50 = 2,
        Female95 = 3,
        Male5 = 4,
        Male50 = 5,
        Male95 = 6
    }

    public interface ICalibratedTask
    {
        Vector3 CalibratedHeadPosition { set; }
        Quaternion CalibratedHeadRotation { set; }
        HumanModel CurrentHumanModel { set; }
        void SetCalibration(Vector3 headPosition, Quaternion headRotation, HumanModel humanModel);
    }
}
