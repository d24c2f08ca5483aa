using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;

namespace CAD2VR.CADImport.Util
{
    /// <summary>
    /// Sums the time spent in the named steps of an import (from any thread) for the log report.
    /// </summary>
    public class ImportTimer
    {
        private static readonly ImportTimer _instance = new ImportTimer();
        private readonly object _lock = new object();
        private readonly Dictionary<string, (long ticks, int calls)> _entries = new Dictionary<string, (long, int)>();
        private readonly Stopwatch _total = new Stopwatch();

        public static ImportTimer Instance => _instance;

        /// <summary>Clears the sums and restarts the overall clock.</summary>
        public void Reset()
        {
            lock (_lock)
            {
                _entries.Clear();
                _total.Restart();
            }
        }

        /// <summary>Runs the action and adds its duration to the step's sum (also when it throws).</summary>
        public void Watch(string name, Action action)
        {
            var watch = Stopwatch.StartNew();
            try
            {
                action();
            }
            finally
            {
                watch.Stop();
                lock (_lock)
                {
                    _entries.TryGetValue(name, out var entry);
                    _entries[name] = (entry.ticks + watch.Elapsed.Ticks, entry.calls + 1);
                }
            }
        }

        /// <summary>One line per step: summed time in ms and the number of calls, then the overall time.</summary>
        public string GetReport()
        {
            var report = new StringBuilder("Import timing:");
            lock (_lock)
            {
                foreach (var entry in _entries.OrderByDescending(e => e.Value.ticks))
                    report.Append($"\n  {entry.Key}: {TimeSpan.FromTicks(entry.Value.ticks).TotalMilliseconds:0} ms ({entry.Value.calls}x)");
                report.Append($"\n  Total: {_total.Elapsed.TotalMilliseconds:0} ms");
            }
            return report.ToString();
        }
    }
}
