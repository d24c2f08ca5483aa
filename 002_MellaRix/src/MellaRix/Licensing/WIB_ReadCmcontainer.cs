/*
 * Reads license data from a CodeMeter container. CmContainerData opens an entry for a firm and
 * product code. CollectInformationFromLicense then walks the boxes with the teldevel programming
 * engine and stores each product item, with its name, product code and any expiration time, as a
 * ProductItemsContainer in ItemsContainer. Failures are kept as a localized Message in
 * _licenseError, exposed by LicenseError, and make CmContainerData return false. On success, the
 * entry's raw option data is logged through Debug, with xDump printing byte payloads as hex.
 */
using MellaRix.Localization;
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

using CodeMeter;
using com.teldevel.cm.HipApi;

namespace MellaRix.Licensing
{
    /// <summary>
    /// Collected data for one product item. Type starts as Viewer, and the module and format lists
    /// start empty.
    /// </summary>
    public class ProductItemsContainer
    {
        public string Name;
        public int ID;
        public LicenseType Type = LicenseType.Viewer;
        public List<Module.ModuleID> Moduls = new List<Module.ModuleID>();
        public List<FileFormat.FormatID> Formats = new List<FileFormat.FormatID>();
        public string ExpirationTime;
        public int ExYear;
        public int ExMonth;
        public int ExDay;
        public int ExHour;
        public int ExMinute;
        public int ExSecond;

        public ProductItemsContainer(string name, int id)
        {
            Name = name;
            ID = id;
        }

        /// <summary>
        /// Checks "Module" before "Format", so text containing both goes to the module branch. Any
        /// other text yields the system-date error message formatted with that text.
        /// </summary>
        public Message CollectingModuleItem(string data)
        {
            if (data.Contains("Module"))
                return ModuleConverter(data);

            if (data.Contains("Format"))
                return FormatConverter(data);

            return LocalizationManager.Instance.Messages.LICENSE_ERROR_SYSTEMDATE.Format(data);
        }

        private Message FormatConverter(string data)
        {
            UnityEngine.Debug.LogError("TODO: License");
            return null;
        }

        private Message ModuleConverter(string data)
        {
            UnityEngine.Debug.LogError("TODO: License");
            return null;
        }

        public void LicenseExpirationTime(int exYear, int exMonth, int exDay, int exHour, int exMinute, int exSecond)
        {
            ExYear = exYear;
            ExMonth = exMonth;
            ExDay = exDay;
            ExHour = exHour;
            ExMinute = exMinute;
            ExSecond = exSecond;
            // Zero-pads the year to four digits and every other field to two, with a trailing
            // space; month 3, minute 5 and second 0 come out as 03, 05 and 00.
            ExpirationTime = string.Format("Expiration Time: {0:0000}-{1:00}-{2:00} {3:00}:{4:00}:{5:00} ",ExYear, ExMonth, ExDay, ExHour, ExMinute, ExSecond);
        }
    }

    /// <summary>
    /// Logs through Debug from DebugLicense; _cmApi and _cmAcc are created once and reused across
    /// calls.
    /// </summary>
    public class ReadCmContainer : DebugLicense
    {
        private CodeMeter.Api _cmApi;
        private CodeMeter.CmAccess _cmAcc;

        private Message _licenseError;
        /// <summary>
        /// The protected setter stores nothing; the value comes only from _licenseError.
        /// </summary>
        public Message LicenseError { get { return _licenseError; } protected set { } }

        /// <summary>
        /// Null until CollectInformationFromLicense runs, and rebuilt on each call.
        /// </summary>
        public List<ProductItemsContainer> ItemsContainer;

        public ReadCmContainer()
        {
            _cmApi = new Api();
            _cmAcc = new CmAccess();
        }

