/*
 * Guesses the text encoding of a byte array in two independent ways, with no shared state.
 * DetectEncodingFromBOM looks only at a leading byte-order mark. GetCode looks at the content: it
 * rejects binary-looking data or reports UTF-16, then tries pure ASCII, then JIS escape sequences,
 * and finally counts byte pairs and triples that fit SJIS, EUC and UTF-8, picking the single
 * highest count. Both return null when they cannot decide, so callers must handle null.
 */
using System.Text;

namespace PlainLister
{
    class MyEncoding
    {
        public static Encoding DetectEncodingFromBOM(byte[] bytes)
        {
            // With fewer than two bytes no mark can match. A null array throws here instead of
            // returning null.
            if (bytes.Length < 2) return null;

            if (bytes[0] == 0xFE && bytes[1] == 0xFF)
            {
                return new UnicodeEncoding(bigEndian: true, byteOrderMark: true);
            }
            else if (bytes[0] == 0xFF && bytes[1] == 0xFE)
            {
                // FF FE 00 00 begins with the same two bytes as the UTF-16 little-endian mark, so
                // the longer mark must be tested first. For example, FF FE 41 00 gives UTF-16 LE,
                // while FF FE 00 00 gives UTF-32 LE.
                if (4 <= bytes.Length && bytes[2] == 0x00 && bytes[3] == 0x00)
                {
                    return new UTF32Encoding(bigEndian: false, byteOrderMark: true);
                }
                else
                {
                    return new UnicodeEncoding(bigEndian: false, byteOrderMark: true);
                }
            }
            if (bytes.Length < 3) return null;
            if (bytes[0] == 0xEF && bytes[1] == 0xBB && bytes[2] == 0xBF)
            {
                // throwOnInvalidBytes makes decoding throw on malformed sequences instead of
                // substituting characters.
                return new UTF8Encoding(encoderShouldEmitUTF8Identifier: true, throwOnInvalidBytes: true);
            }
            if (bytes.Length < 4) return null;
            if (bytes[0] == 0x00 && bytes[1] == 0x00 &&
                bytes[2] == 0xFE && bytes[3] == 0xFF)
            {
                return new UTF32Encoding(bigEndian: true, byteOrderMark: true);
            }
            return null;
        }

