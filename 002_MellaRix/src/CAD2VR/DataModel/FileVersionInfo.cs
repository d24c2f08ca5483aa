namespace CAD2VR.DataModel
{
    
    /// <summary>
    /// Values shared by the code that reads and writes stored model files.
    /// </summary>
    public static class FileVersionInfo
    {
        private static byte[] _key = new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };

        /// <summary>
        /// Readers compare against this number, so a change to the stored layout needs a new value
        /// here.
        /// </summary>
        private static ushort _currentVersion = 3;
        /// <summary>
        /// Encryption key for the wib and ccdata files. Should never change and in fact shouldnt be used here at all.
        /// </summary>
        public static byte[] Key
        {
            get { return _key; }
        }
        /// <summary>
        /// Stores the current wib and ccdata file version. If you've made changes to the files you should increment this value.
        /// **DOES NOT WORK AS SOON AS A NEW WIB FILE IS CREATED FOR THAT VERSION**
        /// </summary>
        public static ushort CurrentVersion
        {
            get { return _currentVersion; }
        }
    }
}
