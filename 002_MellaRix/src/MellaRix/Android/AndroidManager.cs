/*
 * Gives other code cached access to two components on this GameObject, each looked up with
 * GetComponent on first use. RequireComponent makes Unity attach the sleep module, but the picker
 * is found only if something else attached it, and otherwise the property returns null.
 */
using UnityEngine;

namespace MellaRix.Android
{
    [RequireComponent(typeof(AndroidSleepModul))]
    public class AndroidManager : Singleton<AndroidManager>
    {
        private AndroidSleepModul _androidSleepModul;
        public AndroidSleepModul AndroidSleepModul
        {
            get
            {
                if(_androidSleepModul == null)
                {
                    _androidSleepModul = GetComponent<AndroidSleepModul>();
                }
                return _androidSleepModul;
            }
        }

        private SAFPicker _sAFPicker;

        public SAFPicker PickerSAF
        {
            get
            {
                if(_sAFPicker == null)
                {
                    _sAFPicker = GetComponent<SAFPicker>();
                }
                return _sAFPicker;
            }
        }
    }
}
