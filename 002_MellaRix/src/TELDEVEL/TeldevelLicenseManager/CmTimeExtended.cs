/*
 * Extends CodeMeter's CmTime with constructors from a raw value, another CmTime or a DateTime, and
 * adds ordering helpers. GetMinTime treats a SecondsSince01_01_2000 of zero as an unset time, and
 * CmLicense relies on this to combine optional limits.
 */
using CodeMeter;

namespace TELDEVEL.TeldevelLicenseManager
{
    public class CmTimeExtended : CmTime
    {
        public CmTimeExtended()
        {
            // The parameterless form starts at zero, the value GetMinTime skips.
            SetTime(0);
        }

        public CmTimeExtended(uint time)
            : base(time)
        {
            SetTime(time);
        }

        public CmTimeExtended(CmTime cmTime)
            : base(cmTime)
        {
            SetTime(cmTime.GetTime());
        }

        public CmTimeExtended(System.DateTime dateTime)
        {
            // The calendar fields are filled from the UTC value before GetTime() is read into
            // SecondsSince01_01_2000.
            dateTime = dateTime.ToUniversalTime();
            Year = (ushort)dateTime.Year;
            Month = (ushort)dateTime.Month;
            Day = (ushort)dateTime.Day;
            Hours = (ushort)dateTime.Hour;
            Minutes = (ushort)dateTime.Minute;
            Seconds = (ushort)dateTime.Second;
            SecondsSince01_01_2000 = GetTime();
        }

        public System.DateTime ToDateTime()
        {
            return GetDateTime();
        }

        public CmTimeExtended GetMinTime(CmTimeExtended secondTime)
        {
            // Zero on either side means unset, so the other time wins: 0 against 500 gives 500.
            // When both are set the earlier one is kept, and a tie returns secondTime.
            if (secondTime.SecondsSince01_01_2000 == 0) return this;
            if (SecondsSince01_01_2000 == 0) return secondTime;
            if (CompareTo(secondTime) == -1) return this;
            return secondTime;
        }

        public int CompareTo(CmTimeExtended compareTime)
        {
            // Compares GetTime() values and returns -1, 0 or 1; GetMinTime tests for exactly -1.
            if (GetTime() == compareTime.GetTime())
            {
                return 0;
            }

            if (GetTime() < compareTime.GetTime())
            {
                return -1;
            }

            return 1;
        }
    }
}
