/*
 * Formats a length given in meters for display in the configured unit. For example, 0.1234 becomes
 * "12.3cm", "1.23dm", "0.123m" or "123mm". Any unit string other than cm, dm or m falls back to
 * millimeters. The N formats add group separators that follow the current culture.
 */
using MellaRix.Configuration;
using UnityEngine;

namespace MellaRix
{
    public static class UnitUtility
    {
        public static string ValueToDisplayName(float value)
        {
            string unit = ConfigManager.Instance.General.Units.Lengths;
            return ValueToDisplayName(value, unit);
        }

        public static string ValueToDisplayName(float value, string unit)
        {
            if (unit == "cm")
            {
                return (value / 0.01f).ToString("N1") + "cm";
            }
            else if (unit == "dm")
            {
                return (value / 0.1f).ToString("N2") + "dm";
            }
            else if (unit == "m")
            {
                return (value / 1f).ToString("N3") + "m";
            }
            return (value / 0.001f).ToString("N0") + "mm";
        }
    }
}
