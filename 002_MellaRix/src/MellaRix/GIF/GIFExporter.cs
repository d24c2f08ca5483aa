/*
 * Encodes frame lists into GIF files, one background thread per Export call. A concurrent
 * dictionary tracks each running thread from just before it starts until its encoding has ended.
 * Each worker hands its result to the main thread through a lock-guarded queue. Update must be
 * called regularly: it takes one finished export per call, recycles its frame list and invokes the
 * caller's callback with the file path, or with null when encoding failed.
 */
using MellaRix.GIF.Encoding;
using Leap.Unity;
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Threading;
using System.IO;
using Unity.Collections;
using System.Collections.Concurrent;

namespace MellaRix.GIF
{
    public class GIFExporter
    {
        /// <summary>
        /// Carries one finished export from a worker thread to Update. A null FilePath marks a
        /// failed export.
        /// </summary>
        private struct FileExport
        {
            public string FilePath;
            public Action<string> ExportFinishedEvent;
            public List<Frame> FramesToEncode;

            public FileExport(string filePath, Action<string> exportFinishedEvent, List<Frame> framesToEncode)
            {
                FilePath = filePath;
                ExportFinishedEvent = exportFinishedEvent;
                FramesToEncode = framesToEncode;
            }
        }

        /// <summary>
        /// Worker threads write this queue and Update reads it. Every access goes through a lock on
        /// _exportQueueHandle.
        /// </summary>
        private Queue<FileExport> _exportQueue = new Queue<FileExport>();
        private object _exportQueueHandle = new object();

        private float _frameRate;
        private int _width, _height;

        /// <summary>
        /// Running threads are the keys, so Count is the number of exports still encoding.
        /// </summary>
        private ConcurrentDictionary<Thread, bool> _currentThreads;
        /// <summary>
        /// Holds only the thread started by the most recent Export call, and is replaced by each
        /// new one.
        /// </summary>
        private Thread _threadFunction;
        public int PendingExportTasks => _currentThreads.Count;

        public GIFExporter(int frameRate, int width, int height)
        {
            _frameRate = frameRate;
            _width = width;
            _height = height;
            _currentThreads = new ConcurrentDictionary<Thread, bool>();
        }

        public void Export(List<Frame> framestoEncode, string filePath, Action<string> OnExportFinishedEvent)
        {
            // The lambda captures the list, and the worker reads it while encoding.
            _threadFunction = new Thread(() =>
            {
                ExportThreaded(filePath, OnExportFinishedEvent, framestoEncode);
            });
            // The thread is added before Start so its own TryRemove at the end can't run before
            // the add, and the count never misses a running export.
            _currentThreads.TryAdd(_threadFunction, true);
            _threadFunction.Start();
        }

        private void ExportThreaded(string filePath, Action<string> OnExportFinishedEvent, List<Frame> framestoEncode)
        {
            _Encode(framestoEncode, filePath, OnExportFinishedEvent);
            // Removal comes after _Encode has queued the result. When IsExporting turns false,
            // each result is already queued, but its callback may still wait for Update.
            _currentThreads.TryRemove(Thread.CurrentThread, out _);
        }

        public bool IsExporting()
        {
            return _currentThreads.Count > 0;
        }

        public void Update()
        {
            // Only one export is handled per call, so several exports that finish together need
            // several Update calls.
            lock (_exportQueueHandle)
            {
                if (_exportQueue.Count > 0)
                {
                    FileExport export = _exportQueue.Dequeue();

                    // Cleanup
                    export.FramesToEncode.Clear();
                    // The list is emptied before it goes back to the pool so the next Spawn starts
                    // empty. Only the list is recycled here, not the frame buffers it referred to.
                    Pool<List<Frame>>.Recycle(export.FramesToEncode);

                    if (export.FilePath != null)
                        CCLogger.LogInfo("GIF written to " + export.FilePath);
                    // The callback runs while the lock is held, so a worker finishing at that
                    // moment waits on its enqueue until the callback returns.
                    OnExportFinished(export);
                }
            }
        }

        private void _Encode(List<Frame> frames, string path, Action<string> exportFinishedEvent)
        {
            int repeat = 0; // 0: loop forever
            int quality = 10;

            GIFEncoder encoder = new GIFEncoder(repeat, quality);

            encoder.SetFrameRate(_frameRate);
            FileStream file = null;
            try
            {
                // FileMode.Create overwrites any existing file at the path.
                file = new FileStream(path, FileMode.Create, FileAccess.Write);
                encoder.Start(file);

                for (int i = 0; i < frames.Count; i++)
                {
                    // Each frame is wrapped with the exporter's width and height, not a size read
                    // from its buffer.
                    encoder.AddFrame(new GIFFrame(_width, _height, frames[i].FrameBuffer));
                }

                encoder.Finish();
            }
            catch (Exception e)
            {
                Debug.LogError("GifExporter: " + e.GetType().Name + ". Aborting export. Some files may be missing.\n" + e.StackTrace);
                // On failure the export is queued without a path, so the frame list is recycled
                // and the callback receives null.
                lock (_exportQueueHandle)
                {
                    _exportQueue.Enqueue(new FileExport(null, exportFinishedEvent, frames));
                }
                return;
            }
            finally
            {
                // The file is closed on both paths. On success that happens before the result is
                // queued below, so the callback only sees a closed file.
                if (file != null)
                    file.Close();
            }

            lock (_exportQueueHandle)
            {
                // Successful exports are handed to the main thread through this queue with their path.
                _exportQueue.Enqueue(new FileExport(path, exportFinishedEvent, frames));
            }
        }

        private void OnExportFinished(FileExport export)
        {
            // On failure, export.FilePath is null, so the callback receives null.
            export.ExportFinishedEvent.Invoke(export.FilePath);
        }
    }
}
