/*
 * Sends the file chosen in FileManager to a peer over the WebRTC file data channel, as a header,
 * numbered chunk messages and an end marker. On a first send, a worker thread compresses the file
 * with Deflate and sends the header. A second thread then cuts the compressed stream into chunks
 * of up to 1000 bytes, serializes each one and keeps it in FileDatas. After that, the coroutine
 * sends the queued chunks, pausing while the channel buffer is full. When the stored file info
 * matches the current one and FileDatas is not empty, the stored messages are sent again instead,
 * without compressing. _isSendingFile is the stop flag that the coroutines and both threads check.
 */
using MellaRix.Networking.PeerNetwork;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Threading;
using Unity.WebRTC;
using UnityEngine;

namespace MellaRix.Networking.NetworksBridge
{
    public class LocalFileSending : LocalFileTransfer
    {
        /// <summary>
        /// Payload bytes per chunk; GetNumberOfMessages uses the same value, so the header's chunk
        /// count agrees with the chunking.
        /// </summary>
        private readonly int MAX_CHUNK_SIZE = 1000;
        public Dictionary<int, byte[]> _chunkContainer = new Dictionary<int, byte[]>();

        /// <summary>
        /// When the channel's BufferedAmount reaches this value, the send loops wait one frame
        /// before the next send.
        /// </summary>
        private readonly ulong MAX_BUFFERED_AMOUNT_SIZE = 65535;

        private FileInfo _fileInfo;

        private bool _isSendingFile;

        private void GetFilePath()
        {
            // Creates a new FileInfo from the path FileManager currently holds.
            _fileInfo = new FileInfo(Singleton<NetworkFile.FileManager>.Instance.GetFileData.Path);
        }

        protected override void LocalFileDataClear()
        {
            base.LocalFileDataClear();
            _fileInfo = null;
            // Clearing the flag makes any running send coroutine or reader thread stop at its next
            // check.
            if (_isSendingFile)
            {
                _isSendingFile = false;
            }
        }

        protected override void SendingFileToPeer(Peer peer)
        {
            base.SendingFileToPeer(peer);
            // Clearing first stops any send in progress, even when the peer turns out to be null.
            LocalFileDataClear();
            if (peer == null)
            {
                return;
            }
            GetFilePath();
            // TargetCheck throws NullReferenceException rather than returning false when the peer
            // is not connected.
            if (TargetCheck(peer))
            {
                WebRTCConnection connection = GetConnection(peer);
                if (_curentFileInfo != null && _curentFileInfo == _fileInfo && FileDatas.Count > 0)
                {
                    StartCoroutine(SendCompressedData(connection));
                }
                else
                {
                    StartCoroutine(SendCompressed(connection));
                }
            }
        }

        /// <summary>
        /// Sends every stored message, header and end marker included, in the dictionary's
        /// enumeration order.
        /// </summary>
        private IEnumerator SendCompressedData(WebRTCConnection connection)
        {
            _isSendingFile = true;
            yield return null;
            int count = 0;
            foreach (KeyValuePair<int, byte[]> data in FileDatas)
            {
                // Waits only one frame when the buffer is full, then sends regardless.
                if (connection.FileDataChannel.BufferedAmount >= MAX_BUFFERED_AMOUNT_SIZE)
                {
                    yield return null;
                }
                connection.FileDataChannel.Send(data.Value);
                count++;
                if (!_isSendingFile)
                {
                    break;
                }
            }
            _isSendingFile = false;
        }

