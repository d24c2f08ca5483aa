/*
 * Rebuilds a file that arrives as numbered binary messages and writes the inflated result into the
 * CAD directory. Each message starts with an int32 ID. -1 is a header, which resets the per-file
 * state and starts a watchdog coroutine. -2 ends the transfer. IDs from 0 up to the chunk count
 * minus one are chunks, stored in FileDatas by ID. Chunks that come before an accepted header fail
 * the range check, because the chunk count is 0 or -1 until then. At the end, the chunks must be
 * complete and their byte total must match the header before they are joined and inflated.
 */
using AOT;
using MellaRix.Localization;
using MellaRix.Networking.PeerNetwork;
using MimeKit;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using UnityEngine;

namespace MellaRix.Networking.NetworksBridge
{
    public class LocalFileReceiving : LocalFileTransfer
    {
        private Queue<FilePartsData> _messageStack = new Queue<FilePartsData>();
        /// <summary>
        /// The number of coroutine frames without a new chunk that is tolerated once a chunk with
        /// ID above 0 has arrived; after that the transfer is reset.
        /// </summary>
        public int FrameWithoutData = 6000;

        /// <summary>
        /// The chunk count divided by 100 in integer division, used as the progress divisor; for
        /// example, 250 chunks give 2, so 50 received chunks report 25.
        /// </summary>
        private int _onePercent;

        private bool _isReceivingEnd;
        private HeaderData _fileData;
        private byte[] _compressedFile;
        private int _countFileData;
        /// <summary>
        /// Counts accepted chunk messages, repeated IDs included, and drives the progress value.
        /// </summary>
        private int _curentFilePart;

        /// <summary>
        /// The ID of the last received message; CheckForMessages reads it to pick which timeout
        /// applies.
        /// </summary>
        private int _id;
        private int _actualFrameWithoutData;

        /// <summary>
        /// Set by clearing and unset when a header is accepted; while it is set, an end marker is
        /// ignored.
        /// </summary>
        private bool _isClear;
        protected override void LocalFileDataClear()
        {
            base.LocalFileDataClear();
            _compressedFile = new byte[0];
            StopAllCoroutines();
            // Ends the CheckForMessages loop and makes ReceivingFile and ReceivingError ignore
            // further input.
            _isReceivingEnd = true;
            // With a count of -1, every chunk ID fails the range check in MessageProcessing until
            // the next header arrives.
            _countFileData = -1;
            _fileData = new HeaderData();
            _messageStack.Clear();
            _isClear = true;
        }

        /// <summary>
        /// Reads the leading int32 ID into _id; the rest of the message is left in the reader for
        /// the handler that MessageProcessing picks.
        /// </summary>
        protected override void LocalFileReceive(byte[] messageData)
        {
            base.LocalFileReceive(messageData);
            using (MemoryStream stream = new MemoryStream(messageData))
            {
                using (BinaryReader reader = new BinaryReader(stream))
                {
                    _id = reader.ReadInt32();
                    MessageProcessing(reader);
                }
            }
        }

        /// <summary>
        /// Reads the fields in the order SendHeader writes them after the -1 ID: three int64
        /// values, then two length-prefixed strings.
        /// </summary>
        private HeaderData ReceivingHeader(BinaryReader reader)
        {
            long fileSize = reader.ReadInt64();
            long compressedByteSize = reader.ReadInt64();
            long numMessages = reader.ReadInt64();
            string fileName = reader.ReadString();
            string ext = reader.ReadString();
            return new HeaderData (fileSize, compressedByteSize, numMessages, fileName, ext);
        }

        /// <summary>
        /// Resets the per-file state from the accepted header; replacing FileDatas drops every
        /// chunk of an earlier file.
        /// </summary>
        private void AddComponent()
        {
            _compressedFile = new byte[0];
            _countFileData = (int)_fileData.NumMessages;
            FileDatas = new Dictionary<int, byte[]>();
            _onePercent = _countFileData / 100;
            _isReceivingEnd = false;
            _curentFilePart = 0;
        }

        private void MessageProcessing(BinaryReader reader)
        {
            if (_id == -1)
            {
                // Stops the previous watchdog before a new one starts below, so only one
                // CheckForMessages loop runs at a time.
                StopAllCoroutines();
                // Starting with new file
                HeaderData header = ReceivingHeader(reader);
                if (!IsHeaderValid(header))
                {
                    ReceivingError("Invalid file header.");
                    Singleton<NetworkFile.FileManager>.Instance.ResetFileData("Invalid file header.");
                    return;
                }
                _isClear = false;
                _fileData = header;
                AddComponent();
                StartCoroutine(CheckForMessages());
            }
            else if (_id == -2)
            {
                // End of file
                _isReceivingEnd = true;
                // The flag is set first, so the watchdog ends, later chunks are ignored, and a
                // ReceivingError raised inside ReceivingEnd does not call StopTransfer.
                ReceivingEnd(reader);
            }
            else if (_id >= 0 && _countFileData > _id)
            {
                ReceivingFile(reader);
            }
            else
            {
                ReceivingError("Message number does not match.");
                Singleton<NetworkFile.FileManager>.Instance.ResetFileData("Message number does not match.");
            }
        }

        private static bool IsHeaderValid(HeaderData header)
        {
            // Both values must fit an int, because AddComponent casts the chunk count to int and
            // CombiningParts sizes an array by the compressed size.
            return header.NumMessages >= 0 && header.NumMessages <= int.MaxValue
                && header.CompressedByteSize >= 0 && header.CompressedByteSize <= int.MaxValue;
        }

