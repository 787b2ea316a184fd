using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace win_iap_ymodem
{
    /// <summary>
    /// Converts an Intel HEX file into the .bin image that the update sends.
    /// </summary>
    public static class HexToBin
    {
        /// <summary>
        /// Writes name.bin beside name.hex: the image from the lowest to the highest address, with
        /// gaps filled with 0xFF. Returns false for a file it cannot read or convert.
        /// </summary>
        public static bool convertHexToBin(string hexPath)
        {
            try
            {
                Dictionary<long, byte> image = new Dictionary<long, byte>();
                long baseAddress = 0;

                foreach (string raw in File.ReadAllLines(hexPath))
                {
                    string line = raw.Trim();
                    if (line == "") continue;
                    if (line[0] != ':' || line.Length < 11 || line.Length % 2 == 0) return false;

                    // :LLAAAATT, LL data bytes, then the checksum that brings the sum to 0.
                    byte[] record = new byte[(line.Length - 1) / 2];
                    for (int i = 0; i < record.Length; i++)
                    {
                        record[i] = Convert.ToByte(line.Substring(1 + i * 2, 2), 16);
                    }
                    int length = record[0];
                    if (record.Length != length + 5) return false;
                    if (record.Sum(b => b) % 256 != 0) return false;

                    int offset = (record[1] << 8) | record[2];
                    switch (record[3])
                    {
                        case 0x00:
                            for (int i = 0; i < length; i++)
                            {
                                image[baseAddress + offset + i] = record[4 + i];
                            }
                            break;
                        case 0x01:
                            return WriteBin(hexPath, image);
                        case 0x02:
                            baseAddress = ((record[4] << 8) | record[5]) * 16L;
                            break;
                        case 0x04:
                            baseAddress = (long)((record[4] << 8) | record[5]) << 16;
                            break;
                        case 0x03:
                        case 0x05:
                            break;
                        default:
                            return false;
                    }
                }
                return WriteBin(hexPath, image);
            }
            catch (Exception)
            {
                return false;
            }
        }

        private static bool WriteBin(string hexPath, Dictionary<long, byte> image)
        {
            if (image.Count == 0) return false;

            long start = image.Keys.Min();
            byte[] bin = new byte[image.Keys.Max() - start + 1];
            for (int i = 0; i < bin.Length; i++)
            {
                bin[i] = 0xFF;
            }
            foreach (var pair in image)
            {
                bin[pair.Key - start] = pair.Value;
            }

            File.WriteAllBytes(Path.ChangeExtension(hexPath, ".bin"), bin);
            return true;
        }
    }
}
