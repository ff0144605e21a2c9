using System;
using System.Collections;

using 対訳ファイラー;
using JamaicanInterfaces;

namespace 過去問ユニット
{
    /// <summary>
    /// 例文探しの基本。カレットの単語(検索対象の単語)とその周辺の単語を覚え、
    /// 参考対訳からその単語を含む対を絞り込む。
    /// </summary>
    public class c例文を探せ : CComplexMatch
    {
        protected Reps reps;
        protected 英語の語尾変化比較 Ematch;
        public int searchTotal;
        public int maxRel = 7;
        public string[] 周辺の単語 = new string[0];
        public int 周辺の単語Count;
        public string 検索対象の単語;
        public string[] _候補のファイル名;

        public c例文を探せ(Reps xreps)
        {
            reps = xreps;
            Ematch = new 英語の語尾変化比較();
        }

        /// <summary>
        /// カレットの単語を検索対象にし、左右交互に近い順で周辺の単語を集める。
        /// expli が空でなければそれを検索対象にする。
        /// </summary>
        public virtual void 検索のための本文設定(string 本文, int caret, int cursorPos, string expli)
        {
            検索対象の単語 = null;
            周辺の単語 = new string[0];
            周辺の単語Count = 0;
            _候補のファイル名 = new string[0];
            // State is reset first, so every early return leaves an empty search rather than the
            // previous one.
            if (本文 == null || caret < 0 || caret >= 本文.Length) return;

            WordBreaker wb = c舞城.この文章に合ったwordBreakerの手配をお願いします(本文);
            wb.Split(本文, caret, cursorPos, expli);
            wb.Normalize();
            int idx = wb.文字カレットのある単語のインデックス;
            if (idx < 0 || idx >= wb.metaWords.Length) return;

            ArrayList list = new ArrayList();
            // A non-blank expli goes in first, so it becomes 検索対象の単語 and the caret word follows as
            // an ordinary neighbor.
            if (expli != null && wordBreakerCore.Normalize(expli).Trim() != "")
                list.Add(wordBreakerCore.Normalize(expli).Trim());
            // d = 0 takes the caret word, then left and right alternate outward until maxRel words
            // are taken or both ends are passed. With idx 3 and maxRel 7 the order is 3, 2, 4, 1,
            // 5, 0, 6.
            for (int d = 0; list.Count < maxRel && (idx - d >= 0 || idx + d < wb.metaWords.Length); d++)
            {
                if (idx - d >= 0) 周辺に追加(list, wb.metaWords[idx - d]);
                if (d > 0 && idx + d < wb.metaWords.Length && list.Count < maxRel) 周辺に追加(list, wb.metaWords[idx + d]);
            }
            if (list.Count == 0) return;
            周辺の単語 = (string[])list.ToArray(typeof(string));
            周辺の単語Count = 周辺の単語.Length;
            検索対象の単語 = 周辺の単語[0];
            検索条件設定(検索対象の単語);
        }

        private void 周辺に追加(ArrayList list, metaWord mw)
        {
            if (mw == null || mw.word == null || mw.word.Trim() == "") return;
            // The first entry is kept even if it is an ignored word, so the search always has a
            // target. Later ignored words and duplicates are dropped.
            if (list.Count > 0 && (mw.無視単語 || これは無視単語か(mw.word))) return;
            if (!list.Contains(mw.word)) list.Add(mw.word);
        }

        public bool これは無視単語か(string 単語)
        {
            if (c無視単語.Instance != null) return c無視単語.Instance.ですか(単語);
            return c無視単語.数字でつか(単語);
        }

        public string 尻尾きり(string str)
        {
            int n = wordBreakerCore.尻尾のながさ(str, 4);
            return str.Substring(0, str.Length - n);
        }

        /// <summary>ix から外すものを除く(既定では何も除かない)</summary>
        protected virtual int[] preProcessFoundData(int[] ix, c拡張用語集 用語集)
        {
            return ix;
        }

        /// <summary>周辺の単語を多く含む順に並べる</summary>
        public c拡張用語集 絞込み(c拡張用語集 既出集)
        {
            return 絞込み(既出集, true);
        }

        /// <summary>対訳の順のまま</summary>
        public c拡張用語集 フラットソート付き絞込み(c拡張用語集 既出集)
        {
            return 絞込み(既出集, false);
        }

        private c拡張用語集 絞込み(c拡張用語集 既出集, bool 周辺順)
        {
            if (既出集 == null || 検索対象の単語 == null) return null;
            string key = 尻尾きり(検索対象の単語.ToLower());
            // A word that is all tail leaves an empty key, and no search is made.
            if (key == "") return null;
            searchTotal = 既出集.Count;
            ArrayList hits = new ArrayList();
            ArrayList files = new ArrayList();
            for (int i = 0; i < 既出集.Count; i++)
            {
                用語対 yg = 既出集.get用語対(i);
                if (yg == null || yg.原語 == null) continue;
                if (!語頭で一致(yg.原語.ToLower(), key)) continue;
                hits.Add(i);
                cBasic用語集 shelf = 既出集.get用語集(i);
                files.Add(shelf == null ? null : shelf.saveFile);
            }
            _候補のファイル名 = (string[])files.ToArray(typeof(string));
            int[] ix = preProcessFoundData((int[])hits.ToArray(typeof(int)), 既出集);

            int[] score = new int[ix.Length];
            int[] order = new int[ix.Length];
            for (int k = 0; k < ix.Length; k++)
            {
                order[k] = k;
                string src = 既出集.get用語対(ix[k]).原語.ToLower();
                foreach (string w in 周辺の単語)
                    if (w != null && src.IndexOf(w.ToLower()) >= 0) score[k]++;
            }
            if (周辺順)
                Array.Sort(order, delegate(int a, int b) { return (score[a] != score[b]) ? score[b] - score[a] : a - b; });

            c拡張用語集 result = new c拡張用語集(reps);
            string[] names = new string[ix.Length];
            for (int k = 0; k < ix.Length; k++)
            {
                result.append無差別(既出集.get用語対(ix[order[k]]));
                // File names follow the same permutation, so names[k] stays aligned with result
                // entry k.
                names[k] = (_候補のファイル名 != null && order[k] < _候補のファイル名.Length) ? _候補のファイル名[order[k]] : null;
            }
            _候補のファイル名 = names;
            return result;
        }

        /// <summary>
        /// 語頭でだけ一致とみなす(文頭、区切りの後、文字種の変わり目、日本語の文字)
        /// </summary>
        private bool 語頭で一致(string src, string key)
        {
            for (int pos = Ematch.一致する位置(src, key, 0); pos >= 0; pos = Ematch.一致する位置(src, key, pos + 1))
            {
                // A match counts at the start of the text or right after a character in punc.
                if (pos == 0 || punc.IndexOf(src[pos - 1]) >= 0) return true;
                JapaneseWordBreaker.LangContext c = JapaneseWordBreaker.WhichLang(src[pos]);
                // A change of LangContext at the boundary also marks a word start.
                if (c != JapaneseWordBreaker.WhichLang(src[pos - 1])) return true;
                // In Japanese scripts any position counts, since words there are not separated.
                if (c == JapaneseWordBreaker.LangContext.Kanji || c == JapaneseWordBreaker.LangContext.Hira
                    || c == JapaneseWordBreaker.LangContext.Kata || c == JapaneseWordBreaker.LangContext.HanKata) return true;
                // Stops once no character follows the match, since the next search would start
                // past the end.
                if (pos + 1 >= src.Length) break;
            }
            return false;
        }
    }
}