        private IEnumerator SendCompressed(WebRTCConnection connection)
        {
            _isSendingFile = true;
            yield return null;
            // Both streams are shared with the worker threads and stay open until these using
            // blocks exit.
            using (FileStream originalFileStream = _fileInfo.OpenRead())
            {
                using (MemoryStream compressedStream = new MemoryStream())
                {
                    bool isFileCompressed = false;
                    Thread compressThread = new Thread(() => {
                        // leaveOpen is true, so disposing the compressor flushes the last Deflate
                        // block without closing compressedStream, and its Length is then the full
                        // compressed size.
                        using (DeflateStream compressor = new DeflateStream(compressedStream, CompressionMode.Compress, true))
                        {
                            originalFileStream.CopyTo(compressor);
                        }
                        // The header goes out from the worker thread after compression and before
                        // any chunk; the rewind lets the reader thread start at byte 0.
                        SendHeader(_fileInfo, connection, compressedStream.Length);
                        compressedStream.Seek(0, SeekOrigin.Begin);
                        isFileCompressed = true;
                    });
                    compressThread.Start();
                    while (!isFileCompressed)
                    {
                        // On stop, the coroutine waits for the compression thread to finish,
                        // because it still uses the streams that the using blocks would dispose.
                        if (!_isSendingFile)
                        {
                            // Finish Thread
                            while (compressThread.IsAlive)
                            {
                                yield return null;
                            }
                            isFileCompressed = true;
                            yield break;
                        }
                        yield return null;
                    }

                    Queue<byte[]> messageStack = new Queue<byte[]>();
                    bool isReadThread = false;
                    int chunkID = 0;
                    // Splits the compressed stream into numbered chunk messages and fills both
                    // FileDatas and messageStack.
                    new Thread(() => {
                        try
                        {
                            using (BinaryReader reader = new BinaryReader(compressedStream))
                            {
                                while (reader.BaseStream.Position != reader.BaseStream.Length)
                                {
                                    int chunkSize = MAX_CHUNK_SIZE;

                                    // The last chunk takes whatever remains; for example, 2500
                                    // compressed bytes give chunks of 1000, 1000 and 500 bytes
                                    // with IDs 0 to 2.
                                    if (reader.BaseStream.Length - reader.BaseStream.Position < MAX_CHUNK_SIZE)
                                    {
                                        chunkSize = (int)(reader.BaseStream.Length - reader.BaseStream.Position);
                                    }
                                    byte[] data = reader.ReadBytes(chunkSize);

                                    FilePartsData fileDataElement = new FilePartsData(chunkID, data);

                                    byte[] sendData = SendElement(fileDataElement);

                                    // FileDatas is locked while this thread adds entries to it.
                                    lock (FileDatas)
                                    {
                                        if (FileDatas.ContainsKey(fileDataElement.ID))
                                        {
                                            Debug.LogError("FileDatas.ContainsKey(fileDataElement.ID)");
                                        }
                                        else
                                        {
                                            FileDatas.Add(fileDataElement.ID, sendData);
                                        }
                                    }
                                    // The coroutine dequeues from this queue only after
                                    // isReadThread is set, once this thread has stopped enqueuing.
                                    messageStack.Enqueue(sendData);
                                    chunkID++;
                                    if (!_isSendingFile)
                                    {
                                        //Thread Close
                                        reader.BaseStream.Position = reader.BaseStream.Length;
                                    }
                                }
                                isReadThread = true;
                            }
                        }
                        catch (Exception ex)
                        {
                            Debug.LogError("ReadThread error: " + ex.Message);
                            // The flag is also set on error, so the coroutine goes on to send
                            // whatever was queued.
                            isReadThread = true;
                        }
                    }).Start();

                    while (!isReadThread)
                    {
                        if (!_isSendingFile)
                        {
                            // Finish Thread
                            isReadThread = true;
                            yield break;
                        }
                        yield return null;
                    }

                    while (messageStack.Count != 0)
                    {
                        // A closed channel ends the coroutine at once, without an end marker and
                        // without recording _curentFileInfo.
                        if (connection.FileDataChannel.ReadyState != RTCDataChannelState.Open)
                        {
                            yield break;
                        }
                        if (connection.FileDataChannel.BufferedAmount >= MAX_BUFFERED_AMOUNT_SIZE)
                        {
                            yield return null;
                        }
                        byte[] chunk = messageStack.Dequeue();
                        connection.FileDataChannel.Send(chunk);
                        if (!_isSendingFile)
                        {
                            messageStack.Clear();
                            break;
                        }
                    }
                }
            }
            // SendEnd writes nothing once _isSendingFile is false, so a stopped send gets no end
            // marker; _curentFileInfo is recorded either way.
            SendEnd(new FinalPart(), connection);
            _curentFileInfo = _fileInfo;
            yield return null;
            _isSendingFile = false;
        }

        /// <summary>
        /// Writes int32 ID, int32 length and the bytes, the layout ReceivingFile reads; a 1000-byte
        /// chunk becomes a 1008-byte message.
        /// </summary>
        private byte[] SendElement(FilePartsData file)
        {
            MemoryStream stream = new MemoryStream();
            BinaryWriter writer = new BinaryWriter(stream);

            writer.Write(file.ID);
            writer.Write(file.Data.Length);
            writer.Write(file.Data);
            writer.Flush();

            return stream.ToArray();
        }

        private void SendEnd(FinalPart finalPart, WebRTCConnection connection)
        {
            if (!_isSendingFile)
            {
                return;
            }
            MemoryStream stream = new MemoryStream();
            BinaryWriter writer = new BinaryWriter(stream);
            // Writes only the int32 -2, which the receiver handles as end of file; storing it
            // under key -2 lets a resend include it.
            writer.Write(-2);
            byte[] data = stream.ToArray();
            FileDatas.Add(-2, data);
            connection.FileDataChannel.Send(data);
            return;
        }

        private bool TargetCheck(Peer peer)
        {
            // Returns true or throws; it never returns false.
            if (IsPeerConnected(peer))
            {
                return true;
            }
            throw new NullReferenceException("No peer connection.");
        }

        private void SendHeader(FileInfo file, WebRTCConnection connection, long compressedSize)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                using (BinaryWriter writer = new BinaryWriter(stream))
                {
                    // Writes -1, the original length, the compressed size and the chunk count as
                    // int64, then the name and the extension, which is the order ReceivingHeader
                    // reads.
                    writer.Write(-1);
                    writer.Write(file.Length);
                    writer.Write(compressedSize);
                    writer.Write(GetNumberOfMessages(compressedSize));
                    writer.Write(file.Name);
                    writer.Write(file.Extension);
                }
                // Starts a fresh FileDatas, so the header is key -1 and the chunk messages are
                // added after it.
                FileDatas = new Dictionary<int, byte[]>();
                byte[] data = stream.ToArray();
                FileDatas.Add(-1, data);
                // Begin transmission
                connection.FileDataChannel.Send(data);
                return;
            }
        }

        private long GetNumberOfMessages(long numBytes)
        {
            // Ceiling division by the chunk size: 2500 bytes give 2499/1000 + 1 = 3, 1000 bytes
            // give 1, and 0 bytes give 1, because -1/1000 truncates to 0.
            return ((numBytes - 1) / MAX_CHUNK_SIZE) + 1;
        }
    }
}
