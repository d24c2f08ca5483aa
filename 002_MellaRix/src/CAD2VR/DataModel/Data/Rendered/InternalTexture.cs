/*
 * Serializable texture for protobuf-net in one of two forms: encoded file bytes with a file type
 * number, or a per-pixel InternalColor array whose size must equal width times height. Both
 * constructors check that any scale and offset arrays hold exactly two values before assigning
 * anything. When those arrays are null, they fall back to scale (1, 1) and offset (0, 0).
 */
using ProtoBuf;
using System;
using System.Xml.Serialization;

namespace CAD2VR.DataModel.Data.Rendered
{
    [ProtoContract]
    public class InternalTexture
    {
		[ProtoMember(1)]
		public int PixelWidth { get; set; }

		[ProtoMember(2)]
		public int PixelHeight { get; set; }

		/// <summary>
		/// XmlIgnore keeps the pixel array out of XML output, but protobuf-net still writes it.
		/// </summary>
		[ProtoMember(3)]
        [XmlIgnore]
		public InternalColor[] Colors { get; set; }

		[ProtoMember(4)]
		public InternalVector2 Scale { get; set; }

		[ProtoMember(5)]
		public InternalVector2 Offset { get; set; }

		[ProtoMember(6)]
		public byte[] FileData { get; set; }

		[ProtoMember(7)]
		public int FileType { get; set; }

		public InternalTexture()
        {
            PixelWidth = 0;
            PixelHeight = 0;
            Colors = new InternalColor[0];
            Scale = new InternalVector2(1f, 1f);
            Offset = new InternalVector2(0f, 0f);
            FileData = new byte[0];
        }

		/// <summary>
		/// Colors is never set, so it stays null after this constructor. The file bytes are stored
		/// as given.
		/// </summary>
		public InternalTexture(int width, int height, byte[] fileData, int fileType, float[] scale, float[] offset)
		{
			if (scale != null && scale.Length != 2) {
				throw new ArgumentException("Scale must contain exactly two values");
			}
			else if (offset != null && offset.Length != 2) {
				throw new ArgumentException("Offset must contain exactly two values");
			}

			PixelWidth = width;
			PixelHeight = height;
			FileData = fileData;
			FileType = fileType;

			if (scale == null) {
				Scale = new InternalVector2(1f, 1f);
			}
			else{
				Scale = new InternalVector2(scale[0], scale[1]);
			}
			if (offset == null) {
				Offset = new InternalVector2(0f, 0f);
			}
			else{
				Offset = new InternalVector2(offset[0], offset[1]);
			}
		}

		/// <summary>
		/// FileData and FileType are never set here. A null colors array fails on Length.
		/// </summary>
		public InternalTexture(int width, int height, int[][] colors, float[] scale, float[] offset)
        {
            // A 4 by 2 texture needs exactly 8 colour entries; 7 or 9 entries throw with the
            // matching message.
            int expectedColorAmount = width * height;
            if (expectedColorAmount < colors.Length) {
                throw new ArgumentException("Colors array too large for resolution");
            } else if (expectedColorAmount > colors.Length) {
                throw new ArgumentException("Colors array doesn't fill the whole texture " + expectedColorAmount.ToString() + " / " + colors.Length.ToString());
            }

            if (scale != null && scale.Length != 2) {
                throw new ArgumentException("Scale must contain exactly two values");
            } else if (offset != null && offset.Length != 2) {
                throw new ArgumentException("Offset must contain exactly two values");
            }

            PixelWidth = width;
            PixelHeight = height;
            Colors = new InternalColor[colors.Length];
            // Each inner array goes to InternalColor as it is. The pixel count check does not look
            // at inner lengths.
            for (int i = 0; i < colors.Length; i++) {
                Colors[i] = new InternalColor(colors[i]);
            }

            if (scale == null) {
                Scale = new InternalVector2(1f, 1f);
            } else {
                Scale = new InternalVector2(scale[0], scale[1]);
            }
            if (offset == null) {
                Offset = new InternalVector2(0f, 0f);
            } else {
                Offset = new InternalVector2(offset[0], offset[1]);
            }
        }
    }
}