        /// <summary>
        /// For an empty array every loop is skipped and isAscii stays true, so the result is ASCII.
        /// </summary>
        public static Encoding GetCode(byte[] bytes)
        {
            int max = bytes.Length;
            byte c1, c2, c3, c4;

            #region 制御文字
            bool exitLoop = false;
            for (int i = 0; i < max; i++)
            {
                c1 = bytes[i];
                // Any byte from 0x00 to 0x06, or 0x7F or 0xFF, marks the data as binary. The scan
                // keeps going, though, and returns Unicode as soon as a 0x00 is followed by a byte
                // of at most 0x7F. For example, with 41 00 42 00, i=1 sees 00 followed by 42 and
                // returns Unicode.
                if ((c1 <= 0x06) || (c1 == 0x7F) || (c1 == 0xFF))
                {
                    //'binary'
                    exitLoop = true;
                    if ((c1 == 0x00) && (i < max - 1) && (bytes[i + 1] <= 0x7F))
                    {
                        return Encoding.Unicode;
                    }
                }
            }
            // Binary data with no qualifying 0x00 pair ends here as null.
            if (exitLoop)
            {
                return null;
            }
            #endregion 制御文字

            #region ASCII
            // ESC (0x1B) counts as non-ASCII so that JIS text, which is otherwise 7-bit, reaches
            // the escape-sequence scan.
            bool isAscii = true;
            for (int i = 0; i < max; i++)
            {
                c1 = bytes[i];
                if ((c1 == 0x1B) || (0x80 <= c1))
                {
                    isAscii = false;
                    break;
                }
            }
            if (isAscii)
            {
                return Encoding.ASCII;
            }
            #endregion ASCII

            #region JIS
            // The bound leaves room for three bytes. The four- and six-byte sequences check their
            // own extra bounds before indexing. The first listed escape sequence returns code page
            // 50220 at once.
            for (int i = 0; i < max - 2; i++)
            {
                c1 = bytes[i];
                c2 = bytes[i + 1];
                c3 = bytes[i + 2];
                if (c1 == 0x1b)
                {
                    //ESC
                    if ((c2 == 0x24) && (c3 == 0x40))
                    {
                        // ESC $ @ 
                        return System.Text.Encoding.GetEncoding(50220);
                    }
                    else if ((c2 == 0x24) && (c3 == 0x42))
                    {
                        // ESC $ B
                        return System.Text.Encoding.GetEncoding(50220);
                    }
                    else if ((c2 == 0x28) && (c3 == 0x42))
                    {
                        // ESC ( B
                        return System.Text.Encoding.GetEncoding(50220);
                    }
                    else if ((c2 == 0x28) && (c3 == 0x4A))
                    {
                        // ESC ( J
                        return System.Text.Encoding.GetEncoding(50220);
                    }
                    else if ((c2 == 0x28) && (c3 == 0x49))
                    {
                        // ESC ( I
                        return System.Text.Encoding.GetEncoding(50220);
                    }
                    else if (i < max - 3)
                    {
                        c4 = bytes[i + 3];
                        if ((c2 == 0x24) && (c3 == 0x28) && (c4 == 0x44))
                        {
                            // ESC $ ( D
                            return System.Text.Encoding.GetEncoding(50220);
                        }
                        else if ((i < max - 5) &&
                                 (c2 == 0x26) && (c3 == 0x40) && (c4 == 0x1B) &&
                                 (bytes[i + 4] == 0x24) && (bytes[i + 5] == 0x42))
                        {
                            // ESC & @ ESC $ B
                            return System.Text.Encoding.GetEncoding(50220);
                        }
                    }
                }
            }
            #endregion JIS

            // Each counter adds the number of bytes in every sequence that matches its scheme. The
            // three counts are only compared with each other.
            int sjisCount = 0;
            int eucCount = 0;
            int utf8Count = 0;

            #region SJIS
            // A lead byte of 0x81–0x9F or 0xE0–0xFC followed by a trail byte of 0x40–0x7E or
            // 0x80–0xFC counts 2 and skips the trail. A lead byte without a valid trail byte
            // advances by one only.
            for (int i = 0; i < max - 1; i++)
            {
                c1 = bytes[i];
                c2 = bytes[i + 1];
                if (((0x81 <= c1) && (c1 <= 0x9F)) || ((0xE0 <= c1) && (c1 <= 0xFC)))
                {
                    if (((0x40 <= c2) && (c2 <= 0x7E)) || ((0x80 <= c2) && (c2 <= 0xFC)))
                    {
                        sjisCount += 2;
                        i++;
                    }
                }
            }
            #endregion SJIS

            #region EUC
            // This accepts two-byte pairs whose bytes are both in 0xA1–0xFE, and 0x8E followed by
            // 0xA1–0xDF. A three-byte form starting with 0x8F is tried only when no pair matched
            // and a third byte exists.
            for (int i = 0; i < max - 1; i++)
            {
                c1 = bytes[i];
                c2 = bytes[i + 1];
                if (((0xA1 <= c1) && (c1 <= 0xFE) && (0xA1 <= c2) && (c2 <= 0xFE)) ||
                    ((c1 == 0x8E) && (0xA1 <= c2) && (c2 <= 0xDF)))
                {
                    //EUC除外文字0xA1座以下は使用しない
                    eucCount += 2;
                    i++;
                }
                else if (i < max - 2)
                {
                    c3 = bytes[i + 2];
                    if ((c1 == 0x8F) && (0xA1 <= c2) && (c2 <= 0xFE) &&
                                        (0xA1 <= c3) && (c3 <= 0xFE))
                    {
                        eucCount += 3;
                        i += 2;
                    }
                }
            }
            #endregion EUC

            #region UTF8
            // Only two-byte (lead 0xC0–0xDF) and three-byte (lead 0xE0–0xEF) forms are counted, so
            // four-byte sequences add nothing.
            for (int i = 0; i < max - 1; i++)
            {
                c1 = bytes[i];
                c2 = bytes[i + 1];
                if ((0xC0 <= c1) && (c1 <= 0xDF) && (0x80 <= c2) && (c2 <= 0xBF))
                {
                    utf8Count += 2;
                    i++;
                }
                else if (i < max - 2)
                {
                    c3 = bytes[i + 2];
                    if ((0xE0 <= c1) && (c1 <= 0xEF) && (0x80 <= c2) && (c2 <= 0xBF) &&
                                                        (0x80 <= c3) && (c3 <= 0xBF))
                    {
                        utf8Count += 3;
                        i += 2;
                    }
                }
            }
            #endregion UTF8

            // Only a strict winner is chosen. For E3 81 82, SJIS counts 2, EUC counts 0 and UTF-8
            // counts 3, so the result is UTF-8. For C3 A9, EUC and UTF-8 both count 2, which is a
            // tie, so the result is null.
            if (eucCount > sjisCount && eucCount > utf8Count)
            {
                return Encoding.GetEncoding(51932);
            }
            else if (sjisCount > eucCount && sjisCount > utf8Count)
            {
                return Encoding.GetEncoding(932);
            }
            else if (utf8Count > eucCount && utf8Count > sjisCount)
            {
                return Encoding.UTF8;
            }
            return null;
        }
    }
}
