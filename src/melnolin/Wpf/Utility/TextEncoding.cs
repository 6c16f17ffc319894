/*
 * Reads a file's leading bytes and guesses their text encoding. GetEncodingFromFile opens the
 * file, reads at most 1000 bytes and passes them to GetEncoding. GetEncoding returns ASCII for
 * 7-bit data without ESC. Otherwise, any control byte decides between UTF-16 and null. If there
 * are none, JIS escapes set a provisional result, and a strict winner among the SJIS, EUC and
 * UTF-8 byte counts replaces it. A UTF-16 result is finally replaced by an instance whose byte
 * order comes from the first two bytes.
 */
using System;
using System.Text;
using System.IO;
using System.Windows;

namespace melnolin.Wpf.Utility
{
    class TextEncoding
    {
        /// <summary>
        /// テキストエンコードの判定を行う
        /// </summary>
        /// <param name="fileName">ファイル名</param>
        /// <returns></returns>
        public static Encoding GetEncodingFromFile(string fileName)
        {
            // A missing file shows a message box and returns null, the same value that GetEncoding
            // returns for an undecided encoding.
            if (!File.Exists(fileName))
            {
                MessageBox.Show("指定のファイルは存在しません。");
                return null;
            }

            //ファイルを開く（一部だけ開いて、エンコードの判定を行う）
            FileStream fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            BinaryReader binary = new BinaryReader(fileStream);

            int fileSize = 0;
            // Capping the sample at 1000 bytes also keeps Convert.ToInt32 within range for any
            // file size.
            if (1000 < fileStream.Length)
            {
                //ファイルサイズが大きい場合は、先頭から1000バイトだけ
                //取り出して、エンコードの判定に利用する。
                fileSize = 1000;
            }
            else
            {
                //エンコードの判定に利用可能な文字列を取得
                fileSize = Convert.ToInt32(fileStream.Length);
            }

            //ファイルの一部（エンコードの判定に必要な情報）を取得
            byte[] bytes = binary.ReadBytes(fileSize);

            //クローズ
            fileStream.Close();
            binary.Close();

            return GetEncoding(bytes);
        }

