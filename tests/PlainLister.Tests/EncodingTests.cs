/*
 * Checks two ways of finding a byte array's text encoding. MyEncoding.DetectEncodingFromBOM must
 * name the encoding whose preamble starts the bytes, or give null. For text written without a
 * mark, MyEncoding.GetCode and TextEncoding.GetEncoding must both name the code page used, and
 * both must give null for binary or tied input.
 */
using System.Linq;
using System.Text;
using melnolin.Wpf.Utility;
using Xunit;

namespace PlainLister.Tests
{
    public class EncodingTests
    {
        // 開く and 設定読み込み read a file through ReadTextFile: a byte order mark first, else GetCode.
        [Theory]
        [InlineData(new byte[] { 0xFE, 0xFF, 0x00, 0x41 }, 1201)]
        [InlineData(new byte[] { 0xFF, 0xFE, 0x41, 0x00 }, 1200)]
        [InlineData(new byte[] { 0xFF, 0xFE, 0x00, 0x00 }, 12000)]
        [InlineData(new byte[] { 0xEF, 0xBB, 0xBF, 0x41 }, 65001)]
        [InlineData(new byte[] { 0x00, 0x00, 0xFE, 0xFF }, 12001)]
        [InlineData(new byte[] { 0x41, 0x42, 0x43, 0x44 }, 0)]
        public void DetectEncodingFromBOM_NamesTheMarkThatGetEncodSkips(byte[] bytes, int codePage)
        {
            Encoding enc = MyEncoding.DetectEncodingFromBOM(bytes);

            // A null result maps to 0, so the row without a mark shares this assertion.
            Assert.Equal(codePage, enc?.CodePage ?? 0);
            if (enc != null)
            {
                byte[] mark = enc.GetPreamble();
                Assert.NotEmpty(mark);
                // FF FE 00 00 must give 12000, not 1200, so the longer mark has to be checked
                // before its two-byte prefix.
                Assert.Equal(mark, bytes.Take(mark.Length));
            }
        }

        [Theory]
        [InlineData(932, "りんご\r\nみかん\r\n{果物の一覧}")]
        [InlineData(51932, "りんご\r\nみかん\r\n{果物の一覧}")]
        [InlineData(65001, "りんご\r\nみかん\r\n{果物の一覧}")]
        [InlineData(50220, "りんご\r\nみかん\r\n{果物の一覧}")]
        [InlineData(20127, "apple\r\norange\r\n{fruit}")]
        [InlineData(1200, "AéB")]
        public void BothDetectors_NameTheEncodingOfTextWithoutMark(int codePage, string text)
        {
            byte[] bytes = Encoding.GetEncoding(codePage).GetBytes(text);
            Assert.Null(MyEncoding.DetectEncodingFromBOM(bytes));

            Encoding enc = MyEncoding.GetCode(bytes);
            Assert.Equal(codePage, enc.CodePage);
            // The round trip proves the detected encoding decodes the bytes back to the original
            // text, beyond matching the code page.
            Assert.Equal(text, enc.GetString(bytes));

            // The second detector must agree with GetCode on each row.
            Assert.Equal(codePage, TextEncoding.GetEncoding(bytes).CodePage);
        }

        [Fact]
        public void BothDetectors_GiveNullForBinaryDataAndForATie()
        {
            byte[] binary = { 0x41, 0x01, 0x80, 0x7F };
            byte[] tie = { 0xC3, 0xA9 };    // "é" in UTF-8 counts as much for EUC-JP

            Assert.Null(MyEncoding.GetCode(binary));
            Assert.Null(MyEncoding.GetCode(tie));
            Assert.Null(TextEncoding.GetEncoding(binary));
            Assert.Null(TextEncoding.GetEncoding(tie));
        }
    }
}
