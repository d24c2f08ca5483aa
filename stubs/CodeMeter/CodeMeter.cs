// Stand-in for the CodeMeter .NET API (licensing runtime, not rebuilt): it always refuses.
// No CodeMeter runtime and no box are present: every access returns null, lists are empty,
// and CmGetLastErrorCode reports CMERROR_NO_NETWORK/CMERROR_BOX_NOT_FOUND. CmTime is plain data that works.
using System;

namespace CodeMeter
{
    /// <summary>Error codes of the CodeMeter runtime (the ones the callers test).</summary>
    public enum ErrorCodes : uint
    {
        CMERROR_NO_ERROR = 0,
        CMERROR_BOX_NOT_FOUND = 200,
        CMERROR_ENTRY_NOT_FOUND = 201,
        CMERROR_OPTION_NOT_FOUND = 219,
        CMERROR_CMDONGLE_REMOVED = 233,
        CMERROR_NO_NETWORK = 101,
    }

    /// <summary>Access options of CmAccess/CmAccess2.</summary>
    public enum CmAccessOption : uint
    {
        Local = 0,
        Lan = 1,
        LocalLan = 2,
        CM_ACCESS_LOCALONLY = 0,
        CM_ACCESS_NETWORK = 1,
    }

    /// <summary>Options of CmGetInfo.</summary>
    public enum CmGetInfoOption : uint
    {
        EntryData = 4,
    }

    /// <summary>Options of CmGetBoxes.</summary>
    public enum CmGetBoxesOption : uint
    {
        AllPorts = 0,
    }

    /// <summary>Options of CmExecuteRemoteUpdate.</summary>
    public enum CmExecuteRemoteUpdateOption : uint
    {
        CM_EXEC_UPDATE_ACTIVATION = 1,
    }

    /// <summary>Handle of an opened CodeMeter entry (never handed out here).</summary>
    public class HCMSysEntry
    {
    }

    /// <summary>Access request for CmAccess.</summary>
    public class CmAccess
    {
        /// <summary>Flags of the access request.</summary>
        public enum Option : uint
        {
            CM_ACCESS_NOUSERLIMIT = 0x0100,
            CM_ACCESS_USERCONTEXT = 0x1000,
        }

        public Option Ctrl;
        public uint FirmCode;
        public uint ProductCode;
    }

    /// <summary>Access request for CmAccess2.</summary>
    public class CmAccess2
    {
        public CmAccess.Option Ctrl;
        public uint FirmCode;
        public string Servername;
    }

    /// <summary>One entry data block of a product item.</summary>
    public class CmEntryData
    {
        public uint Ctrl;
        public uint DataLen;
        public byte[] Data = new byte[0];
    }

    /// <summary>One CmDongle/CmActLicense box.</summary>
    public class CmBoxInfo
    {
        public ushort Mask;
        public uint Serial;
    }

    /// <summary>A license entry listed by CmGetLicenseInfo.</summary>
    public class CmLicenseInfo
    {
    }

    /// <summary>CodeMeter time: date fields and seconds since 2000-01-01 00:00:00 UTC.</summary>
    public class CmTime
    {
        private static readonly DateTime Epoch = new DateTime(2000, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        public ushort Year;
        public ushort Month;
        public ushort Day;
        public ushort Hours;
        public ushort Minutes;
        public ushort Seconds;
        public uint SecondsSince01_01_2000;

        public CmTime()
        {
        }

        public CmTime(uint time)
        {
            SetTime(time);
        }

        public CmTime(CmTime other)
        {
            SetTime(other.GetTime());
        }

        /// <summary>Seconds since 2000-01-01 computed from the date fields (0 when unset).</summary>
        public uint GetTime()
        {
            if (Year == 0 || Month == 0 || Day == 0)
            {
                return SecondsSince01_01_2000;
            }
            return (uint)Math.Max(0, (GetDateTime() - Epoch).TotalSeconds);
        }

        /// <summary>Sets the seconds and the date fields from seconds since 2000-01-01.</summary>
        public void SetTime(uint time)
        {
            SecondsSince01_01_2000 = time;
            DateTime d = Epoch.AddSeconds(time);
            Year = (ushort)d.Year;
            Month = (ushort)d.Month;
            Day = (ushort)d.Day;
            Hours = (ushort)d.Hour;
            Minutes = (ushort)d.Minute;
            Seconds = (ushort)d.Second;
        }

        /// <summary>The date fields as a UTC DateTime (the epoch when unset).</summary>
        public DateTime GetDateTime()
        {
            if (Year == 0 || Month == 0 || Day == 0)
            {
                return Epoch.AddSeconds(SecondsSince01_01_2000);
            }
            return new DateTime(Year, Month, Day, Hours, Minutes, Seconds, DateTimeKind.Utc);
        }
    }

    /// <summary>The CodeMeter API object. No runtime is present: every call refuses.</summary>
    public class Api
    {
        private ErrorCodes _lastError = ErrorCodes.CMERROR_NO_ERROR;

        /// <summary>Always null: no box; the last error becomes CMERROR_BOX_NOT_FOUND.</summary>
        public HCMSysEntry CmAccess(CmAccessOption option, CmAccess access)
        {
            _lastError = ErrorCodes.CMERROR_BOX_NOT_FOUND;
            return null;
        }

        /// <summary>Always null: no runtime; the last error becomes CMERROR_NO_NETWORK.</summary>
        public HCMSysEntry CmAccess2(CmAccessOption option, CmAccess2 access)
        {
            _lastError = ErrorCodes.CMERROR_NO_NETWORK;
            return null;
        }

        /// <summary>An empty array of the requested kind.</summary>
        public object CmGetInfo(HCMSysEntry entry, CmGetInfoOption option)
        {
            _lastError = ErrorCodes.CMERROR_ENTRY_NOT_FOUND;
            return new CmEntryData[0];
        }

        /// <summary>No boxes.</summary>
        public CmBoxInfo[] CmGetBoxes(HCMSysEntry entry, CmGetBoxesOption option)
        {
            _lastError = ErrorCodes.CMERROR_BOX_NOT_FOUND;
            return new CmBoxInfo[0];
        }

        /// <summary>No licenses.</summary>
        public CmLicenseInfo[] CmGetLicenseInfo(HCMSysEntry entry)
        {
            _lastError = ErrorCodes.CMERROR_BOX_NOT_FOUND;
            return new CmLicenseInfo[0];
        }

        /// <summary>Refuses the update: false, with no boxes.</summary>
        public bool CmExecuteRemoteUpdate(HCMSysEntry entry, CmExecuteRemoteUpdateOption option, byte[] update,
            object context, out CmBoxInfo[] boxes)
        {
            _lastError = ErrorCodes.CMERROR_BOX_NOT_FOUND;
            boxes = new CmBoxInfo[0];
            return false;
        }

        /// <summary>The runtime version: 0.0 (none installed).</summary>
        public Version CmGetVersion(HCMSysEntry entry)
        {
            return new Version(0, 0);
        }

        /// <summary>Releases a handle (none is ever open).</summary>
        public bool CmRelease(HCMSysEntry entry)
        {
            return entry != null;
        }

        /// <summary>The error of the last call.</summary>
        public ErrorCodes CmGetLastErrorCode()
        {
            return _lastError;
        }

        /// <summary>The error of the last call.</summary>
        public ErrorCodes CmGetLastErrorCode2()
        {
            return _lastError;
        }
    }
}
