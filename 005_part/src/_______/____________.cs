/*
 * Finds registered term pairs (用語対) whose source text occurs in a sentence. Pairs are kept in a
 * cShortHash keyed by source text, with each key holding a cGenericQ of pairs; 登録, 削除 and 置換 keep
 * that index in step as terms are edited. 検索 walks the sentence's word starts, looks up candidates
 * there and keeps those that pass a chunk comparison at that point. 単語のある位置 separately locates a
 * word in a sentence and leaves the matched length in MatchLength.
 */
using System;
using WordHash;

using JamaicanInterfaces;


using System.Windows.Forms;

namespace 対訳ファイラー {
	/// <summary>
	/// 文章中の単語に似ている用語を探す
	/// </summary>
	public class 似てる単語 {
		private cShortHash shortHash; // shortHash[単語]->用語対 リスト
		private JapaneseWordBreaker jwb;
		public 英語の語尾変化比較 チャンクの比較;
		public int MatchLength;

		public 似てる単語() {
			shortHash = new cShortHash(16);
			チャンクの比較 = new 英語の語尾変化比較();
			jwb = new JapaneseWordBreaker();
		}

		public bool 登録(用語対 yg) {
			if (yg == null) return false;

			// A key with no queue yet gets a new one; a non-queue object stored under the key
			// makes registration fail.
			object o = shortHash.getObject(yg.原語);

			// qに用語対のリストが入る
			if (o == null) o = new cGenericQ();
			if (o is cGenericQ) {
				cGenericQ q = (cGenericQ)o;
				q.Enqueue(yg);
				shortHash.setObject(yg.原語,q);
				return true;
			}
			return false;
		}

		public bool 削除(用語対 yg) {
			if (yg == null) return false;
			object nada = shortHash.getObject(yg.原語);
			if (nada == null) return false;
			if (nada is cGenericQ) {
				cGenericQ q = (cGenericQ)nada;
				q.KillQueue(yg);
				return true;
			}
			return false;
		}
		
		public bool 置換(用語対 yg, string newOrg) {
			if (yg == null) return false;
			object nada = shortHash.getObject(yg.原語);
			// The pair is first removed from the queue under its current source text; an empty
			// newOrg stops there, so the pair is only unregistered.
			if (nada == null) nada = new cGenericQ();
			if (nada is cGenericQ) {
				cGenericQ qold = (cGenericQ)nada;
				qold.KillQueue(yg);
			}

			if (newOrg == "") return true; // 無し

			nada = shortHash.getObject(newOrg);
			if (nada == null) nada = new cGenericQ();
			cGenericQ qnew = (cGenericQ)nada;
			if (nada is cGenericQ) {
				qnew = (cGenericQ)nada;
				// The IndexOf check keeps the pair from being queued twice under its new key.
				if (qnew.IndexOf(yg) < 0) {
					qnew.Enqueue(yg);
				}
			}
			shortHash.setObject(newOrg,qnew);
			return true;
		}

