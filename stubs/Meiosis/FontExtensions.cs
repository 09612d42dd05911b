// Stand-in for NGUI.Meiosis's font helper: replaces characters a font cannot draw.
using System.Text;
using UnityEngine;

namespace NGUI.Meiosis
{
    public static class FontExtensions
    {
        /// <summary>Each character the font lacks becomes <paramref name="replacement"/>. A headless font holds the printable
        /// characters of the Basic Multilingual Plane, so control, private-use and surrogate-pair characters (emoji) are replaced.</summary>
        public static string ReplaceUndefinedCharacter(this Font font, string text, char replacement)
        {
            if (string.IsNullOrEmpty(text)) return text;
            var sb = new StringBuilder(text.Length);
            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                if (char.IsHighSurrogate(c) && i + 1 < text.Length && char.IsLowSurrogate(text[i + 1])) { i++; sb.Append(replacement); }
                else if (char.IsSurrogate(c) || char.IsControl(c) || char.GetUnicodeCategory(c) == System.Globalization.UnicodeCategory.PrivateUse) sb.Append(replacement);
                else sb.Append(c);
            }
            return sb.ToString();
        }
    }
}
