using System;
using System.Collections.Generic;

namespace GALMEZA.Utilities
{
    public static class ArrayUtilities
    {
        /// <summary>
        /// Returns the two's complement of the byte sum, so all payload bytes plus the checksum add
        /// up to 0 mod 256. Example: {0x01, 0x02} sums to 3, and 0xFF - 3 + 1 = 0xFD; 3 + 0xFD =
        /// 0x100. An empty payload gives 0x00.
        /// </summary>
        public static byte CalculateChecksum(byte[] payload)
        {
            int w16Cks = 0;
            for (int i = 0; i < payload.Length; i++)
            {
                w16Cks += payload[i];
            }
            // Large sums make this negative, but the byte cast keeps only the low 8 bits, so the
            // result is still correct mod 256.
            w16Cks = 0xFF - w16Cks + 1; //2's complement formula
            return (byte)w16Cks;
        }

        /// <summary>
        ///     Converts a ByteArray to a string with the Format "XX XX XX XX".
        ///     A Value can be used to indicate the maximum length the ByteArray has to be.
        /// </summary>
        public static string ByteArrayToHexString(byte[] byteArray, int length, bool interByteSpace)
            => StringUtilities.ByteArrayToHexString(byteArray, length, interByteSpace);

        /// <summary>
        ///     Converts a ByteArray to a string with the Format "XX XX XX XX".
        /// </summary>
        public static string ByteArrayToHexString(byte[] byteArray, bool interByteSpace)
            => ByteArrayToHexString(byteArray, byteArray.Length, interByteSpace);

        public static int CompareBuffers<T>(T[] buffer1, T[] buffer2, int length) where T : IComparable<T>
            => CompareBuffers<T>(buffer1, 0, buffer2, 0, length);

        /// <summary>
        /// Returns 0 when the ranges match, -1 or -2 when a buffer is too short, and otherwise a
        /// positive 1-based index. Elements are compared with Equals. A length of 0 returns 0.
        /// </summary>
        public static int CompareBuffers<T>(T[] buffer1, int offset1, T[] buffer2, int offset2, int length) where T : IComparable<T>
        {
            if (buffer1.Length < ( length + offset1 ))
            {
                return -1; // First buffer does not have enough length.
            }
            if (buffer2.Length < ( length + offset2))
            {
                return -2; // Second buffer does not have enough length.
            }
            int bufferOne_index = offset1;
            int bufferTwo_Index = offset2;
            while (bufferOne_index < offset1 + length)
            {
                if (!buffer1[bufferOne_index].Equals(buffer2[bufferTwo_Index]))
                {
                    // The index counts from the start of buffer1, not from offset1. With offset1 =
                    // 4, a mismatch on the first compared element returns 5.
                    return bufferOne_index + 1; // Return 1-based index position of comparison failure.
                }
                bufferOne_index++;
                bufferTwo_Index++;
            }

            return 0;    //both byte arrays are equal
        }

        public static IEnumerable<byte[]> SplitLines(byte[] input)
        {
            // Only the CR LF pair splits lines. A lone LF stays inside its segment.
            byte[] NEWLINE = { 0x0D, 0x0a };
            return SplitBySeparator(input, NEWLINE);
        }

        /// <summary>
        /// Back-to-back separators, or a separator at the start, produce empty segments. A
        /// separator at the very end adds no empty trailing segment. Empty input gives an empty
        /// list.
        /// </summary>
        public static IEnumerable<byte[]> SplitBySeparator(byte[] input, byte[] separator)
        {
            var output = new List<byte[]>();
            var scan_idx = 0;

            for (int i = 0; i < input.Length; i++)
            {
                if (IsChunkEqual(input, separator, i))
                {
                    // Found a new segment
                    byte[] segment = new byte[i - scan_idx];
                    Array.Copy(input, scan_idx, segment, 0, segment.Length);
                    output.Add(segment);

                    // Update scanning position
                    scan_idx = i + separator.Length;
                    // Skips the rest of the separator so its bytes are not matched again. The
                    // loop's i++ supplies the final step.
                    i += separator.Length - 1;
                }
            }

            // Check if there's a segment at the end of the line
            if ((input.Length - scan_idx) > 0)
            {
                byte[] last_segment = new byte[input.Length - scan_idx];
                Array.Copy(input, scan_idx, last_segment, 0, last_segment.Length);
                output.Add(last_segment);
            }

            return output;
        }

        private static bool IsChunkEqual(byte[] input, byte[] chunk, int offset)
        {
            for (int i = 0; i < chunk.Length; i++)
            {
                // A separator cut off by the end of input counts as no match, so those bytes stay
                // in the last segment.
                if (( i + offset >= input.Length ) || ( input[offset + i] != chunk[i] ))
                {
                    return false;
                }
            }
            return true;
        }
    }
}
