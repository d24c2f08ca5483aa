/*
 * Extracts the texts of a Datakit annotation as VirtualText records, or returns an empty array
 * when there are none or conversion fails. Only an annotation whose 2D sub-entity is a symbol is
 * read. Each text of the symbol's composite text gets its own location, bounds, rotation, font and
 * style, and all of them share the composite text's colour.
 */
using CAD2VR.CADImport.Conversion.Threaded.InternalContainers;
using LorneNex;
using System;
using UnityEngine;

namespace CAD2VR.CADImport.Conversion
{
    public class DatakitTextConverter
    {
        /// <summary>
        /// Any exception during conversion is logged through Unity and turned into an empty array,
        /// so callers never receive a failure.
        /// </summary>
        public VirtualText[] ConvertText(IDtk_Fdt fdt)
        {
            try
            {
                return InternalConvertText(fdt);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                return new VirtualText[0];
            }
        }

        private VirtualText[] InternalConvertText(IDtk_Fdt fdt)
        {
            if (fdt.IsNull())
            {
                return new VirtualText[0];
            }

            IDtk_2dEntity sub2D = fdt.Sub2DEntity();
            if (sub2D.IsNull())
            {
                return new VirtualText[0];
            }

            // A sub-entity that is not a symbol is disposed and yields no texts.
            if (sub2D.GetDtkType() != (int) IDtk_2dEntity.DtkType.DTK_FDT_SYMBOL)
            {
                sub2D.Dispose();
                return new VirtualText[0];
            }

            // The sub-entity handle is disposed once the symbol has handed out its composite text.
            IDtk_CompositeText compText = new Dtk_Symbol(sub2D).Texts();
            sub2D.Dispose();

            int[] textColor;
            using (var info = compText.GetInfo())
            using (var color = info.GetColor())
            {
                textColor = color.GetAsArray();
            }

            int nbText = compText.GetNumTexts();
            VirtualText[] texts = new VirtualText[nbText];
            for (int i = 0; i < nbText; i++)
            {
                IDtk_Text text = compText.GetText(i);
                IDtk_TextStyle style = text.TextStyle();
                IDtk_Font font = style.Font();
                float[] textLocation;
                float[] textBounds;
                float[] boundsCenter;

                using (var coords = text.InnerLocation())
                {
                    var val = coords.GetValues();
                    textLocation = new float[] { (float)(val[0]), (float)val[1], (float)val[2] };
                }

                using (var outerBB = text.GetOuterBoundingBox())
                {
                    using (var center = outerBB.GetMiddleCenterPoint())
                    {
                        var value = center.GetValues();
                        boundsCenter = new float[] { (float)value[0], (float)value[1], (float)value[2] };
                    }

                    // The size comes from the outer bounding box's X and Y lengths, with Z set to
                    // 0.
                    textBounds = new float[] { (float)outerBB.GetXLength(), (float)outerBB.GetYLength(), 0 };
                }

                double[] textXAxis = text.InnerXAxis().GetValues();
                double[] textYAxis = text.InnerYAxis().GetValues();
                // The X component of both text axes is negated, which mirrors them across the YZ
                // plane. LookRotation then takes the cross product of the two axes as forward and
                // the Y axis as up, and the quaternion is stored in x, y, z, w order.
                Vector3 xz = new Vector3((float)(-textXAxis[0]), (float)textXAxis[1], (float)textXAxis[2]);
                Vector3 xy = new Vector3((float)(-textYAxis[0]), (float)textYAxis[1], (float)textYAxis[2]);
                Quaternion rotation = Quaternion.LookRotation(Vector3.Cross(xz, xy), xy);
                float[] textRotation = new float[] { rotation[0], rotation[1], rotation[2], rotation[3] };

                texts[i] = new VirtualText()
                {
                    Text = text.Text(),
                    Height = (float)style.CharHeight(),
                    Justification = style.Justification(),
                    Rotation = textRotation,
                    Font = font.Name(),
                    FontStyle = style.FontStyle(),
                    Location = textLocation,
                    BoundsCenter = boundsCenter,
                    BoundsSize = textBounds,
                    AnchorType = text.AnchorType(),
                    Color = textColor
                };
            }

            return texts;
        }
    }
}
