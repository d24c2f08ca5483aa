/*
 * Fills the overlay text in one of two formats. SetErgoInfos stores percentile, task, timestamp
 * and filename. While ErgonomicsSystem reports ergonomics active, it writes all four. Otherwise it
 * falls back to the timestamp-and-filename text that SetDefaultInfos also writes.
 */
using System;
using MellaRix.Ergonomics;

namespace MellaRix.Tools.Screenshot
{
	public class ScreenshotInfo : ScreenshotOverlay
    {

		public string Filename { get; set; }
		public string CurrentTask { get; set; }

		public HumanModel CurrentPercentile { get; set; }
		
		public DateTime Timestamp { get; set; }

        public void SetErgoInfos(HumanModel humanModel, string currentTask, DateTime timestamp, string filename)
        {
			CurrentPercentile = humanModel;
			CurrentTask = currentTask;
			Timestamp = timestamp;
			Filename = filename;
			UpdateErgoModulText();
		}
		private void UpdateErgoModulText()
        {
			if(Ergonomics.ErgonomicsSystem.Instance.IsErgonomyActive)
            {
				// CurrentPercentile is dereferenced only in this branch, so a null model matters
				// only while ergonomics is active.
				SetText($"Percentile: {CurrentPercentile.Name} - Check: {CurrentTask} - {Timestamp}\n{Filename}");
			}
            else
            {
				UpdateText();
            }
        }

		public void SetDefaultInfos(DateTime timestamp, string filename)
        {
			Timestamp = timestamp;
			Filename = filename;
			UpdateText();
		}
		private void UpdateText()
        {
			SetText($"{Timestamp} \n {Filename}");
		}
    }
}
