/// <summary>
/// Imports a license file into the local CodeMeter runtime when no license is found for a firm
/// code, and records its steps in a text log held by DebugLicense. TeldevelFileKey opens a
/// subsystem handle for the firm code and, when it finds no license info, submits the file text as
/// an activation update. It then wraps the first returned entry in a CmContainer.
/// </summary>
public class DebugLicense
{
    protected string _debugLog;
    public string DebugLog { get => _debugLog; protected set { ;} }

    protected void Debug(string debug)
    {
        // Each message is preceded by "\n\r", including the first, because a null log concatenates
        // as empty.
        _debugLog = _debugLog + "\n\r" + debug;
    }
}

public class TeldevelFileKey:DebugLicense
{
    private CodeMeter.Api _cmApi;
    private uint _firmCode;

    public TeldevelFileKey()
    {
        _cmApi = new CodeMeter.Api();
    }

    private CodeMeter.HCMSysEntry GetHandleSubsystem(TELDEVEL.TeldevelLicenseManager.CmServerBase server)
    {
        // Access is filtered by _firmCode, so GetLicenseData has to set that field before any
        // handle is opened.
        CodeMeter.CmAccess2 cmAccess2 =
            new CodeMeter.CmAccess2 { Ctrl = CodeMeter.CmAccess.Option.CM_ACCESS_USERCONTEXT, FirmCode = _firmCode };

        CodeMeter.CmAccessOption cmAccessOption = CodeMeter.CmAccessOption.CM_ACCESS_LOCALONLY;
        // Only the exact string "localhost" stays local, and any other address switches to network
        // access on that server.
        if (server.IpAddress != "localhost")
        {
            cmAccessOption = CodeMeter.CmAccessOption.CM_ACCESS_NETWORK;
            cmAccess2.Servername = server.IpAddress;
        }

        return _cmApi.CmAccess2(cmAccessOption, cmAccess2);
    }

    public bool GetLicenseData(string licensePath, double firmCode)
    {
        _firmCode = (uint)firmCode;
        TELDEVEL.TeldevelLicenseManager.CmServerBase server = new TELDEVEL.TeldevelLicenseManager.CmServerBase("localhost");

        CodeMeter.HCMSysEntry hcmseSystem = GetHandleSubsystem(server);
        if (hcmseSystem == null)
        {
            Debug("hcmseSystem = Null");
            return false;
        }

        _cmApi.CmRelease(hcmseSystem);
        
        // If no license info comes back, the file is imported, and a null container makes the
        // whole call fail.
        if (_cmApi.CmGetLicenseInfo(hcmseSystem).Length == 0)
        {
            if (RegisterCmContainer(licensePath) == null)
            {
                Debug("Container = null ");
                return false;
            }
        }

        return true;
    }

    private TELDEVEL.TeldevelLicenseManager.CmContainer RegisterCmContainer(string lifFileName)
    {
        return RegisterCmContainer(lifFileName, new TELDEVEL.TeldevelLicenseManager.CmServerBase("localhost"));
    }

    private TELDEVEL.TeldevelLicenseManager.CmContainer RegisterCmContainer(string lifFileName,
        TELDEVEL.TeldevelLicenseManager.CmServerBase server)
    {
        
        var strBuffer = ReadFileToBuffer(lifFileName);

        Debug("lif = " + strBuffer);
        // The file text is re-encoded as UTF-8 before it is submitted.
        return ImportLif(System.Text.Encoding.UTF8.GetBytes(strBuffer), server);
    }

    private TELDEVEL.TeldevelLicenseManager.CmContainer ImportLif(byte[] update, TELDEVEL.TeldevelLicenseManager.CmServerBase server)
    {
        CodeMeter.HCMSysEntry hcmseSystem = GetHandleSubsystem(server);

        if (hcmseSystem == null)
        {
            return null;
        }

        if (!_cmApi.CmExecuteRemoteUpdate(hcmseSystem, CodeMeter.CmExecuteRemoteUpdateOption.CM_EXEC_UPDATE_ACTIVATION,
                update, null, out var cmFases))
        {
            _cmApi.CmGetLastErrorCode2();
            _cmApi.CmRelease(hcmseSystem);
            return null;
        }

        // The version is read before the handle is released and becomes the server version of the
        // returned container.
        System.Version version = _cmApi.CmGetVersion(hcmseSystem);
        _cmApi.CmRelease(hcmseSystem);

        TELDEVEL.TeldevelLicenseManager.CmServer cmServer =
            new TELDEVEL.TeldevelLicenseManager.CmServer(server, version);

        // Only the first entry's mask and serial are used. With a null version, HasRequiredVersion
        // on this container is false unless both are zero.
        return new TELDEVEL.TeldevelLicenseManager.CmContainer((int)cmFases[0].Mask, (double)cmFases[0].Serial, cmServer,
            null, "", null);
    }

    private string ReadFileToBuffer(string fileName)
    {
        return System.IO.File.ReadAllText(fileName);
    }
}
