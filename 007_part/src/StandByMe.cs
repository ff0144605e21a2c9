/*
 * Finds glossary entries related to the word at the caret. cStandByMe turns the text around the
 * caret into a search word and a list of neighbouring words, taken alternately from the left and
 * right of it. It then scans every glossary in a c拡張用語集 for entries whose lowercased 原語 contains
 * the search word at a plausible word boundary, and returns their running indices. c既出文を探せ stores
 * a current index before handing off to the base filtering. Its preProcessFoundData drops that
 * index and any unresolvable hits, and keeps _候補のファイル名 aligned with the indices that remain.
 */
using System;

using 対訳ファイラー;
using JamaicanInterfaces;

using Application = System.Windows.Forms.Application;

namespace 過去問ユニット
{
    /// <summary>
    /// 周辺の既出語一覧のこと。現在のカレットを中心にして、
    /// 可能な限り多くの前後の語順の単語リストを作り、既出文を探す。
    /// </summary>
    public class cStandByMe : c例文を探せ
    {
        protected string[] words;
        protected int center;
        public cStandByMe(int count)
            : base(null)
        {
            words = new string[count];
            // center is the midpoint of count: count 7 gives 3, and count 0 gives an empty array
            // and center 0.
            center = count / 2;
            reps = Reps.globalReps;
        }
        public int[] 検索(string 文字列, c拡張用語集 yg)
        {
            int tggI;
            string tgg, tgg_;
            int numFound = 0;
            int tggCount = yg.Count;
            if (tggCount == 0)
            {
                return null;
            }
            // The needle is the first entry of 検索単語 with 尻尾きり applied, and 文字列 is never read, so
            // 検索単語 must already hold at least one entry.
            tgg_ = 尻尾きり(検索単語[0][0]);

            int tggL = yg.Count;
            int tggLC = yg.用語集Count;
            // counter is a running index across all glossaries taken in order, and the second pass
            // passes these same values to yg.get用語対.
            int counter = 0;
            searchTotal = tggL;
            int[] ix = new int[tggL];
            int tggLI;
            for (tggLI = 0; tggLI < tggLC; tggLI++)
            {
                cBasic用語集 mT = yg.用語棚から用語集を引き出す(tggLI);
                単純比較 Gmatch = new 英語の語尾変化比較();
                int mTL = mT.Length;
                int i;
                for (i = 0; i < mTL; i++)
                {
                    // Every 100 entries the status line shows hits@scanned/total, and DoEvents
                    // keeps the window responsive during a long scan.
                    if (counter % 100 == 0 && reps != null)
                    {
                        reps.Status.setLine(numFound + "@" + counter + "/" + tggL);
                        Application.DoEvents();
                    }
                    用語対 ejmem = (用語対)mT.用語対集[i];
                    // Empty slots still advance counter, so the indices of later entries stay
                    // aligned.
                    if (ejmem == null || ejmem.原語 == null)
                    {
                        ++counter;
                        continue;
                    }
                    string tmgs = ejmem.原語.ToLower();
                    int matchpos = Gmatch.一致する位置(tmgs, tgg_, 0);
                    bool match = false;
                    // A hit is accepted at the start of the string, or after a punc character when
                    // the matched character is not a half- or full-width space, or where the
                    // characters on either side of the hit have different contexts, or inside
                    // Kanji, Hira, Kata or HanKata script. Any other hit, where both characters
                    // share a non-Japanese context, is rejected.
                    if (matchpos >= 0)
                    {
                        if (matchpos == 0)
                        {
                            match |= true;
                        }
                        else if (
                            punc.IndexOf(tmgs[matchpos - 1]) >= 0
                            && " 　".IndexOf(tmgs[matchpos]) < 0
                            )
                        {
                            match = true;
                        }
                        else
                        {
                            JapaneseWordBreaker.LangContext c1 = JapaneseWordBreaker.WhichLang(tmgs[matchpos - 1]);
                            JapaneseWordBreaker.LangContext c2 = JapaneseWordBreaker.WhichLang(tmgs[matchpos]);
                            if (c1 != c2)
                            {
                                match = true;
                            }
                            else if (c1 == JapaneseWordBreaker.LangContext.Kanji || c1 == JapaneseWordBreaker.LangContext.Hira
                                || c1 == JapaneseWordBreaker.LangContext.Kata || c1 == JapaneseWordBreaker.LangContext.HanKata)
                            {
                                match = true;
                            }
                        }
                    }
                    if (match)
                    {
                        // ix has yg.Count slots, and numFound grows by at most one for each
                        // scanned entry.
                        ix[numFound] = counter;
                        numFound++;
                    }
                    counter++;
                }
            }
            // This pass re-fetches each candidate by its running index and keeps it only if Ematch
            // also finds tgg_ in the lowercased 原語, so every result must satisfy both comparers.
            int totalFound2 = 0;
            int[] ix2 = new int[numFound + 1];
            int numFound2 = 0;

            totalFound2 = 0;
            numFound2 = 0;
            for (tggI = 0; tggI < numFound; tggI++)
            {
                int i = ix[tggI];
                用語対 kv = yg.get用語対(i);
                if (kv != null)
                {
                    tgg = kv.原語.ToLower();
                    if (tgg_ != null && Ematch.一致する位置(tgg, tgg_) >= 0)
                    {
                        ++totalFound2;
                        ix2[numFound2] = i;
                        ++numFound2;
                    }
                }
            }
            // Hits are copied into an exactly sized array; no hits, like an empty glossary, yield
            // null rather than an empty array.
            if (numFound2 > 0)
            {
                int[] ix2a;
                ix2a = new int[numFound2];
                for (tggI = 0; tggI < numFound2; tggI++)
                {
                    ix2a[tggI] = ix2[tggI];
                }
                return ix2a;
            }
            return null;
        }
        public override void 検索のための本文設定(string 本文, int カレット, int cursorPos, string expli)
        {
            周辺の単語Count = 0;

            WordBreaker tgg;
            string[] newWords = new string[maxRel];

            // A caret outside the text clears 検索対象の単語 and returns early, and 周辺の単語 is not
            // reassigned on this path.
            if (カレット >= 本文.Length || カレット < 0)
            {
                検索対象の単語 = null;
                return;
            }

            // The word breaker is chosen to suit this text, then it splits the text around the
            // caret, normalizes it and removes ignored words, in that order, before the caret
            // word's index is read.
            tgg = c舞城.この文章に合ったwordBreakerの手配をお願いします(本文);
            tgg.Split(本文, カレット, cursorPos, expli);
            tgg.Normalize();
            tgg.Remove無視単語();

            int idx = tgg.文字カレットのある単語のインデックス;

            if (idx < 0)
            {
                検索対象の単語 = null;
                return;
            }

            検索対象の単語 = tgg.metaWords[idx].word;

            int 検索対象最初 = -1;
            int 検索対象最後 = -1;
            検索対象最初 = tgg.サーチの対象となる最初の単語のインデックス;
            検索対象最後 = tgg.サーチの対象となる終わりの単語のインデックス;

            int indexRight = idx;
            indexRight++;

            // A non-blank explicit term becomes both the first neighbour and the search word, so
            // it displaces the caret word.
            if (expli != null)
            {
                expli = wordBreakerCore.Normalize(expli);
                expli = expli.Trim();
                if (expli != "")
                {
                    newWords[周辺の単語Count] = expli;
                    周辺の単語Count++;
                    検索対象の単語 = expli;
                }
            }

            // Each pass adds at most one word from the left, starting with the caret word and
            // moving down, and one from the right. Collection stops when maxRel words are
            // gathered. For example, words A B C D E with the caret on C, maxRel 4 and nothing
            // ignored give C, D, B, E.
            for (int i = 0; i < maxRel; i++)
            {
                if (周辺の単語Count >= maxRel)
                {
                    break;
                }

                string x;
                if (idx >= 0)
                {
                    x = tgg.metaWords[idx].word;
                    // A left word is kept if it lies inside the search range, if it is the caret
                    // word, or if it is not an ignored word.
                    if (
                         (検索対象最初 <= idx && idx <= 検索対象最後)
                        || (idx == tgg.文字カレットのある単語のインデックス ||
                            !これは無視単語か(x))
                        )
                    {
                        newWords[周辺の単語Count] = x;
                        周辺の単語Count++;
                    }
                    idx--;
                }

                if (周辺の単語Count >= maxRel)
                {
                    break;
                }

                if (indexRight < tgg.metaWords.Length)
                {
                    x = tgg.metaWords[indexRight].word;
                    // Right words follow the same rule without the caret exception, because
                    // indexRight starts just past the caret word.
                    if (
                        (検索対象最初 <= indexRight && indexRight <= 検索対象最後)
                        || (!これは無視単語か(x))
                        )
                    {
                        newWords[周辺の単語Count] = x;
                        周辺の単語Count++;
                    }
                    indexRight++;
                }

                if (周辺の単語Count >= maxRel)
                {
                    break;
                }
            }
            周辺の単語 = new string[周辺の単語Count];
            for (int i = 0; i < 周辺の単語Count; i++)
            {
                周辺の単語[i] = newWords[i];
            }
        }
    }


