/*
 * Shows the local time as zero-padded 24-hour HH:mm, such as 09:05. It rewrites the first TMP_Text
 * found on this object or its children, inactive ones included, every frame, and does nothing if
 * none is found.
 */
using TMPro;
using UnityEngine;
using System;

namespace MellaRix.UI
{
    public class SystemTime : MonoBehaviour
    {
        private TMP_Text _Time;

        void Start()
        {
            _Time = GetComponentInChildren(typeof(TMP_Text), true) as TMP_Text;
        }
        void Update()
        {
            if (_Time != null)
            {
                System.DateTime dt = DateTime.Now;
                _Time.text = dt.Hour.ToString().PadLeft(2, '0') + ":" + dt.Minute.ToString().PadLeft(2, '0');
            }

        }
    }
}