        [Obsolete]
        public bool CmContainerData(double firmCode = 0, double productCode = 0)
        {
            // Sets access with no user limit. The double codes are truncated to uint, and the
            // default 0 passes through unchanged.
            _cmAcc.Ctrl = CmAccess.Option.CM_ACCESS_NOUSERLIMIT;
            _cmAcc.FirmCode = (uint)firmCode;
            _cmAcc.ProductCode = (uint)productCode;
            // Looks for the entry on the local machine and the LAN.
            CodeMeter.HCMSysEntry entry = _cmApi.CmAccess(CodeMeter.CmAccessOption.LocalLan, _cmAcc);

            // ErrorHandler records a message from the last CodeMeter error and releases the entry
            // when it is given one.
            if (entry == null)
            {
                ErrorHandler("CmAccess", 1, entry);
                return false;
            }
                

            CodeMeter.CmEntryData[] ea = (CodeMeter.CmEntryData[])_cmApi.CmGetInfo(entry, CodeMeter.CmGetInfoOption.EntryData);
            // Must run after FirmCode is set above, because the collection reads the firm code
            // from _cmAcc. A non-null result is the error and ends the call.
            _licenseError = CollectInformationFromLicense(entry);

            if (_licenseError != null)
                return false;

            // An entry without option data is treated as an error.
            if (ea.Length == 0)
            {
                this.ErrorHandler("CmGetInfo (data)", 2, entry);
                return false;
            }

            if (ea.Length != 0)
            {
                for (int i = 0; i < ea.Length; ++i)
                {
                    // Ctrl packs the option in its low 16 bits and a type in the high 16; for
                    // example, 0x00030040 splits into option 0x40 and type 3.
                    uint option = (uint)(ea[i].Ctrl & 0xFFFF);
                    uint type = ea[i].Ctrl >> 16;
                    uint DataLen = ea[i].DataLen;
                    this.Debug("GlobalEntryOption = " + (ea[i].Ctrl & 0xFFFF));
                    // Recognised options log their kind and length, some with a hex dump, then
                    // continue to the next entry; only unmatched options reach the unknown-option
                    // log below.
                    switch ((uint)(ea[i].Ctrl & 0xFFFF))
                    {
                        case 1024:
                            {
                                this.Debug("Product Item Text gefunden. Länge: " + DataLen);
                                this.Debug(Encoding.Unicode.GetString(ea[i].Data).Substring(0, (int)ea[i].DataLen));
                                continue;
                            }

                        case 512:
                            {
                                this.Debug("Product Item User Data gefunden. Länge: " + DataLen);
                                this.xDump(ea[i].Data, DataLen);
                                continue;
                            }

                        case 32:
                            {
                                this.Debug("Product Item Protected Data gefunden. Länge: " + DataLen);
                                this.xDump(ea[i].Data, DataLen);
                                continue;
                            }

                        case 64:
                            {
                                this.Debug("Product Item Extended Protected Data gefunden. Länge: " + DataLen + ", Typ: " + type);
                                this.xDump(ea[i].Data, DataLen);
                                continue;
                            }

                        case 128:
                            {
                                this.Debug("Product Item Hidden Data gefunden. Länge: " + DataLen + ", Typ: " + type);
                                continue;
                            }

                        case 256:
                            {
                                this.Debug("Product Item Secret Data gefunden. Länge: " + DataLen + ", Typ: " + type);
                                continue;
                            }

                        case 2048:
                            {
                                this.Debug("Product Item Nutzungsdauer gefunden. Länge: " + DataLen);
                                this.xDump(ea[i].Data, DataLen);
                                continue;
                            }
                    }
                    this.Debug("Unbekannte Product Item Option entdeckt. Typ = = " + option);
                }
            }
            else
            {
                this.Debug("Keine Product Item Optionen (PIO) gefunden!");
            }
            // Releases the entry on the success path before returning true.
            this._cmApi.CmRelease(entry);
            return true;
        }

