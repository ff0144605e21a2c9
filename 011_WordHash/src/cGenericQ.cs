using System;
using System.Collections;
namespace WordHash {
	/// <summary>
	/// 登録順のオブジェクトキュー。KillQueue は参照を null にして位置を保つ
	/// </summary>
	public class cGenericQ : ArrayList
	{
		public void Enqueue( object o ){ Add( o ); }
		public object getQ( int i ){
			if( i < 0 || i >= Count ) return null;
			return this[i];
		}
		/// <summary>
		/// Each slot holding this exact reference becomes null instead of being removed, so other
		/// entries keep their indexes and Count stays the same.
		/// </summary>
		public void KillQueue( object o ){
			for( int i = 0; i < Count; i++ ){
				if( object.ReferenceEquals( this[i], o ) ) this[i] = null;
			}
		}
		/// <summary>
		/// Matches by reference, not Equals, and gives the first such slot or -1.
		/// </summary>
		public override int IndexOf( object o ){
			for( int i = 0; i < Count; i++ ){
				if( object.ReferenceEquals( this[i], o ) ) return i;
			}
			return -1;
		}
		//null を除いた複製
		public object[] CleanClone(){
			ArrayList r = new ArrayList();
			foreach( object o in this ) if( o != null ) r.Add( o );
			return r.ToArray();
		}
	}

	/// <summary>
	/// 語頭の短いキー(先頭２文字・小文字)でオブジェクトを引くハッシュ
	/// </summary>
	public class cShortHash
	{
		private Hashtable table;
		public cShortHash( int bits ){ table = new Hashtable( 1 << Math.Min( bits, 20 ) ); }
		private static string 短縮キー( string key ){
			if( key == null ) key = "";
			// The key is the first two characters lowercased, so "Apple" and "apricot" share one
			// slot and the later setObject wins.
			return key.Substring( 0, Math.Min( 2, key.Length ) ).ToLower();
		}
		public object getObject( string key ){ return table[短縮キー( key )]; }
		public void setObject( string key, object o ){ table[短縮キー( key )] = o; }
	}

	public interface ハッシュ操作 {}

	public class cSearchConditions
	{
		public string Keyword;
	}

	public class cSearchResultState
	{
		public 単語エントリー 単語;
		public bool 一致;
	}

	public class 単語エントリー
	{
		public string word;
		public uint hash;
		public int count;
		public cSearchResultState 比較辞書を取り出して評価( cSearchConditions cond ){
			cSearchResultState r = new cSearchResultState();
			r.単語 = this;
			r.一致 = string.Equals( word, cond.Keyword, StringComparison.OrdinalIgnoreCase );
			return r;
		}
	}

	/// <summary>
	/// 単語の頭(先頭16文字)の CRC32
	/// </summary>
	public class HeadCRC
	{
		private static readonly uint[] table = MakeTable();
		private static uint[] MakeTable(){
			uint[] t = new uint[256];
			for( uint n = 0; n < 256; n++ ){
				uint c = n;
				for( int k = 0; k < 8; k++ ) c = ( c & 1 ) != 0 ? 0xEDB88320 ^ ( c >> 1 ) : c >> 1;
				t[n] = c;
			}
			return t;
		}
		public uint getHash( string word ){
			uint crc = 0xFFFFFFFF;
			// Only the first 16 characters count, low byte then high byte of each, so longer words
			// sharing that prefix hash alike.
			int len = Math.Min( word.Length, 16 );
			for( int i = 0; i < len; i++ ){
				char ch = word[i];
				crc = table[( crc ^ ch ) & 0xFF] ^ ( crc >> 8 );
				crc = table[( crc ^ ( ch >> 8 ) ) & 0xFF] ^ ( crc >> 8 );
			}
			return crc ^ 0xFFFFFFFF;
		}
	}
}
