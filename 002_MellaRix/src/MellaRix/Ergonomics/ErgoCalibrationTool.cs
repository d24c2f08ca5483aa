using MellaRix.Ergonomics;
using MellaRix.User;

namespace MellaRix
{
    /// <summary>
    /// Drives the calibration step of the ergonomics check from the calibration page and the hand
    /// menu: StartCalibration starts the check (its calibration task waits for the user to stand
    /// upright), CalibrationTask takes the head pose as the calibration, StopErgonomyTask ends the
    /// check. The eye height is shown live meanwhile.
    /// </summary>
    public class ErgoCalibrationTool : Singleton<ErgoCalibrationTool>
    {
        /// <summary>True from StartCalibration until StopErgonomyTask.</summary>
        public bool IsUse { get; private set; }

        /// <summary>
        /// Starts the ergonomics check, which waits in its calibration task (only the admin
        /// starts a check).
        /// </summary>
        public void StartCalibration()
        {
            ErgonomicsSystem system = Singleton<ErgonomicsSystem>.Instance;
            if (system == null)
                return;

            IsUse = true;
            system.StartErgoCheck();
        }

        /// <summary>
        /// Takes the current head pose as the calibration while a calibration is running; the
        /// check then goes on with the configured human model.
        /// </summary>
        public void CalibrationTask()
        {
            if (!IsUse)
                return;

            // Only the admin's check waits for a calibration; once taken, the check is active.
            if (UserPermissions.IsAdmin && Singleton<ErgonomicsSystem>.Instance is ErgonomicsSystemManager manager
                && manager.ConfigurationTask != null && !manager.IsErgonomyActive)
            {
                manager.ConfigurationTask.PerformTask();
            }
        }

        /// <summary>
        /// Ends the ergonomics check that StartCalibration began.
        /// </summary>
        public void StopErgonomyTask()
        {
            if (!IsUse)
                return;

            IsUse = false;
            ErgonomicsSystem system = Singleton<ErgonomicsSystem>.Instance;
            if (system != null)
                system.StopErgoCheck();
        }

        /// <summary>
        /// The headset's current height above the floor as text, e.g. "1.72m".
        /// </summary>
        public string GetEyeHeight()
        {
            UserOffsetManager offsetManager = Singleton<UserOffsetManager>.Instance;
            float height = offsetManager != null ? offsetManager.EyeHeight : 0f;
            return height.ToString("0.00") + "m";
        }
    }
}
