/*
 * Holds one product's license data within a container and works out an effective expiry from it.
 * The constructor sets the identifying codes and transfer settings, and SetUsageStatus,
 * SetExpirationTime and SetBorrowExpirationTime fill in live counts and limits later. The expiry
 * is the earliest non-zero time among the expiration, borrow-expiration and usage-period values.
 * Once that time has passed, TotalLicenses and AvailableLicenses report zero while the other
 * counts stay as stored.
 */
using System;
using CodeMeter;

namespace TELDEVEL.TeldevelLicenseManager
{
    public class CmLicense
    {
        private double _firmCode;
        private double _productCode;
        private double _totalLicenses;
        private double _borrowedLicenses;
        private double _availableLicenses;
        private double _usedLicenses;
        private double _notConfirmedTransfers;
        private string[] _users;
        private double _productItemReference;
        private double _licenseQuantity;
        private CmLicenseTransferType _licenseBorrowType;
        private CmTimeExtended _borrowExpirationTime;
        private CmTimeExtended _expirationTime;
        private CmTimeExtended _usagePeriod;
        private double _maxBorrowSeconds;
        private CmContainer _cmContainer;
        private string _text;
        private string[] _targetCmActIds;

        public CmContainer CmContainer
        {
            get { return _cmContainer; }
        }

        public double FirmCode
        {
            get { return _firmCode; }
        }

        public double ProductCode
        {
            get { return _productCode; }
        }

        public double TotalLicenses
        {
            // Goes through GetLicenses, so an expired license reports 0 instead of the stored
            // total.
            get { return GetLicenses(_totalLicenses); }
        }

        public double BorrowedLicenses
        {
            get { return _borrowedLicenses; }
        }

        public double UsedLicenses
        {
            get { return _usedLicenses; }
        }

        public double AvailableLicenses
        {
            get { return GetLicenses(_availableLicenses); }
        }

        public double NotConfirmedTransfers
        {
            get { return _notConfirmedTransfers; }
        }

        public string Users
        {
            // Users are joined with '|', and the string stays empty until SetUsageStatus supplies
            // them.
            get { return UsersToString(); }
        }

        public double ProductItemReference
        {
            get { return _productItemReference; }
        }

        public int Mask
        {
            // Mask and Serial are read through the container, so they need a non-null container.
            get { return _cmContainer.Mask; }
        }

        public double Serial
        {
            get { return _cmContainer.Serial; }
        }

        public double LicenseQuantity
        {
            get { return _licenseQuantity; }
        }

        public CmLicenseTransferType LicenseTransferType
        {
            get { return _licenseBorrowType; }
        }

        public CmTimeExtended EffectiveExpirationTime
        {
            get { return GetEffectiveExpirationTime(); }
        }

        public double MaxBorrowSeconds
        {
            get { return _maxBorrowSeconds; }
        }


        public string Text
        {
            get { return _text; }
        }

        public string[] TargetCmContainerIds
        {
            get { return _targetCmActIds; }
        }

        public CmLicense(CmContainer cmContainer, double firmCode, double productCode, double productItemReference,
            double licenseQuantity, CmLicenseTransferType licenseBorrowType, double maxBorrowSeconds,
            string text, double borrowedLicenses, double notConfirmedTransfers,
            string[] targetCmContainerIds)
        {
            _firmCode = firmCode;
            _productItemReference = productItemReference;
            _licenseQuantity = licenseQuantity;
            _licenseBorrowType = licenseBorrowType;
            _productCode = productCode;
            _maxBorrowSeconds = maxBorrowSeconds;
            _cmContainer = cmContainer;
            _text = text;
            // All three times start at zero, which GetMinTime treats as no limit, so a new license
            // has no effective expiry and is not expired.
            _expirationTime = new CmTimeExtended();
            _borrowExpirationTime = new CmTimeExtended();
            _usagePeriod = new CmTimeExtended();
            // Both totals stay zero until SetUsageStatus is called.
            _totalLicenses = 0;
            _availableLicenses = 0;
            _borrowedLicenses = borrowedLicenses;
            _notConfirmedTransfers = notConfirmedTransfers;
            _users = new string[0];
            _targetCmActIds = targetCmContainerIds;
        }

        public void SetUsageStatus(double totalLicenses, double availableLicenses, string[] users,
            double usedLicenses)
        {
            // Replaces all four usage values at once, and the users array is stored as given.
            _totalLicenses = totalLicenses;
            _availableLicenses = availableLicenses;
            _users = users;
            _usedLicenses = usedLicenses;
        }

        public void SetExpirationTime(CmTime expirationTime)
        {
            // Wrapping the time in CmTimeExtended lets GetMinTime and CompareTo use it.
            _expirationTime = new CmTimeExtended(expirationTime);
        }

        public void SetUsagePeriod()
        {
            throw new Exception("TODO: Read Usage Period.");
        }

        public void SetBorrowExpirationTime(CmTime borrowExpirationTime)
        {
            _borrowExpirationTime = new CmTimeExtended(borrowExpirationTime);
        }

        public bool IsExpired()
        {
            // A null effective time means no limit is set, so the license counts as current.
            if (EffectiveExpirationTime == null) return false;
            // Only a time strictly later than now keeps the license valid, so a time equal to now
            // already counts as expired.
            if (EffectiveExpirationTime.CompareTo(new CmTimeExtended(System.DateTime.Now)) > 0) return false;

            return true;
        }


        private CmTimeExtended GetEffectiveExpirationTime()
        {
            // Starting from a zero time and folding in each limit with GetMinTime keeps the
            // earliest non-zero one: expiration 1000, borrow 0 and usage 400 give 400.
            CmTimeExtended cmTimeExtended = new CmTimeExtended();
            cmTimeExtended = cmTimeExtended.GetMinTime(_expirationTime);
            cmTimeExtended = cmTimeExtended.GetMinTime(_borrowExpirationTime);
            cmTimeExtended = cmTimeExtended.GetMinTime(_usagePeriod);
            // If all three limits are unset the result stays zero and is reported as null.
            if (cmTimeExtended.SecondsSince01_01_2000 == 0) return null;
            return cmTimeExtended;
        }

        private double GetLicenses(double licenses)
        {
            if (IsExpired()) return 0;
            return licenses;
        }

        private string UsersToString()
        {
            // ["a","b"] gives "a|b", because the separator is added only before later entries.
            string result = "";
            foreach (string user in _users)
            {
                if (result != "") result += "|";
                result += user;
            }

            return result;
        }
    }
}
