/*
 * Reads and writes a fixed 28-byte header made of a two-character signature, a version number, a
 * 16-byte initialization vector and a 64-bit flags word, packed in that order in BitConverter's
 * platform byte order. The byte-array constructor parses the fields at fixed offsets and rejects
 * any header whose signature is not "CC". GetBytes writes the same fields back in the same order,
 * so a header parsed from bytes and written again gives the same 28 bytes.
 */
using CAD2VR.DataModel.Data.Rendered;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace CAD2VR.DataModel.Header
{
    public struct CCFileHeader
    {
        //Bytes 0-27
        public static int Size = sizeof(ushort) + sizeof(ushort) + sizeof(ulong) + sizeof(ulong) + sizeof(ulong);

        private ushort _signature;//2

        /// <summary>
        /// Length 2
        /// </summary>
        public string Signature //getter and setter for signature
        {
            get
            {
                // The first character comes from the high byte and the second from the low byte,
                // mirroring the setter; each byte becomes a character code from 0 to 255.
                ushort word = _signature;
                byte b1 = (byte)word;
                byte b2 = (byte)(word >> 8);

                var res = new StringBuilder();
                res.Append(Convert.ToChar(b2));
                res.Append(Convert.ToChar(b1));
                return res.ToString();
            }
            set
            {
                if (value.Length != 2)
                    throw new ArgumentException("The signature must have a length of 2");
                // The first character goes into the high 8 bits and the second into the low 8
                // bits, so the getter returns the two characters in the same order.
                var word = (Convert.ToInt16(value[0]) << 8) + Convert.ToInt16(value[1]);
                _signature = (ushort)word;
            }
        }

        private ushort _version;//2

        public ushort Version
        {
            get { return _version; }
            set { _version = value; }
        }

        private ulong _iv1;//8

        private ulong _iv2;//8

        /// <summary>
        /// length 16
        /// </summary>
        public byte[] IV
        {
            get
            {
                byte[] res = new byte[16];
                // The two halves are unpacked with the same BitConverter order used to pack them,
                // so setting 16 bytes and reading them back returns the same bytes.
                Array.Copy(BitConverter.GetBytes(_iv1), res, 8);
                Array.Copy(BitConverter.GetBytes(_iv2), 0, res, 8, 8);
                return res;
            }
            set
            {
                if (value.Length != 16)
                    throw new ArgumentException("The IV must have the length 16");
                _iv1 = BitConverter.ToUInt64(value, 0);
                _iv2 = BitConverter.ToUInt64(value, 8);
            }
        }

        private ulong _flags;//8

        public CCFileHeader(byte[] inputBytes)
        {
            if (inputBytes.Length != Size)
                throw new InvalidCCFileHeaderException("Header consists of " + Size + " bytes. Tried to initialize on with only " + inputBytes.Length + " bytes");

            // Offsets follow the field sizes: signature at 0-1, version at 2-3, IV at 4-19 and
            // flags at 20-27.
            _signature = BitConverter.ToUInt16(inputBytes,0);
            _version = BitConverter.ToUInt16(inputBytes,2);
            _iv1 = BitConverter.ToUInt64(inputBytes,4);
            _iv2 = BitConverter.ToUInt64(inputBytes,12);
            _flags = BitConverter.ToUInt64(inputBytes,20);

            // The signature is checked only after every field is read, so input of the right
            // length with any other signature still throws.
            if (Signature != "CC")
                throw new InvalidCCFileHeaderException("Invalid header data. Signature incorrect.");
        }

        public byte[] GetBytes()
        {
            byte[] sig = BitConverter.GetBytes(_signature);
            byte[] v = BitConverter.GetBytes(_version);

            byte[] iv = IV;

            byte[] f = BitConverter.GetBytes(_flags);

            // The fields are added in the order the constructor reads them, which keeps GetBytes
            // and the byte-array constructor inverse to each other.
            List<byte> data = new List<byte>(Size);
            data.AddRange(sig);
            data.AddRange(v);
            data.AddRange(iv);
            data.AddRange(f);
            if(data.Count!= Size)
                throw new Exception("Wrong size: " + data.Count);

            return data.ToArray();
        }
    }
}