        /// <summary>
        /// Returns null on success and a localized error otherwise, filling ItemsContainer along
        /// the way.
        /// </summary>
        private Message CollectInformationFromLicense(HCMSysEntry hcmEntry)
        {
            var Pri = new ProgrammingEngine();
            var firmcode = _cmAcc.FirmCode;

            // Initializing th ProgrammingEngine: Here codemter. USB device boxes
            int ret = Pri.Initialize(PortTypeId.ePortCodeMeterUsb, default(NetworkAccessModeId),
                                     LicenseAccessModeId.eProgrammingMode, NetworkAccessModeId.eNetworkSearching,
                                     LicenseAccessModeId.eProgrammingMode);

            // Check ProgrammingEngine, if error is on sight, errorcode from teldevel tool kit
            if (ret != 0)
                return LocalizationManager.Instance.Messages.LICENSE_ERROR_TELDEVEL_PROGRAMMING_ENGINE_FAILED.Format(Pri.LastErrorCode());

            // Check device boxes,
            CmBoxInfo[] ba = _cmApi.CmGetBoxes(hcmEntry, CmGetBoxesOption.AllPorts);
            // Finding no boxes on any port is reported as no product item found.
            if (ba.Length == 0)
                return LocalizationManager.Instance.Messages.LICENSE_ERROR_TELDEVEL_PRODUCT_ITEM_NOT_FOUND;

            for (int i = 0; i < ba.Length; i++)
            {
                // Box i of the engine's target boxes is paired with the i-th CmGetBoxes result by
                // position, and its firm item is looked up by the firm code from _cmAcc.
                var firmItem = Pri.TargetBoxes().At(i).FirmItems().Find(firmcode);
                int productItems = firmItem.ProductItems().Size();

                // A box without product items ends the whole collection with an error, even if
                // earlier boxes had items.
                if(productItems == 0)
                    return LocalizationManager.Instance.Messages.LICENSE_ERROR_TELDEVEL_PRODUCT_ITEM_NOT_FOUND;

                // Recreated for each box, so when several boxes are read, only the last box's
                // items remain.
                ItemsContainer = new List<ProductItemsContainer>();

                for (int e = 0; e < productItems; e++)
                {
                    var productItem = firmItem.ProductItems().At(e);
                    var produktItemContainer = new ProductItemsContainer(productItem.Text().Text().ToStdString(), (int)productItem.ProductCode().Value());


                    // Expiration is stored only when the item carries an expiration-time option;
                    // otherwise ExpirationTime stays null.
                    if (productItem.ProductItemOptions().Find(ProductItemOption.TypeId.eExpirationTime) != null)
                        produktItemContainer.LicenseExpirationTime(
                            productItem.ExpirationTime().Time().Year(),
                            productItem.ExpirationTime().Time().Month(),
                            productItem.ExpirationTime().Time().Day(),
                            productItem.ExpirationTime().Time().Hour(),
                            productItem.ExpirationTime().Time().Minute(),
                            productItem.ExpirationTime().Time().Second());


                    int moduleCount = productItem.ProductItemOptions().Count(ProductItemOption.TypeId.eModuleItem);

                    if (moduleCount > 0)
                    {
                        UnityEngine.Debug.LogError("TODO: License");
                        for (int m = 0; m < moduleCount ; m++)
                        {
                            produktItemContainer.CollectingModuleItem(productItem.ModuleItems().At(m).Text().Text().ToStdString());
                        }
                    }
                    ItemsContainer.Add(produktItemContainer);
                }
            }
            return null;
        }

        /// <summary>
        /// Logs bytes as two-digit uppercase hex separated by commas, sixteen per line; len 20
        /// gives one line of 16 values and one of 4. len must not exceed the array length, and len
        /// 0 logs nothing.
        /// </summary>
        private void xDump(byte[] data, uint len)
        {
            string s = "";
            for (int a = 0; a < len; ++a)
            {
                s += data[a].ToString("X02");
                if (a < (len - 1))
                {
                    // (a & 0xF) == 0xF marks every sixteenth byte, which ends the current line
                    // instead of adding a comma.
                    if ((a & 0xF) != 0xF)
                    {
                        s += ", ";
                    }
                    else
                    {
                        Debug(s);
                        s = "";
                    }
                }
                else
                {
                    Debug(s);
                    s = "";
                }
            }
        }

        [Obsolete]
        private void ErrorHandler(string line, int ExitCode, HCMSysEntry hcmEntry)
        {
            // When CodeMeter reports no error, _licenseError is left unchanged and the release is
            // skipped.
            switch (_cmApi.CmGetLastErrorCode())
            {
                case ErrorCodes.CMERROR_NO_ERROR:
                    return;

                case ErrorCodes.CMERROR_BOX_NOT_FOUND:
                    _licenseError = LocalizationManager.Instance.Messages.LICENSE_ERROR_TELDEVEL_BOX_404;
                    break;

                case ErrorCodes.CMERROR_ENTRY_NOT_FOUND:
                    _licenseError = LocalizationManager.Instance.Messages.LICENSE_ERROR_TELDEVEL_ENTRY_404;
                    break;

                case ErrorCodes.CMERROR_CMDONGLE_REMOVED:
                    _licenseError = LocalizationManager.Instance.Messages.LICENSE_ERROR_TELDEVEL_DONGLE_REMOVED;
                    break;

                case ErrorCodes.CMERROR_OPTION_NOT_FOUND:
                    _licenseError = LocalizationManager.Instance.Messages.LICENSE_ERROR_TELDEVEL_PRODUCT_OPTIONS_404;
                    break;

                // Any other code maps to the generic error message.
                default:
                    _licenseError = LocalizationManager.Instance.Messages.LICENSE_ERROR_TELDEVEL_ERROR_OCCURRED;
                    break;
            }

            // CmContainerData reaches this point only with a null entry or with an entry that
            // lacks data, so the release applies in the second case.
            if (hcmEntry != null)
            {
                _cmApi.CmRelease(hcmEntry);
            }
        }
    }
}
