/*
 * Decides whether a word is to be ignored: it is if it looks like a number or exactly equals a
 * stored 原語; the last constructed instance is published through Instance.
 */
using System.Text.RegularExpressions;

namespace 対訳ファイラー {
	/// <summary>
	/// c無視単語 の概要の説明です。
	/// </summary>
	public class c無視単語 : cBasic用語集 {
		protected static c無視単語 inst = null;
		public static c無視単語 Instance {
			get { return(inst); }
		}

		/// <summary>
		/// Optional minus, then digits each optionally followed by one comma or period: "-1,234.5"
		/// matches, "1,,2" and ".5" do not.
		/// </summary>
		private const         string       my数字表現 = @"^-?(\d[,\.]?)+$";
		private static         readonly Regex my数字RegEx = new Regex(my数字表現, RegexOptions.Compiled);
		public c無視単語() : base(JamaicanInterfaces.Reps.globalReps) {
			inst = this;
		}

		/// <summary>
		/// Case-sensitive exact match among semiHash candidates.
		/// </summary>
		public virtual bool ですか(string 検査対象) {
			if (数字でつか(検査対象))  return(true);

			用語対 []yc = semiHash.検索(検査対象);
			if (yc==null)             return(false);
			if (yc.Length==0)         return(false);

			for (int i=0; i<yc.Length; i++) {
				if (検査対象.Length == yc[i].原語.Length && 検査対象 == yc[i].原語) {
					return(true);
				}
			}
			return(false);
		}

		public static bool 数字でつか(string 検査対象) {
			// 数字
			Match MyMatch;
			try {
				MyMatch =  my数字RegEx.Match(検査対象);
			} catch {
				return(false);
			}
			if (MyMatch.Success) return(true);
			return(false);
		}
	}
}
