/*
 * Creates TextMeshPro labels for CAD text entries. Each non-empty text gets a child object under
 * the parent's cached transform, and the TextMeshPro component is added and configured while the
 * object's inactive ancestors are switched on for a moment. Color, font style, alignment, pivot,
 * position, rotation, scale and rect size all come from the text entry, with CAD units scaled by
 * 0.001 and an override color taking precedence.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using TMPro;
using MellaRix;
using CAD2VR.DataModel.Data.Rendered;

namespace CAD2VR.UnityExport.Factories
{
    /// <summary>
    /// Factory that creates Text Gameobjects.
    /// Not that there are problem with the sorting order, because all text objects use the same layer.
    /// </summary>
    public class TextFactory
    {
        private ImportCache<Transform> _parents;

        public TextFactory(ImportCache<Transform> parents)
        {
            _parents = parents;
        }

        /// <summary>
        /// Create a Text-Object in the unity scene.
        /// </summary>
        /// <param name="internalText">The text the contains information, like location and color.</param>
        /// <param name="parent">Parent of the text Gameobject.</param>
        /// <returns>The created text Gameobject.</returns>
        public Transform CreateText(InternalText internalText, IData parent, OverrideContainer overrideData)
        {
            // Empty text produces no object and returns null.
            if (internalText.Text.Length == 0)
            {
                return null;
            }

            Transform meshParent = _parents.Get(parent.AssemblyID);
            GameObject textObject = new GameObject("Text");
            textObject.transform.SetParent(meshParent);
            AddTextMesh(internalText, overrideData, textObject);

            return textObject.transform;
        }

        private void AddTextMesh(InternalText internalText, OverrideContainer overrideData, GameObject textObject)
        {
            List<GameObject> inactiveObjectsParents = new List<GameObject>();
            // Walks up from the new object while it is still inactive in the hierarchy and
            // activates each inactive ancestor, so the component is added to an active object.
            // Unity defers a component's initialization on inactive objects. The objects activated
            // here are switched off again at the end.
            for (Transform currentObject = textObject.transform; !textObject.activeInHierarchy && currentObject != null; currentObject = currentObject.parent)
            {
                if (!currentObject.gameObject.activeSelf)
                {
                    inactiveObjectsParents.Add(currentObject.gameObject);
                    currentObject.gameObject.SetActive(true);
                }
            }

            TextMeshPro text = textObject.AddComponent<TextMeshPro>();
            text.text = internalText.Text;
            text.enableWordWrapping = false;
            SetColor(text, internalText.Color, overrideData);
            SetFontStyle(text, internalText.FontStyle);
            SetJustification(text, internalText.Justification);
            CalculateTransform(internalText, textObject);

            for (int i = 0; i < inactiveObjectsParents.Count; i++)
            {
                inactiveObjectsParents[i].SetActive(false);
            }

        }

        private void CalculateTransform(InternalText internalText, GameObject textObject)
        {
            // Scale is height × 0.001 / 2.5, and the rect size is the bound size × 0.001 divided
            // by that scale. For example, height 5 and bound width 100 give scale 0.002 and rect
            // width 50, so the drawn width is 0.1, the same as the scaled bounds.
            float textScale = HeightToScale(internalText.Height);
            var boundig = internalText.InnerBounds;
            RectTransform rectTransform = textObject.GetComponent<RectTransform>();
            rectTransform.pivot = AnchorTypeToPivot(internalText.AnchorType);
            textObject.transform.localPosition = UnityConverter.ConvertPosition(internalText.Location.Values, 0.001f, true);
            // Rotation values are used directly as x, y, z, w, without the conversion applied to
            // the position.
            textObject.transform.localRotation = new Quaternion(internalText.Rotation.Values[0], internalText.Rotation.Values[1], internalText.Rotation.Values[2], internalText.Rotation.Values[3]);
            textObject.transform.localScale = new Vector3(textScale, textScale, textScale);
            rectTransform.sizeDelta = new Vector2(boundig.Size[0] * 0.001f / textScale, boundig.Size[1] * 0.001f / textScale);
        }

        /// <summary>
        /// 0 and any unknown value align left, 1 centers and 2 aligns right, all on the capline.
        /// </summary>
        private static void SetJustification(TextMeshPro text, int justificationType)
        {
            switch (justificationType)
            {
                case 1: text.alignment = TextAlignmentOptions.Capline; break;
                case 2: text.alignment = TextAlignmentOptions.CaplineRight; break;
                case 0:
                default: text.alignment = TextAlignmentOptions.CaplineLeft; break;
            }
        }

        /// <summary>
        /// 1 gives bold, 2 italic and 3 both; 0 and unknown values give normal.
        /// </summary>
        private static void SetFontStyle(TextMeshPro text, int fontStyle)
        {
            switch (fontStyle)
            {
                case 1: text.fontStyle = FontStyles.Bold; break;
                case 2: text.fontStyle = FontStyles.Italic; break;
                case 3: text.fontStyle = FontStyles.Bold | FontStyles.Italic; break;
                case 0:
                default: text.fontStyle = FontStyles.Normal; break;
            }
        }

        /// <summary>
        /// An override color wins without any validity check. Otherwise a missing or invalid text
        /// color falls back to black.
        /// </summary>
        private static void SetColor(TextMeshPro text, InternalColor textColor, OverrideContainer overrideData)
        {
            if (overrideData.Color != null)
            {
                text.color = UnityConverter.ConvertColor(overrideData.Color, out _);
                return;
            }
            if (textColor == null || !textColor.IsValid)
            {
                text.color = Color.black;
                return;
            }
            text.color = UnityConverter.ConvertColor(textColor.RGBA, out _);
        }

        private float HeightToScale(float height)
        {
            height *= 0.001f;
            return height / 2.5f;
        }

        /// <summary>
        /// Pivot x runs from 0 (left) to 1 (right) and y from 0 (bottom) to 1 (top). Values 1 to 8
        /// give top center, top right, middle left, center, middle right, bottom left, bottom
        /// center and bottom right, while 0 and unknown values give top left.
        /// </summary>
        private Vector2 AnchorTypeToPivot(int anchorType)
        {
            //   Primarily, the left or right alignment points are used, that is, the AnchorPositionType instances
            // AtCenterLeft, AtTopLeft, AtBottomLeft, AtCenterRight, AtTopRight and AtBottomRight, with the center
            // of top and bottom alignment being used with line or paragraph alignment.  The use of AtTopCenter, II
            // AtBottomCenter and AtMiddle are reserved for future use.
            switch (anchorType)
            {
                case 1: return new Vector2(0.5f, 1.0f);
                case 2: return new Vector2(1.0f, 1.0f);
                case 3: return new Vector2(0.0f, 0.5f);
                case 4: return new Vector2(0.5f, 0.5f);
                case 5: return new Vector2(1.0f, 0.5f);
                case 6: return new Vector2(0.0f, 0.0f);
                case 7: return new Vector2(0.5f, 0.0f);
                case 8: return new Vector2(1.0f, 0.0f);
                case 0:
                default: return new Vector2(0.0f, 1.0f);
            }
        }
    }
}
