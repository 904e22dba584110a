using System;
using System.Drawing;
using System.IO;

namespace SyneLin.WsBase.Utils
{
    /// <summary>Conversions of bitmaps to and from text.</summary>
    public static class BitmapConverter
    {
        /// <summary>
        /// The bitmap encoded in base64 (bare or as a "data:...;base64," URI); null when the text
        /// is not a base64 image.
        /// </summary>
        public static Bitmap FromBase64String(string value)
        {
            if (string.IsNullOrEmpty(value))
                return null;
            int start = value.IndexOf("base64,", StringComparison.OrdinalIgnoreCase);
            try
            {
                byte[] bytes = Convert.FromBase64String(start >= 0 ? value.Substring(start + 7) : value);
                // GDI+ needs the stream for the bitmap's lifetime, so it is not disposed here.
                return new Bitmap(new MemoryStream(bytes));
            }
            catch (FormatException)
            {
                return null;
            }
            catch (ArgumentException)
            {
                return null;
            }
        }
    }
}
