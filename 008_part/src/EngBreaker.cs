/*
 * Finds where the first sentence of a line ends and returns it as a length, not an index. It also
 * collapses runs of whitespace into single spaces. 行の始まり applies each end rule in turn over the
 * text between a leading "1."-style number and the shortest end found so far, so each rule can
 * only shorten the result.
 */
using System;
using System.Text.RegularExpressions;

namespace 原文と訳文
{
	/// <summary>
	/// EngBreaker の概略説明です。
	/// </summary>
	public class EngBreaker
	{
		private const string 英語文末正規表現1="([^A-Z][\\.!\\?]+\\\"?)(\\s[^a-z]|$|\\s$)";
		private const string 英語文末正規表現2="([A-Z][A-Z][\\.!\\?]+\\\"?)(\\s[^a-z]|$|\\s$)";
		private const string 日本語文末正規表現="。[」』｣]*";
		private const string タグ正規表現="\\[(タブ|改行)\\]";
		private const string 行頭の連番正規表現="^ *\\d+\\.";
		private const string 連続空白正規表現="\\s{2,}";
		private static readonly Regex 英語文末1=new Regex(英語文末正規表現1,RegexOptions.Compiled);
		private static readonly Regex 英語文末2=new Regex(英語文末正規表現2,RegexOptions.Compiled);
		private static readonly Regex 日本語文末=new Regex(日本語文末正規表現,RegexOptions.Compiled);
		private static readonly Regex タグ=new Regex(タグ正規表現,RegexOptions.Compiled);
		private static readonly Regex 行頭の連番=new Regex(行頭の連番正規表現,RegexOptions.Compiled);
		private static readonly Regex 連続空白=new Regex(連続空白正規表現,RegexOptions.Compiled);
		public EngBreaker()
		{
		}
		public string セパレータをスペースひとつに統一する(string str) {
			str=連続空白.Replace(str," ");
			return str;
		}
		public int 行末を見つける() {
			return -1;
		}
		public int 行の始まり(string target) {
			Match match;
			int si=0;
			match=行頭の連番.Match(target);
			if(match.Success)
				si=match.Length;
			int l=target.Length;
			// For "Hello world. Next", group 1 is "d." at index 10, so the end is 10+2=12, and the
			// first 12 characters are "Hello world.".
			match=英語文末1.Match(target,si,l-si);
			if(match.Success) {
				int i=match.Index+match.Groups[1].Length;
				if(l>i)
					l=i;
			}
			match=英語文末2.Match(target,si,l-si);
			if(match.Success) {
				int i=match.Index+match.Groups[1].Length;
				if(l>i)
					l=i;
			}
			int tab=target.IndexOf('\x9',si,l-si);
			if(tab!=-1) {
				if(l>tab)
					l=tab;
			}
			match=タグ.Match(target,si,l-si);
			if(match.Success) {
				int j=match.Index;
				// A tag at position 0 becomes a segment of its own: a line starting with "[改行]"
				// gives 4.
				if(j==0)
					l=match.Length;
				else if(l>j)
					l=j;
			}
			match=日本語文末.Match(target,si,l-si);
			if(match.Success) {
				int j=match.Index+match.Length;
				if(l>j)
					l=j;
			}
			return l;
		}
	}
}
