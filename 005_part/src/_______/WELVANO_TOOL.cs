using System.Windows.Forms;
using JamaicanInterfaces;

namespace 対訳ファイラー
{
    /// <summary>
    /// Searches a sentence for a chunk as a whole word, using the ending-aware comparison.
    /// </summary>
    public class 単語が含まれるか : 英語の語尾変化比較
    {
        protected JapaneseWordBreaker jwb;
        public 単語が含まれるか()
        {
            jwb = new JapaneseWordBreaker();
        }
        public int 一部でない単語の一致(string 文, string チャンク)
        {
            return 一部でない単語の一致(文, チャンク, 0);

        }
        /// <summary>
        /// Returns the first position at or after ix where the chunk matches, or -1; ix past the
        /// end returns -1 at once.
        /// </summary>
        public int 一部でない単語の一致(string 文, string チャンク, int ix)
        {
            if (ix >= 文.Length) return -1;
            while (ix >= 0)
            {
                if (チャンクの一致(文, ix, チャンク)) return ix;
                // Jumps to the next word start (always past ix), so matches are tried only at word
                // boundaries; a negative result ends the loop.
                ix = jwb.findTop(文, ix);
            }
            return -1;
        }

    }
}
