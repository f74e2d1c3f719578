// Stand-in for UnityEngine.Texture2D: a blank placeholder of a given size. Textures loaded from
// image bytes (Resources, WWW) take their width and height from the PNG or JPEG header; the pixels
// are not decoded.
namespace UnityEngine
{
    public sealed class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        /// <summary>
        /// A texture sized as the PNG or JPEG image in the bytes, or null when they hold neither.
        /// </summary>
        internal static Texture2D FromImageBytes(byte[] data)
        {
            int width;
            int height;
            if (ReadPngSize(data, out width, out height) || ReadJpegSize(data, out width, out height))
            {
                return new Texture2D(width, height);
            }
            return null;
        }

        /// <summary>PNG: the 8-byte signature, then the IHDR chunk with width and height (big-endian).</summary>
        private static bool ReadPngSize(byte[] data, out int width, out int height)
        {
            width = 0;
            height = 0;
            byte[] signature = { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A };
            if (data == null || data.Length < 24)
            {
                return false;
            }
            for (int i = 0; i < signature.Length; i++)
            {
                if (data[i] != signature[i])
                {
                    return false;
                }
            }
            if (data[12] != 'I' || data[13] != 'H' || data[14] != 'D' || data[15] != 'R')
            {
                return false;
            }
            width = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
            height = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
            return true;
        }

        /// <summary>
        /// JPEG: walks the marker segments from SOI to the first start-of-frame (SOF0..SOF15 but
        /// DHT, JPG and DAC), which holds height and width (big-endian).
        /// </summary>
        private static bool ReadJpegSize(byte[] data, out int width, out int height)
        {
            width = 0;
            height = 0;
            if (data == null || data.Length < 4 || data[0] != 0xFF || data[1] != 0xD8)
            {
                return false;
            }
            int pos = 2;
            while (pos + 3 < data.Length)
            {
                if (data[pos] != 0xFF)
                {
                    return false;
                }
                byte marker = data[pos + 1];
                if (marker == 0xFF)
                {
                    // Fill byte before a marker.
                    pos++;
                    continue;
                }
                if (marker == 0x01 || (marker >= 0xD0 && marker <= 0xD7))
                {
                    // Markers without a length.
                    pos += 2;
                    continue;
                }
                int length = (data[pos + 2] << 8) | data[pos + 3];
                bool isFrame = marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC;
                if (isFrame)
                {
                    if (pos + 8 >= data.Length)
                    {
                        return false;
                    }
                    height = (data[pos + 5] << 8) | data[pos + 6];
                    width = (data[pos + 7] << 8) | data[pos + 8];
                    return true;
                }
                if (marker == 0xDA || marker == 0xD9)
                {
                    // Scan data or end of image before any frame header.
                    return false;
                }
                pos += 2 + length;
            }
            return false;
        }
    }
}