		public int 単語のある位置(string 文,string 単語,int 開始点) {
			//---- 開始地点より右にある単語の
			//     もっとも左のチャンクで単語がMatchする場合は、MatchLengthを変更して
			//     そこの点を戻す。
			bool 新チャンク = true;
			MatchLength = 単語.Length;
			bool 基本;
			System.Text.Encoding sj = System.Text.Encoding.GetEncoding("shift-jis");
			// 基本 is true for words without case (ToLower equals ToUpper) or with characters taking
			// more than one Shift-JIS byte; it is false only for cased words made wholly of
			// single-byte characters.
			if (単語.ToLower() == 単語.ToUpper()) {
				基本 = true;
			}
			else if (sj.GetByteCount(単語) == 単語.Length) {
				基本 = false;
			}
			else {
				基本 = true;
			}
			
			int j,j2; j = 0;
			for (j2 = 開始点;j2 < 文.Length;j2++) {
				if (基本) {
					// Caseless or multibyte words are compared at every position.
					if (チャンクの比較.基本チャンクの一致(文,j2,単語)) {
						return j2;
					}
				}
				else {
					if (新チャンク) {
						// Other words are tried only where a chunk starts. j counts how many
						// leading characters of the word matched the run of non-word characters
						// just before this point, so the suffixes after k of them are also tried
						// and the hit moves back by k. E.g. for "(foo" after "(", j is 1, and
						// "foo" matching here returns the position of "(", with MatchLength one
						// larger.
						for (int k = 0;k <= j;k++) {		//---- 新チャンクから後に単語の頭がMatchするか
							if (チャンクの比較.チャンクの一致(文,j2,単語.Substring(k))) {
								MatchLength = チャンクの比較.MatchLength + k;
								return j2 - k;
							}
						}
					}
				}
				if (! 基本) {
					if ("　 ,./<>?\\_]}:*;+[{@`|^~-=)('&%$#\"!。・、".IndexOf(文[j2]) >= 0) { // 非単語文字だった
						if (j < 単語.Length) {
							if (文[j2] == 単語[j]) {j++;}
							else {
								j = 0;
							}
						}
						新チャンク = true;
					}
					else {
						j = 0;
						新チャンク = false;
					}
					// A character with a code above 1023 also starts a new chunk, so a word can
					// begin right after it.
					if (文[j2] > 1023) {
						新チャンク = true;
					}
				} // if (!基本)
			}
			return -1;
		}

		/// <summary>
		/// For short chunks, or where the text at ix does not start with "the", the comparer
		/// decides directly. Otherwise at least 5 characters must remain and chunk characters 3 and
		/// 4 must equal the text's at ix+3 and ix+4 before the full comparison runs.
		/// </summary>
		private bool チャンク検査(string 文, int ix, string チャンク) {
			// 文が "the" で始まるときの処理
			if (チャンク.Length <= 5 || (文.Length >= ix+3 && 文.Substring(ix, 3)!="the")) {
				return チャンクの比較.チャンクの一致(文,ix,チャンク);
			}
			else {
				if (ix+5>文.Length) {
					return false;
				}
				else if (チャンク.Length >= 5 && チャンク.Substring(3,2) != 文.Substring(ix+3,2)) {
					return false;
				}
				else {
					return チャンクの比較.チャンクの一致(文,ix,チャンク);
				}
			}
		}

		public void この点のチャンクの追加(string 文, int j, cGenericQ Answers, string sst) {
			object snull = shortHash.getObject(sst);
			if (snull != null) {
				if (snull is cGenericQ) {
					cGenericQ knull = (cGenericQ)snull;
					for (int i=0;i<knull.Count;i++) {
						object rnull = knull.getQ(i);
						if (rnull is 用語対) {
							用語対 y = (用語対)rnull;
							// Each pair under the key is kept only if its full source text passes
							// the chunk check at position j.
							if (チャンク検査(文,j,y.原語)) {
								Answers.Enqueue(y);
							}
						}
					}
				}
			}
		}

		public 用語対[] 検索(string str) {
			// Null or empty input returns null rather than an empty array.
			if (str == null || str == "") return null;
			string sst;
			cGenericQ cg = new cGenericQ();
			int ix = 0;
			while (ix >= 0) {
				// At each position both the one-character substring and the whole remaining suffix
				// are lookup keys; findTop gives the next position, and a negative one ends the
				// loop.
				sst = str.Substring(ix,1); この点のチャンクの追加(str,ix,cg,sst);

				sst = str.Substring(ix); if (sst.Length > 1) この点のチャンクの追加(str,ix,cg,sst);
				ix = jwb.findTop(str,ix);
			}
			// The queue is copied into an array of the same size; an item that is not a 用語対 leaves
			// a null slot.
			用語対[] answer = new 用語対[cg.Count];
			for (int i=0;i<cg.Count;i++) {
				if (cg.getQ(i) is 用語対) {
					answer[i] = (用語対)cg.getQ(i);
				}
			}
			return answer;
		}
	}

}