    /// <summary>
    /// 既出文
    /// </summary>
    public class c既出文を探せ : c例文を探せ
    {
        /// <summary>
        /// xcurrent_ is the index to exclude from found data, and it is set by 近郊絞込み and フラット絞込み.
        /// </summary>
        int xcurrent_;
        public c既出文を探せ()
            : base(Reps.globalReps)
        {
            reps = Reps.globalReps;
        }

        protected override int[] preProcessFoundData(int[] ix, c拡張用語集 用語集)
        {
            int c = 0;
            int i;

            // This pass marks the excluded index, and any index that no longer resolves to a 用語対,
            // as -1 in place, and counts them.
            for (i = 0; i < ix.Length; i++)
            {
                用語対 kv = 用語集.get用語対(ix[i]);
                if (ix[i] == xcurrent_ || kv == null)
                {
                    ++c;
                    ix[i] = -1;
                }
            }
            // When nothing is removed, the same array comes back and _候補のファイル名 is left untouched.
            if (c == 0)
            {
                return ix;
            }

            // Compaction walks ix and _候補のファイル名 in step so each file name stays paired with its
            // index, which needs _候補のファイル名 to be at least as long as ix. For example, ix [4, 7, 9]
            // with xcurrent_ 7 gives [4, 9] together with the first and third names.
            int[] result = new int[ix.Length - c];
            string[] candi2 = new string[ix.Length - c];

            int gca = 0;
            int gcb = 0;
            for (gca = 0; gca < ix.Length; gca++)
            {
                if (ix[gca] != -1)
                {
                    candi2[gcb] = _候補のファイル名[gca];
                    result[gcb] = ix[gca];
                    gcb++;
                }
            }
            _候補のファイル名 = candi2;
            return result;
        }
        public c拡張用語集 近郊絞込み(c拡張用語集 既出集, int xcurrent)
        {
            // The index is stored before the base call, so any preProcessFoundData run during it
            // excludes this entry rather than one left over from an earlier call.
            xcurrent_ = xcurrent;
            return 絞込み(既出集);
        }
        public c拡張用語集 フラット絞込み(c拡張用語集 既出集, int xcurrent)
        {
            xcurrent_ = xcurrent;
            return フラットソート付き絞込み(既出集);
        }

    }
}
