/*
 * Serializable bundle of a sprite and four state colors, all white by default; Copy creates a new
 * Style and fills it through CopyFrom.
 */
using System;
using SRF;
using UnityEngine;

namespace SRF.UI
{
    [Serializable]
    public class Style
    {
        public Sprite Image;

        public Color ActiveColor = Color.white;

        public Color DisabledColor = Color.white;

        public Color HoverColor = Color.white;

        public Color NormalColor = Color.white;

        public Style Copy()
        {
            var style = new Style();
            style.CopyFrom(this);
            return style;
        }

        /// <summary>
        /// Assigns every field from the given style; colors are structs and are duplicated, while
        /// the sprite reference is shared by both styles.
        /// </summary>
        public void CopyFrom(Style style)
        {
            Image = style.Image;
            NormalColor = style.NormalColor;
            HoverColor = style.HoverColor;
            ActiveColor = style.ActiveColor;
            DisabledColor = style.DisabledColor;
        }
    }
}
