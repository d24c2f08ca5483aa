using System;
using System.Collections;
using UnityEngine;

namespace CAD2VR.Utils
{
    /// <summary>
    /// Polls an importer's progress while its work runs on other threads and hands it, as a
    /// percentage (0-100) with the status text, to a report callback on the Unity thread.
    /// </summary>
    public class ProgressHandler
    {
        /// <summary>Seconds between two reports.</summary>
        private const float Interval = 0.1f;

        private readonly IProgressInfo _info;
        private readonly Action<float, string> _report;
        private volatile bool _stopped;

        public ProgressHandler(IProgressInfo info, Action<float, string> report)
        {
            _info = info;
            _report = report;
        }

        /// <summary>(Re)arms the handler, so a following <see cref="UpdateProgress"/> reports until Stop.</summary>
        public void Start()
        {
            _stopped = false;
        }

        /// <summary>Ends the running <see cref="UpdateProgress"/> coroutine after its current step.</summary>
        public void Stop()
        {
            _stopped = true;
        }

        /// <summary>Coroutine: reports the progress every <see cref="Interval"/> seconds until stopped.</summary>
        public IEnumerator UpdateProgress()
        {
            var last = -1f;
            string lastStatus = null;
            while (!_stopped)
            {
                var maximum = _info.MaximumProgress;
                var percent = maximum > 0 ? Mathf.Clamp(100f * _info.CurrentProgress / maximum, 0f, 100f) : 0f;
                string status;
                try
                {
                    status = _info.ProgressStatus;
                }
                catch (Exception)
                {
                    status = "";
                }

                if (!Mathf.Approximately(percent, last) || status != lastStatus)
                {
                    _report?.Invoke(percent, status);
                    last = percent;
                    lastStatus = status;
                }

                yield return new WaitForSeconds(Interval);
            }
        }
    }
}
