/*
 * Matches an English chunk at a position in a sentence while tolerating common inflections: a
 * changed final e or y, a doubled consonant, and e, es, ed and ing endings. It narrows in stages,
 * from exact or case-folded comparison through word-boundary checks to suffix analysis. It reports
 * how it matched through MatchLength, AlikeFactor and _MatchLength語尾変化, which it resets on each
 * call.
 */
using System;
using System.Windows.Forms;
using JamaicanInterfaces;
using WordHash;

namespace 対訳ファイラー {
    public class 英語の語尾変化比較:単純比較 {

        /// <summary>
        /// Returns whether チャンク matches 文 at 開始位置. On success MatchLength is the compared length,
        /// and most failures set it to 0; AlikeFactor holds the value set by the stage that
        /// decided.
        /// </summary>
        public override bool チャンクの一致(string 文,int 開始位置,string チャンク)
        {
            _MatchLength語尾変化=0;
            AlikeFactor = 100;
            if (文.Length < 開始位置 + チャンク.Length) return false;
            MatchLength = チャンク.Length;
            bool 大文字始まり;
            string M2;
            string M1 = チャンク.ToUpper();
            string L1 = チャンク.ToLower();
            // Chunks with no letter case, such as Japanese text or digits, get no inflection
            // handling.
            if (L1 == M1)//チャンクに大文字小文字の区別がない。
            {
                return base.チャンクの一致(文, 開始位置, チャンク);
            }

            //M1=チャンクを大文字変換したもの。L1=チャンクを小文字変換したもの。
            //RawText=文の開始位置からチャンクの長さまでを取り出したもの
            string RawText = 文.Substring(開始位置, チャンク.Length);
            // An all-uppercase chunk is compared case-sensitively and is never allowed a changed
            // final letter; any other chunk is compared in lower case.
            if (チャンク == M1)//すべて大文字
            {
                大文字始まり=true;
                M2 = チャンク;
            }
            else
            {
                大文字始まり=false;
                M2 = L1;
                RawText = RawText.ToLower();
            }
            bool チャンクの最後が変更された = false;

            if (L1.Length < 1) return false;
            // A mismatch is forgiven only in the final letter of a chunk that is not all uppercase
            // and ends in e or y, with y allowed to become i. For example, chunk "make" against
            // "making" compares "maki" and fails, then "mak" equals "mak", so MatchLength drops to
            // 3.
            if (M2 != RawText)
            {
                if (大文字始まり ||
                    (チャンク[チャンク.Length - 1] != 'e' && チャンク[チャンク.Length - 1] != 'y'))
                {
                    MatchLength = 0;
                    return false;//e,ｙで終わらなければ、文字列が等しくない場合はダメ
                }
                if (チャンク[チャンク.Length-1] == 'y' && 
                    (RawText[RawText.Length-1] != 'y' && RawText[RawText.Length-1] != 'i'))//語尾ｙが、ｉにはならない。
                {
                    MatchLength = 0;
                    return false;
                }
                M2 = M2.Remove(M2.Length - 1, 1);//末尾の一文字を除いて、比較
                RawText = RawText.Remove(RawText.Length - 1, 1);
                MatchLength--;

                if (M2 != RawText)
                {
                    MatchLength = 0;
                    return false;
                }
                チャンクの最後が変更された = true;//eやyの変更があった場合は、S.マークの割増を適用しない。
            }
            // At end of sentence the match stands only if the final letter was kept, so "studi"
            // alone does not match "study".
            if (文.Length == 開始位置 + チャンク.Length)//文末（EOL)である
            {
                if (チャンクの最後が変更された)
                {
                    MatchLength = 0;
                    return false;
                }
                return true;

            }
            int remain = 文.Length - 開始位置 + チャンク.Length;

            // A following punctuation mark (punc), a following character above U+03FF such as
            // Japanese, or a script switch across the boundary ends the word. The same rule about
            // a changed final letter then applies.
            if (punc.IndexOf(文[開始位置 + チャンク.Length]) >= 0)
            {//S.の一致補正が入る。
                if (チャンクの最後が変更された) return false;
                return true;
            }
            int c0 = 文[開始位置 + チャンク.Length];
            int c1 = 文[開始位置 + チャンク.Length-1];
            if (文[開始位置 + チャンク.Length] > 0x3ff)
            {//いったん日本語が出現すればここで一致するとしてしまう。
                if (チャンクの最後が変更された) return false;
                return true;
            }
            if ((c0 <= 0x3ff && c1 > 0x3ff)|| (c0 > 0x3ff && c1<= 0x3ff)
                //直前に和英の混在が登場したとき
                )
            {
                if (チャンクの最後が変更された) return false;
                return true;
            }
            // From here the word continues in Latin-range letters, so the rest must be an
            // inflected ending.
            AlikeFactor = FactorS;
            remain = 文.Length - 開始位置 - チャンク.Length;
            if (remain == 0) return false;
            //すべて大文字でなくて、チャンクの長さが２以下なら、比較しない。
            if (チャンク.Length < 3 && !大文字始まり)return false;
            //まずは最も確かな単数－複数変化を探る

            AlikeFactor=80;
            int cix;
            // Extends the candidate to the next punctuation mark or the end of the sentence and
            // compares its normalized form with the chunk. For chunks that are not all uppercase,
            // it also compares case-insensitively with the normalized chunk, or with an e added to
            // the normalized text.
            for (cix = 0; 開始位置 + チャンク.Length + cix < 文.Length; cix++)
            {
                if (punc.IndexOf(文[開始位置 + チャンク.Length + cix]) >= 0)
                {
                    break;
                }
            }
            string TX1 = 文.Substring(開始位置, チャンク.Length + cix);//aiwa.のようなものでも、aiwa が正規化されるので、
            _MatchLength語尾変化 = TX1.Length;
            string FX1 = wordBreakerCore.Normalize(TX1);
            if (FX1 == チャンク) return true;
            string FX2;
            if (!大文字始まり)
            {
                FX2 = wordBreakerCore.Normalize(チャンク);
                if(FX1.ToLower() == FX2.ToLower()){
                    return true;
                }
                else if(FX1.ToLower() + "e" == FX2.ToLower()){
                    return true;
                }
            }
            string str;
            // For a chunk ending in e, the suffix is read from that e onward, so "make" reads
            // "es..." in "makes" and "ing" in "making". Otherwise a doubled final consonant after
            // a vowel is skipped when more than four characters remain, so "stopped it" is read
            // from "ed it".
            if (チャンク[チャンク.Length - 1] == 'e')
            {
                str = 文.Substring(開始位置 + チャンク.Length - 1);//末文字をもう一つ前に戻す。
                remain++;
            }
            else
            {
                str = 文.Substring(開始位置 + チャンク.Length);//
                char c = 文[開始位置 + チャンク.Length];
                if ("aeiou".IndexOf(c) < 0 && (開始位置 + チャンク.Length > 2) &&
                    ("aeiou".IndexOf(文[開始位置 + チャンク.Length - 2]) >= 0) &&
                    (文[開始位置 + チャンク.Length - 1] == c) && (remain > 4))
                {
                    str = 文.Substring(開始位置 + チャンク.Length + 1, remain - 1);//
                    remain--;
                }
            }


            string str1 = str.Substring(0, 1);
            AlikeFactor = FactorS;

            // Accepted endings are e, es or ed, and ing, each only when followed by end of
            // sentence or punctuation; ing is also accepted before a character above U+0400.
            // Anything else fails, and AlikeFactor keeps the value last set.
            if (str1 == "e")
            {
                if (remain == 1) { return true; }
                if (punc.IndexOf(str[1]) >= 0) { return true; }
            }
            if (remain < 2) return false;
            string str2 = str.Substring(0, 2);
            AlikeFactor = FactorS;
            if (str2 == "es" || str2 == "ed")
            {
                if (remain == 2) return true;
                if (punc.IndexOf(str[2]) >= 0) return true;
                MatchLength = 0;
                return false;
            }//esに続いて、記号が来たら一致！

            AlikeFactor = FactorER;
            if (remain < 3) return false;
            AlikeFactor = FactorISM;
            if (str.Substring(0, 3) != "ing")
            {
                MatchLength = 0;
                return false;
            }
            if (str.Substring(0, 3) == "ing") AlikeFactor = FactorS;
            if (remain == 3) return true;
            if (punc.IndexOf(str[3]) >= 0) return true;
            if (str[3] > 0x400) return true;
            MatchLength = 0;
            return false;//まだremainがカバーされていないケース



        }
    }

}