        private long GetReceivedByteCount()
        {
            // Sums the lengths of the non-null entries, to be compared with the header's
            // compressed size.
            long total = 0;
            foreach (var item in FileDatas)
            {
                if (item.Value != null)
                {
                    total += item.Value.Length;
                }
            }
            return total;
        }

        /// <summary>
        /// Runs once per frame until the end flag is set. While _id is 0 or below, it shows the
        /// elapsed seconds and resets the file after 180 seconds. Once a chunk with ID above 0 has
        /// arrived, it counts frames instead; ReceivingFile sets that count back to 0, and once it
        /// passes FrameWithoutData the file is reset and the loop ends.
        /// </summary>
        private IEnumerator CheckForMessages()
        {
            _actualFrameWithoutData = 0;
            float time = Time.realtimeSinceStartup;
            while (!_isReceivingEnd)
            {
                if (_id > 0)
                {
                    if (_actualFrameWithoutData > FrameWithoutData)
                    {
                        Singleton<NetworkFile.FileManager>.Instance.ResetFileData("The limit of blank undated Frames has expired. The transfer will be stopped.");
                        break;
                    }
                    _actualFrameWithoutData += 1;
                }
                else
                {
                    // Whole seconds since the coroutine started; for example, 12.7 s gives 12 and
                    // the label "12sec.".
                    int time2 = (int)(Time.realtimeSinceStartup - time);
                    AddProgres(0f, time2 + "sec.");
                    if (time2 > 180) 
                    {
                        Singleton<NetworkFile.FileManager>.Instance.ResetFileData("The limit of blank undated Frames has expired. The transfer will be stopped.");
                    }
                }
               
                yield return null;
            }
        }

        private void AddProgres(float x = 0f ,string y = "") 
        {
            // The optional text y is appended to the localized receive message.
            PeerNetworkManager.Instance.OnTransmissionProgress(x, LocalizationManager.Instance.Messages.PROGRESS_TRANSMIT_RECEIVE.Msg + y, LocalizationManager.Instance.Messages.PROGRESS_TRANSMIT_KEEP.Msg);
        }

        private void ReceivingFile(BinaryReader reader)
        {
            if (!_isReceivingEnd)
            {
                // Reports progress before counting the current chunk, so the first chunk reports
                // 0.
                AddProgres((float)_curentFilePart / _onePercent);
                _curentFilePart += 1;
                _actualFrameWithoutData = 0;
                int size = reader.ReadInt32();
                // The chunk body is an int32 length followed by that many bytes, matching
                // SendElement; a repeated ID overwrites the stored bytes.
                byte[] Array = reader.ReadBytes(size);
                FileDatas[_id] = Array;
            }
        }

        protected override void ReceivingError(string message)
        {
            // The message text is not used; the transfer is stopped only while receiving is still
            // active.
            if (!_isReceivingEnd)
            {
                StopTransfer("Error file . The transfer will be stopped.");
            }
        }

        private void ReceivingEnd(BinaryReader reader)
        {
            if (_isClear)
            {
                return;
            }
            // The end marker has three outcomes: request the missing IDs, fail on a byte-count
            // mismatch, or rebuild and write the file.
            List<int> missingMessages = CheckForMissingMessages();
            if (missingMessages.Count > 0)
            {
                RequestMissingMessages(missingMessages);
            }
            else if (GetReceivedByteCount() != _fileData.CompressedByteSize)
            {
                ReceivingError("Received data does not match the file size.");
                Singleton<NetworkFile.FileManager>.Instance.ResetFileData("Received data does not match the file size.");
            }
            else
            {
                CombiningParts();
                CreateCADFile();
            }
        }

        private List<int> CheckForMissingMessages()
        {
            // Lists only IDs whose entry exists with a null value; IDs that were never received
            // have no entry and are not listed.
            List<int> missingMessages = new List<int>();
            foreach (KeyValuePair<int, byte[]> item in FileDatas)
            {
                if (item.Key >= 0 && item.Value == null)
                {
                    missingMessages.Add(item.Key);
                }
            }
            return missingMessages;
        }

        private void CombiningParts()
        {
            int bytesWritten = 0;
            // ReceivingEnd has already checked that the stored bytes add up to this size, so the
            // copies below fill the array exactly.
            _compressedFile = new byte[_fileData.CompressedByteSize];

            // Copies the chunks back to back in the dictionary's enumeration order.
            foreach (var item in FileDatas)
            {
                Array.Copy(item.Value, 0, _compressedFile, bytesWritten, item.Value.Length);
                bytesWritten += item.Value.Length;
            }
        }

        private void CreateCADFile()
        {
            if (!Directory.Exists(IOUtility.CADDirectory))
            {
                Directory.CreateDirectory(IOUtility.CADDirectory);
            }

            // Path.GetFileName drops any directory part of the sent name, so the file is created
            // directly inside the CAD directory.
            string filePath = Path.Combine(IOUtility.CADDirectory, Path.GetFileName(_fileData.FileName));

            using (MemoryStream reader = new MemoryStream(_compressedFile))
            {
                // File.Create overwrites any existing file with the same name.
                using (FileStream writer = File.Create(filePath))
                {
                    // Inflates raw Deflate data, which is the format the sender's DeflateStream
                    // produces.
                    using (DeflateStream deflateStream = new DeflateStream(reader, CompressionMode.Decompress))
                    {
                        deflateStream.CopyTo(writer);
                    }
                }
            }
            // Success is reported only after the streams are disposed and the file is fully
            // written.
            PeerNetworkManager.Instance.OnTransmissionSucceed(filePath);
        }
    }
}
