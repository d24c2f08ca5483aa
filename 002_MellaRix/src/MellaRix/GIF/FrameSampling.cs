/*
 * Turns a queue of recorded frames, read in stored order, into a fixed-rate sequence for GIF
 * encoding. ResampleNearest walks the queue once with an enumerator, keeping a sliding pair of
 * neighbouring frames that brackets each sample time. For every sample it adds whichever neighbour
 * is closer. The same frame may be added for several samples, and frames between samples are
 * dropped. DebugFrameSampling dumps the timing of both the result and the recording to the log.
 */
using System.Collections.Generic;
using Leap.Unity;
using System.Text;
using UnityEngine;
using System.Linq;

namespace MellaRix.GIF
{
    public static class FrameSampling
    {
        /// <summary>
        /// For every sample timestep calculates the best fitting frame from the recording buffer.
        /// The timestep is constant.
        /// </summary>
        public static List<Frame> ResampleNearest(Queue<Frame> recordingBuffer, float startTime, float endTime, float timestep)
        {
            // The list comes from the shared pool and belongs to the caller. In GIFExporter.Update
            // it is cleared and recycled after export. An empty recording returns it empty.
            List<Frame> framesToEncode = Pool<List<Frame>>.Spawn();

            if (recordingBuffer.Count == 0) return framesToEncode;

            var frameEnumerator = recordingBuffer.GetEnumerator();
            bool moveNext = frameEnumerator.MoveNext();
            Frame lastFrame = frameEnumerator.Current;
            // Before the first advance, lastFrame and nextFrame are both the first frame. Samples
            // earlier than the first frame therefore pick it whichever side wins, and the -1 only
            // has to sit below any real sample time.
            float lastFrameTime = -1;
            float nextFrameTime = frameEnumerator.Current.FrameTime;
            Frame nextFrame = frameEnumerator.Current;

            // Each sample time is computed from i rather than summed, so rounding doesn't
            // accumulate, and endTime itself is excluded. For example, start 0, end 1 and step
            // 0.25 give samples at 0, 0.25, 0.5 and 0.75, which is four frames.
            for (int i = 0; startTime + i * timestep < endTime; i++)
            {
                float sampleTime = startTime + i * timestep;
                
                // If the earlier neighbour already lies past endTime, sampling stops and the
                // frames collected so far are returned.
                if (lastFrameTime > endTime)
                {
                    // Recording buffer does not contain enough frames, but some where saved => recording was too short
                    return framesToEncode;
                }

                // Go forward in the recording until the sample time lies between the last and the next frame
                while (!(lastFrameTime <= sampleTime && nextFrameTime >= sampleTime) && moveNext)
                {
                    // Once the enumerator runs out, the last pair is kept unchanged. Samples after
                    // the final recorded frame then lie beyond nextFrameTime, so the distance test
                    // below picks nextFrame, and the final frame repeats.
                    moveNext = frameEnumerator.MoveNext();
                    if (moveNext)
                    {
                        // The old next frame must become the last frame before the new current is
                        // read, otherwise the pair would skip a frame.
                        lastFrameTime = nextFrameTime;
                        nextFrameTime = frameEnumerator.Current.FrameTime;

                        lastFrame = nextFrame;
                        nextFrame = frameEnumerator.Current;
                    }
                }

                // Add the frame closest to the sample time
                if (Mathf.Abs(sampleTime - lastFrameTime) <= Mathf.Abs(nextFrameTime - sampleTime))
                {
                    // Ties go to the earlier frame. With neighbours at 0.0 and 0.1, a sample at
                    // 0.05 picks the frame at 0.0, and a sample at 0.06 picks the frame at 0.1.
                    framesToEncode.Add(lastFrame);
                }
                else
                {
                    framesToEncode.Add(nextFrame);
                }
            }
            return framesToEncode;
        }

        /// <summary>
        /// Returns early on an empty result because the summary lines index its first and last
        /// entries.
        /// </summary>
        private static void DebugFrameSampling(Queue<Frame> recordingBuffer, List<Frame> framesToEncode, float startTime, float endTime, float timestep)
        {
            if (framesToEncode.Count == 0)
                return;

            StringBuilder builder = new StringBuilder();
            builder.AppendLine("Start time: " + startTime);
            builder.AppendLine("End time: " + endTime);
            builder.AppendLine("Current Time.deltaTime: " + Time.deltaTime);
            builder.AppendLine("Current Time: " + Time.time);
            builder.AppendLine("Last frame recorded Time: " + recordingBuffer.LastOrDefault().FrameTime);
            builder.AppendLine("Delta between last frame and intended end frame: " + (endTime - framesToEncode[framesToEncode.Count - 1].FrameTime));
            builder.AppendLine("Delta between first frame and intended start frame: " + (startTime - framesToEncode[0].FrameTime));
            // The GIF length is the sample count times the step, for comparison with the requested
            // span.
            builder.AppendLine("Intended Duration: " + (endTime - startTime) + " seconds. Gif Length: " + (framesToEncode.Count * timestep) + " seconds");
            builder.AppendLine();

            builder.AppendLine("Frames to encode:");
            int i = 0;
            foreach (var frame in framesToEncode)
            {
                builder.Append("(" + frame.FrameID + " - " + frame.FrameTime + ") ");

                // Starts a new line after every eighth entry (i = 7, 15, ...) to keep the log
                // readable.
                if (i % 8 == 7)
                {
                    builder.AppendLine();
                }
                i++;
            }
            builder.AppendLine();


            builder.AppendLine("Recording Buffer:");
            i = 0;
            foreach (var frame in recordingBuffer)
            {
                builder.Append("(" + frame.FrameID + " - " + frame.FrameTime + ") ");

                if (i % 8 == 7)
                {
                    builder.AppendLine();
                }
                i++;
            }

            Debug.Log(builder);
        }
    }
}
