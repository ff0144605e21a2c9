using System.Text;

namespace CharacterClassify {
    /// <summary>
    /// 文字種コードテーブルの本体。Unicode のブロックと各国のコードページから計算する
    /// </summary>
    internal partial class CodeCheckTable {
        /// <summary>
        /// Built once, on first use of the class. It holds one uint of flags per UTF-16 code unit,
        /// so a char can index it directly.
        /// </summary>
        internal static readonly uint[] checkTable_ = 作成();

        private static uint[] 作成() {
            uint[] t = new uint[0x10000];
            範囲(t, 0x3040, 0x30FF, KANA_CHARACTER);
            範囲(t, 0x31F0, 0x31FF, KANA_CHARACTER);
            範囲(t, 0xFF66, 0xFF9F, HALFWIDTH_KANA_CHARACTER);
            範囲(t, 0x1100, 0x11FF, HANGUL_CHARACTER);
            範囲(t, 0x3130, 0x318F, HANGUL_CHARACTER);
            範囲(t, 0xAC00, 0xD7A3, HANGUL_CHARACTER);
            範囲(t, 0xFFA0, 0xFFDC, HALFWIDTH_HANGUL_CHARACTER);
            範囲(t, 0x0000, 0x007F, ASCII_CHARACTER);
            範囲(t, 0xFF01, 0xFF5E, FULLWIDTH_ASCCI_CHARACTER);

            Encoding cn = Encoding.GetEncoding(936);
            Encoding jp = Encoding.GetEncoding(932);
            Encoding kr = Encoding.GetEncoding(949);
            // The loop and the two skips cover CJK Extension A (3400–4DBF), the unified block
            // (4E00–9FFF) and the compatibility block (F900–FAFF).
            for (int c = 0x3400; c <= 0xFAFF; c++) {
                if (c > 0x4DBF && c < 0x4E00) continue;
                if (c > 0x9FFF && c < 0xF900) continue;
                bool 中 = GB2312にある(cn, (char)c);
                bool 日 = 符号化できる(jp, (char)c);
                bool 韓 = 符号化できる(kr, (char)c);
                // A *_ONLY flag is set only when exactly one code page has the character.
                // Characters shared by two or three code pages get none.
                if (中 && !日 && !韓) t[c] |= CHINESE_ONLY_CHARACTER;
                if (日 && !中 && !韓) t[c] |= JAPANESE_ONLY_CHARACTER;
                if (韓 && !中 && !日) t[c] |= KOREAN_ONLY_CHARACTER;
            }
            return t;
        }

        private static void 範囲(uint[] t, int from, int to, uint flag) {
            for (int c = from; c <= to; c++) t[c] |= flag;
        }

        // GB2312 は cp936 (GBK) のうち両バイトとも 0xA1 以上の部分
        private static bool GB2312にある(Encoding e, char c) {
            byte[] b = e.GetBytes(c.ToString());
            // Two bytes, both at or above 0xA1, keep only the GB2312 area of cp936.
            return b.Length == 2 && b[0] >= 0xA1 && b[1] >= 0xA1 && 符号化できる(e, c);
        }

        private static bool 符号化できる(Encoding e, char c) {
            string s = c.ToString();
            // A character the code page lacks comes back as the fallback character, so the strings
            // differ.
            return e.GetString(e.GetBytes(s)) == s;
        }
    }
}