        /// <summary>
        /// エンコードの判定を行う
        /// </summary>
        /// <param name="bytes">判定するためのbyte配列</param>
        /// <returns></returns>
        public static Encoding GetEncoding(byte[] bytes)
        {
            //変数定義
            Encoding enc = null;

            //サイズを取得
            int size = bytes.Length;

            //判定文字数
            int cntControl = 0;
            int cntSjis = 0;
            int cntEuc = 0;
            int cntUTF8 = 0;

            // cntLF counts 0x00 bytes that follow a byte of at most 127, but only at positions 1
            // through size-2, so the first and last bytes are never counted.
            int cntLF = 0;

            byte c1;
            byte c2;

            //ASCIIの判定
            bool bolAscii = true;
            // The loop does not stop early. Any byte above 0x7F, or ESC, clears the flag.
            for (int i = 0; i < size; i++)
            {
                if (bytes[i] > 0x7F)
                {
                    bolAscii = false;
                }
                if (bytes[i] == 0x1B)
                {
                    bolAscii = false;
                }
            }
            if (bolAscii)
            {
                return Encoding.ASCII;
            }

            ////ここからUTF8,ShiftJIS,EUCの判定を行う
            //1 コントロールコードの出現回数の取得
            try
            {
                for (int i = 0; i < size; i++)
                {
                    if (bytes[i] <= 0x6 || bytes[i] == 0x7F || bytes[i] == 0xFF)
                    {
                        cntControl++;
                        // For 41 00 42 00, i=1 counts because the preceding byte is 41. At i=3,
                        // size-1 > i is false, so that byte is not counted. The result is cntLF=1,
                        // which gives Unicode.
                        if (size - 1 > i && 0 < i && bytes[i] == 0x0 && bytes[i - 1] <= 127)
                        {
                            //UNICODE
                            cntLF++;
                        }
                    }
                }
            }
            catch
            {
                enc = null;
            }

            // Once any control byte is present, the result is settled here, and the JIS, SJIS, EUC
            // and UTF-8 checks are all skipped.
            if (0 < cntControl)
            {
                if (0 < cntLF)
                {
                    //UNICODE LF
                    enc = Encoding.Unicode;
                }
                else
                {
                    //それ以外
                    enc = null;
                }
            }
            else
            {
                for (int i = 0; i < size - 1; i++)
                {
                    c1 = bytes[i];
                    c2 = bytes[i + 1];

                    if (c1 == 0x1B)
                    {
                        //ESC
                        if (0x80 <= c2)
                        {
                            // ESC followed by a byte of 0x80 or higher returns ASCII at once,
                            // ending the whole detection.
                            return Encoding.ASCII;
                        }
                        else if ((size - 2 > i) && (c2 == 0x24) && (bytes[i + 2] == 0x40))
                        {
                            // ESC $ @ 	JIS X 0208-1978
                            enc = System.Text.Encoding.GetEncoding("iso-2022-jp");
                        }
                        else if ((size - 2 > i) && (c2 == 0x24) && (bytes[i + 2] == 0x42))
                        {
                            // ESC $ B 	JIS X 0208-1983
                            enc = System.Text.Encoding.GetEncoding("iso-2022-jp");
                        }
                        else if ((size - 5 > i) && (c2 == 0x26) && (bytes[i + 2] == 0x40) &&
                                    (bytes[i + 3] == 0x1B) && (bytes[i + 4] == 0x24) && (bytes[i + 5] == 0x42))
                        {
                            // ESC & @ ESC $ B 	JIS X 0208-1990
                            enc = System.Text.Encoding.GetEncoding("iso-2022-jp");
                        }
                        else if ((size - 3 > i) && (c2 == 0x24) && (bytes[i + 2] == 0x28) && (bytes[i + 3] == 0x44))
                        {
                            // ESC $ ( D 	JIS X 0212-1990
                            enc = System.Text.Encoding.GetEncoding("iso-2022-jp");
                        }
                        else if ((size - 2 > i) && (c2 == 0x28) && ((bytes[i + 2] == 0x42) || (bytes[i + 2] == 0x4A)))
                        {
                            // ESC ( B 	JIS X 0201 ラテン文字
                            // ESC ( J 	JIS X 0201 ラテン文字
                            enc = System.Text.Encoding.GetEncoding("iso-2022-jp");
                        }
                        else if ((size - 2 > i) && (c2 == 0x28) && (bytes[i + 2] == 0x49))
                        {
                            // ESC ( I 	JIS X 0201 片仮名
                            enc = System.Text.Encoding.GetEncoding("iso-2022-jp");
                        }
                        continue;
                    }
                }


                // ShiftJIS, UTF8 ,EUCパターン
                //2 ShiftJISの出現回数の取得
                for (int i = 0; i < size - 1; i++)
                {
                    c1 = bytes[i];
                    c2 = bytes[i + 1];
                    if (((0x81 <= c1) && (c1 <= 0x9F)) ||
                        ((0xE0 <= c1) && (c1 <= 0xFC)))
                    {
                        //判定文字数増加
                        if (((0x40 <= c2) && (c2 <= 0x7E)) ||
                            ((0x80 <= c2) && (c2 <= 0xFC)))
                        {
                            cntSjis += 2;
                            i++;
                        }
                    }
                }


                //3 EUCの出現回数の取得
                for (int i = 0; i < size - 1; i++)
                {
                    c1 = bytes[i];
                    c2 = bytes[i + 1];
                    if (((0xA1 <= c1) && (c1 <= 0xFE) && (0xA1 <= c2) && (c2 <= 0xFE)) ||
                        ((c1 == 0x8E) && (0xA1 <= c2) && (c2 <= 0xDF)))
                    {
                        //EUC除外文字0xA1座以下は使用しない

                        //判定文字数増加
                        cntEuc += 2;
                        i++;
                    }
                    else if (size - 2 > i)
                    {
                        if ((c1 == 0x8F) && (0xA1 <= c2) && (c2 <= 0xFE) &&
                                            (0xA1 <= bytes[i + 2]) && (bytes[i + 2] <= 0xFE))
                        {

                            //判定文字数増加
                            cntEuc += 3;
                            i += 2;
                        }
                    }
                }

                //4 UTF8の出現回数の取得
                for (int i = 0; i < size - 1; i++)
                {
                    c1 = bytes[i];
                    c2 = bytes[i + 1];
                    if ((0xC0 <= c1) && (c1 <= 0xDF) && (0x80 <= c2) && (c2 <= 0xBF))
                    {
                        //判定文字数増加
                        cntUTF8 += 2;
                        i++;
                    }
                    else if (size - 2 > i)
                    {
                        if ((0xE0 <= c1) && (c1 <= 0xEF) && (0x80 <= c2) && (c2 <= 0xBF) && (0x80 <= bytes[i + 2]) && (bytes[i + 2] <= 0xBF))
                        {
                            //判定文字数増加
                            cntUTF8 += 3;
                            i += 2;
                        }
                    }
                }

                //5 文字数の比較
                if (cntEuc > cntSjis && cntEuc > cntUTF8)
                {
                    enc = System.Text.Encoding.GetEncoding("euc-jp");
                }
                else if (cntSjis > cntEuc && cntSjis > cntUTF8)
                {
                    enc = System.Text.Encoding.GetEncoding("shift-jis");
                }
                else if (cntUTF8 > cntEuc && cntUTF8 > cntSjis)
                {
                    enc = System.Text.Encoding.UTF8;
                }
            }

            // enc can only equal Encoding.Unicode through the control-byte branch, which needs
            // cntLF > 0 and so at least three bytes. That makes bytes[0] and bytes[1] always valid
            // to read here.
            if (enc == System.Text.Encoding.Unicode)
            {
                if (bytes[0] == 0xFF && bytes[1] == 0xFE)
                {
                    //UNICODE
                    enc = new UnicodeEncoding(false, true);
                }
                else if (bytes[0] == 0xFE && bytes[1] == 0xFF)
                {
                    //UNICODE(BigEndian)
                    enc = new UnicodeEncoding(true, true);
                }
                else
                {
                    // Without a recognized mark, the result is little-endian with byteOrderMark
                    // set, the same as for a leading FF FE.
                    enc = new UnicodeEncoding(false, true);
                }
            }

            return enc;
        }
    }
}
