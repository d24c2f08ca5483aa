using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace MellaRix.GIF.Encoding
{
    /// <summary>
    /// Writes an animated GIF89a to a stream: Start writes the header, the first AddFrame the
    /// logical screen (with the first frame's palette as the global colour table) and the
    /// NETSCAPE2.0 loop block, every frame a graphic control extension with the frame delay, an
    /// image descriptor (later frames carry their own local colour table) and the LZW-compressed
    /// pixels; Finish writes the trailer. Each frame's palette holds its own colours, or, for more
    /// than 256, the colours of a median cut of its pixels.
    /// </summary>
    public class GIFEncoder
    {
        private const int MaxCodeBits = 12;

        private readonly int _repeat;
        private readonly int _sampleInterval;
        private int _delay;
        private Stream _stream;
        private bool _firstFrame;
        private int _width;
        private int _height;

        /// <summary>
        /// repeat: -1 plays once (no loop block), 0 loops forever, n loops n times. quality: 1 to 30,
        /// every quality-th pixel is sampled for the palette (1 is best, 10 the usual trade-off).
        /// </summary>
        public GIFEncoder(int repeat, int quality)
        {
            _repeat = repeat;
            _sampleInterval = Mathf.Clamp(quality, 1, 30);
        }

        /// <summary>Frame delay from frames per second (GIF counts hundredths of a second).</summary>
        public void SetFrameRate(float fps)
        {
            if (fps > 0f)
                _delay = Mathf.RoundToInt(100f / fps);
        }

        /// <summary>Begins a GIF on the stream; the caller keeps owning (and closes) the stream.</summary>
        public void Start(Stream stream)
        {
            _stream = stream ?? throw new ArgumentNullException(nameof(stream));
            _firstFrame = true;
            WriteString("GIF89a");
        }

        /// <summary>Appends a frame; all frames take the size of the first one.</summary>
        public void AddFrame(GIFFrame frame)
        {
            if (_stream == null)
                throw new InvalidOperationException("GIFEncoder.Start must be called before AddFrame.");
            if (frame == null)
                throw new ArgumentNullException(nameof(frame));

            if (_firstFrame)
            {
                _width = frame.Width;
                _height = frame.Height;
            }
            else if (frame.Width != _width || frame.Height != _height)
            {
                throw new ArgumentException("GIF frame is " + frame.Width + "x" + frame.Height + ", the animation " + _width + "x" + _height + ".");
            }

            Color32[] palette = BuildPalette(frame.Pixels);
            byte[] indices = MapPixels(frame.Pixels, palette);
            int tableBits = 1;
            while ((1 << tableBits) < palette.Length)
                tableBits++;

            if (_firstFrame)
            {
                WriteLogicalScreen(tableBits);
                WriteColorTable(palette, tableBits);
                if (_repeat >= 0)
                    WriteNetscapeExtension();
            }

            WriteGraphicControlExtension();
            WriteImageDescriptor(!_firstFrame, tableBits);
            if (!_firstFrame)
                WriteColorTable(palette, tableBits);
            WriteImageData(indices, Math.Max(2, tableBits));
            _firstFrame = false;
        }

        /// <summary>Writes the trailer and flushes the stream.</summary>
        public void Finish()
        {
            if (_stream == null)
                return;
            _stream.WriteByte(0x3B);
            _stream.Flush();
            _stream = null;
        }

        #region Blocks

        private void WriteLogicalScreen(int tableBits)
        {
            WriteShort(_width);
            WriteShort(_height);
            // Global colour table present, 8 bits colour resolution, not sorted, table size.
            _stream.WriteByte((byte)(0x80 | 0x70 | (tableBits - 1)));
            _stream.WriteByte(0); // background colour index
            _stream.WriteByte(0); // pixel aspect ratio: none given
        }

        private void WriteNetscapeExtension()
        {
            _stream.WriteByte(0x21);
            _stream.WriteByte(0xFF);
            _stream.WriteByte(11);
            WriteString("NETSCAPE2.0");
            _stream.WriteByte(3);
            _stream.WriteByte(1);
            WriteShort(_repeat);
            _stream.WriteByte(0);
        }

        private void WriteGraphicControlExtension()
        {
            _stream.WriteByte(0x21);
            _stream.WriteByte(0xF9);
            _stream.WriteByte(4);
            // Disposal 1 (leave the frame in place), no user input, no transparency.
            _stream.WriteByte(1 << 2);
            WriteShort(_delay);
            _stream.WriteByte(0); // transparent colour index (unused)
            _stream.WriteByte(0);
        }

        private void WriteImageDescriptor(bool localTable, int tableBits)
        {
            _stream.WriteByte(0x2C);
            WriteShort(0);
            WriteShort(0);
            WriteShort(_width);
            WriteShort(_height);
            _stream.WriteByte(localTable ? (byte)(0x80 | (tableBits - 1)) : (byte)0);
        }

        /// <summary>Writes 2^tableBits RGB entries, the palette padded with black.</summary>
        private void WriteColorTable(Color32[] palette, int tableBits)
        {
            int size = 1 << tableBits;
            byte[] table = new byte[size * 3];
            for (int i = 0; i < palette.Length; i++)
            {
                table[i * 3] = palette[i].r;
                table[i * 3 + 1] = palette[i].g;
                table[i * 3 + 2] = palette[i].b;
            }
            _stream.Write(table, 0, table.Length);
        }

        private void WriteShort(int value)
        {
            _stream.WriteByte((byte)(value & 0xFF));
            _stream.WriteByte((byte)((value >> 8) & 0xFF));
        }

        private void WriteString(string text)
        {
            foreach (char c in text)
                _stream.WriteByte((byte)c);
        }

        #endregion

        #region Palette

        /// <summary>
        /// Up to 256 colours: the frame's own colours when it has no more, else the means of the
        /// boxes of a median cut of every quality-th pixel (the box with the widest channel range is
        /// split at its median along that channel until there are 256 boxes).
        /// </summary>
        private Color32[] BuildPalette(Color32[] pixels)
        {
            var distinct = new HashSet<int>();
            for (int i = 0; i < pixels.Length && distinct.Count <= 256; i++)
                distinct.Add(Pack(pixels[i]));
            if (distinct.Count <= 256)
            {
                var exact = new Color32[distinct.Count];
                int n = 0;
                foreach (int rgb in distinct)
                    exact[n++] = Unpack(rgb);
                return exact;
            }

            var samples = new List<int>(pixels.Length / _sampleInterval + 1);
            for (int i = 0; i < pixels.Length; i += _sampleInterval)
                samples.Add(Pack(pixels[i]));

            int[] colors = samples.ToArray();
            int[] keys = new int[colors.Length];
            var boxes = new List<ColorBox> { new ColorBox(colors, 0, colors.Length) };
            while (boxes.Count < 256)
            {
                int best = -1;
                for (int b = 0; b < boxes.Count; b++)
                {
                    if (boxes[b].Count > 1 && boxes[b].Range > 0 && (best < 0 || boxes[b].Range > boxes[best].Range))
                        best = b;
                }
                if (best < 0)
                    break;

                ColorBox box = boxes[best];
                int shift = 16 - 8 * box.Channel;
                for (int i = box.Start; i < box.Start + box.Count; i++)
                    keys[i] = (colors[i] >> shift) & 0xFF;
                Array.Sort(keys, colors, box.Start, box.Count);
                int half = box.Count / 2;
                boxes[best] = new ColorBox(colors, box.Start, half);
                boxes.Add(new ColorBox(colors, box.Start + half, box.Count - half));
            }

            var palette = new Color32[boxes.Count];
            for (int b = 0; b < boxes.Count; b++)
            {
                long r = 0, g = 0, bl = 0;
                ColorBox box = boxes[b];
                for (int i = box.Start; i < box.Start + box.Count; i++)
                {
                    r += (colors[i] >> 16) & 0xFF;
                    g += (colors[i] >> 8) & 0xFF;
                    bl += colors[i] & 0xFF;
                }
                palette[b] = new Color32((byte)(r / box.Count), (byte)(g / box.Count), (byte)(bl / box.Count), 255);
            }
            return palette;
        }

        /// <summary>A run of colours of the median cut with its widest channel and that channel's range.</summary>
        private readonly struct ColorBox
        {
            public readonly int Start;
            public readonly int Count;
            public readonly int Channel;
            public readonly int Range;

            public ColorBox(int[] colors, int start, int count)
            {
                Start = start;
                Count = count;
                Channel = 0;
                Range = -1;
                for (int channel = 0; channel < 3; channel++)
                {
                    int shift = 16 - 8 * channel, min = 255, max = 0;
                    for (int i = start; i < start + count; i++)
                    {
                        int v = (colors[i] >> shift) & 0xFF;
                        if (v < min) min = v;
                        if (v > max) max = v;
                    }
                    if (max - min > Range)
                    {
                        Range = max - min;
                        Channel = channel;
                    }
                }
            }
        }

        /// <summary>
        /// Index of the palette colour of every pixel: exact when the palette holds all colours,
        /// else the nearest one, looked up once per 15-bit colour cell.
        /// </summary>
        private static byte[] MapPixels(Color32[] pixels, Color32[] palette)
        {
            var indices = new byte[pixels.Length];
            var exact = new Dictionary<int, byte>(palette.Length);
            for (int i = 0; i < palette.Length; i++)
                exact[Pack(palette[i])] = (byte)i;

            var cells = new short[1 << 15];
            for (int i = 0; i < cells.Length; i++)
                cells[i] = -1;

            for (int i = 0; i < pixels.Length; i++)
            {
                Color32 c = pixels[i];
                if (exact.TryGetValue(Pack(c), out byte index))
                {
                    indices[i] = index;
                    continue;
                }

                int cell = ((c.r >> 3) << 10) | ((c.g >> 3) << 5) | (c.b >> 3);
                if (cells[cell] < 0)
                    cells[cell] = Nearest(c, palette);
                indices[i] = (byte)cells[cell];
            }
            return indices;
        }

        private static byte Nearest(Color32 color, Color32[] palette)
        {
            int best = 0, bestDistance = int.MaxValue;
            for (int i = 0; i < palette.Length; i++)
            {
                int dr = color.r - palette[i].r, dg = color.g - palette[i].g, db = color.b - palette[i].b;
                int distance = dr * dr + dg * dg + db * db;
                if (distance < bestDistance)
                {
                    bestDistance = distance;
                    best = i;
                    if (distance == 0)
                        break;
                }
            }
            return (byte)best;
        }

        private static int Pack(Color32 c) => (c.r << 16) | (c.g << 8) | c.b;

        private static Color32 Unpack(int rgb) => new Color32((byte)(rgb >> 16), (byte)(rgb >> 8), (byte)rgb, 255);

        #endregion

        #region LZW

        /// <summary>
        /// The LZW minimum code size, then the compressed indices in sub-blocks of up to 255 bytes,
        /// then the block terminator. Codes start one bit wider than the minimum code size, grow
        /// with the table up to 12 bits, and a clear code restarts the table when it is full.
        /// </summary>
        private void WriteImageData(byte[] indices, int minCodeSize)
        {
            _stream.WriteByte((byte)minCodeSize);
            var output = new BitPacker(_stream);

            int clearCode = 1 << minCodeSize;
            int endCode = clearCode + 1;
            int codeSize = minCodeSize + 1;
            int nextCode = clearCode + 2;
            var table = new Dictionary<int, int>(4096);

            output.Write(clearCode, codeSize);
            int prefix = indices[0];
            for (int i = 1; i < indices.Length; i++)
            {
                int key = (prefix << 8) | indices[i];
                if (table.TryGetValue(key, out int code))
                {
                    prefix = code;
                    continue;
                }

                output.Write(prefix, codeSize);
                // A decoder adds its entry one code later, so it widens its codes at this point.
                if (nextCode == (1 << codeSize) && codeSize < MaxCodeBits)
                    codeSize++;
                if (nextCode < (1 << MaxCodeBits))
                {
                    table[key] = nextCode++;
                }
                else
                {
                    output.Write(clearCode, codeSize);
                    table.Clear();
                    codeSize = minCodeSize + 1;
                    nextCode = clearCode + 2;
                }
                prefix = indices[i];
            }

            output.Write(prefix, codeSize);
            if (nextCode == (1 << codeSize) && codeSize < MaxCodeBits)
                codeSize++;
            output.Write(endCode, codeSize);
            output.Flush();
            _stream.WriteByte(0);
        }

        /// <summary>Packs codes least significant bit first into data sub-blocks.</summary>
        private class BitPacker
        {
            private readonly Stream _stream;
            private readonly byte[] _block = new byte[255];
            private int _blockLength;
            private int _bits;
            private int _bitCount;

            public BitPacker(Stream stream)
            {
                _stream = stream;
            }

            public void Write(int code, int size)
            {
                _bits |= code << _bitCount;
                _bitCount += size;
                while (_bitCount >= 8)
                {
                    AddByte((byte)(_bits & 0xFF));
                    _bits >>= 8;
                    _bitCount -= 8;
                }
            }

            public void Flush()
            {
                if (_bitCount > 0)
                    AddByte((byte)(_bits & 0xFF));
                _bits = 0;
                _bitCount = 0;
                WriteBlock();
            }

            private void AddByte(byte value)
            {
                _block[_blockLength++] = value;
                if (_blockLength == 255)
                    WriteBlock();
            }

            private void WriteBlock()
            {
                if (_blockLength == 0)
                    return;
                _stream.WriteByte((byte)_blockLength);
                _stream.Write(_block, 0, _blockLength);
                _blockLength = 0;
            }
        }

        #endregion
    }
}
