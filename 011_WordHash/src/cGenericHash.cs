/*
 * Counts words in an open-addressing hash table with linear probing. Each word is lowercased,
 * hashed with HeadCRC, masked to the table size, and stored in the first free slot from there.
 * Each new entry is also enqueued in a cGenericQ, so the queue keeps insertion order and its count
 * measures the load. When the queue reaches a quarter of the slot count, ExtendHash enlarges the
 * table and rehashes every entry. Lookups stop at the first empty slot, so a single word is never
 * removed by nulling its slot.
 */
using System;
namespace WordHash {
	/// <summary>
	/// cGenericHash は拡張性のあるハッシュテーブルです。
	/// テーブル拡張時には全テーブル参照が必要なので、高負荷時のアクセスが極端に低下します
	/// クエリー操作時に前回参照順に並んでいるクエリの登録・検索操作を提供するのも特徴です
	/// 列挙操作では、登録順に近い順に単語を列挙します。
	/// </summary>
	public class cGenericHash : ハッシュ操作
	{		//データメンバ
		public string	word;		//登録する単語
		public uint	hash;		//単語のハッシュ値
		public int	count;		//登録回数
		public string[]	equiv;		//類似単語リスト
		public int	equivMax;	//代表単語数
		public int[]	equivCount;	//代表語の登録回数

		protected const int minTabSize = 12;	//ハッシュテーブルの最小サイズ
		/// <summary>
		/// Number of bits added to the table size when a registering method grows the table; three
		/// bits means eight times as many slots.
		/// </summary>
		private const int tabExt = 3;
		protected 単語エントリー[]	ハッシュ;	//ハッシュテーブル本体の配列
		protected cGenericQ		Q;	//ハッシュキューイング構造
		protected HeadCRC	hashFunc; 	//CRC 計算部分のインスタンス
		protected long		hashSize;
		protected int		TableBits;
		//プライベートメソッド
		private void Init( int tableSize ){
			if( tableSize < minTabSize ) tableSize = minTabSize;
			if( tableSize > 31 ) tableSize = 31;
			// The table holds 2^(tableSize-1) slots. This is a power of two, so masking with
			// hashSize-1 wraps an index. For example, tableSize 12 gives 2048 slots, and the clamp
			// to 31 caps the table at 2^30 slots.
			hashSize = ((long)1)<<(tableSize-1);
			ハッシュ = new 単語エントリー[hashSize];
			hashFunc = new HeadCRC();
			Q = new cGenericQ();
			TableBits = tableSize;
		}
		//パブリックメソッドデフォルト
		public cGenericHash() { Init( minTabSize ); }
		//パブリックメソッド
		public cGenericHash( int tableBits ) { Init( tableBits ); }
		//ハッシュを拡張するメソッド
		public void ExtendHash( int tableBits ){
			if( tableBits >= 32 ) tableBits = 31;
			long tabSize = ((long)1)<<(tableBits-1);
			// A request that would not enlarge the table returns without changing anything, so the
			// table never shrinks.
			if( tabSize<=hashSize ) return;
			単語エントリー[] newHash = new 単語エントリー[tabSize];
			for( long i=0; i<hashSize; i++ ){
				if( ハッシュ[i] != null ){
					// Each entry is rehashed under the new mask and linearly probed into the new
					// array. Its hash field is overwritten with the new slot index.
					long Hash = hashFunc.getHash( ハッシュ[i].word ) & (tabSize-1);
					while( newHash[Hash] != null ){
						Hash++; Hash &= (tabSize-1);
					}
					newHash[Hash] = ハッシュ[i];
					newHash[Hash].hash = (uint)Hash;
				}
			}
			ハッシュ = newHash;
			hashSize = tabSize;
			TableBits = tableBits;
		}
		//絶対ハッシュ値の返却
		public long GetStraightHash( string target ){
			long Hash = hashFunc.getHash( target ) & (hashSize-1);
			return Hash;
		}
		//単語の一致するハッシュ値の検出メソッド
		public long GetMatchHash( string target ){
			long Hash = hashFunc.getHash( target ) & (hashSize-1);
			long Count;
			long Pos = Hash;
			// Returns the slot that holds the word. On a miss it returns where the probe stopped:
			// the first empty slot, or the last slot checked if the table is full. Callers must
			// check the word in that slot.
			for( Count = 0;Count<hashSize; Count++ ){
				Pos = ( Count + Hash )&(hashSize-1);
				if( ハッシュ[Pos] == null ) break;
				if( ハッシュ[Pos].word.Equals( target ) ){
					return Pos;
				}
			}
			return Pos;
		}
		#region リストの取り扱い
		//登録順に単語をハッシュからエクスポート
		public object[] リストの抽出(){
			object[] rValue = Q.CleanClone();
			return rValue;
		}
		//単語エントリーの配列を元に文書辞書を構築
		public void 単語エントリーの登録( 単語エントリー[] リスト ){
			クリア();
			for( long i = 0; i<リスト.Length; i++ ){
				long Hash = hashFunc.getHash( リスト[i].word ) & (hashSize-1);
				if( ハッシュ[Hash] == null ){
					ハッシュ[Hash] = リスト[i];
					Q.Enqueue( ハッシュ[Hash] );
					// Growth happens at one quarter load; for example, with 2048 slots the table
					// grows when the 512th entry is queued.
					if( Q.Count*4 >= hashSize ) ExtendHash( TableBits+tabExt );
				}else if( !object.ReferenceEquals( ハッシュ[Hash], リスト[i] ) ){
					long Count = 0;
					if( !リスト[i].word.Equals( ハッシュ[Hash].word ) ){
						while( ハッシュ[Hash] != null ){
							Count++;
							// If probing wraps the whole table, the table grows and the method
							// returns, so the rest of the list is not registered.
							if( Count >= hashSize ){
								ExtendHash( TableBits+tabExt );
								return;
							}
							Hash++; Hash &= (hashSize-1);
						}
						ハッシュ[Hash] = リスト[i];
						Q.Enqueue( ハッシュ[Hash] );
						if( Q.Count*4 >= hashSize )ExtendHash( TableBits+tabExt );
					}else{
						ハッシュ[Hash].count += リスト[i].count;
					}
				}
			}
		}
		public cSearchResultState get単語リスト( cSearchConditions SeachCond ){
			// Returns null for a blank keyword or an unknown word; otherwise returns the found
			// entry's own evaluation.
			if( string.IsNullOrWhiteSpace( SeachCond.Keyword ) ){ return null; }
			単語エントリー E = get単語エントリー( SeachCond.Keyword );
			if( E == null )return null;
			var R = E.比較辞書を取り出して評価( SeachCond );
			return R;
		}

		public bool カウントを追加( string 単語, int 追加数 ){
			long Count = 0;
			// Only adds 追加数 to a word already present; it never inserts. Returns false when the
			// word is absent.
			単語 = 単語.ToLower();

			long Hash = hashFunc.getHash( 単語 ) & (hashSize-1);
			if( ハッシュ[Hash] == null )return false;
			if( 単語.Equals( ハッシュ[Hash].word ) ){
				ハッシュ[Hash].count += 追加数;
				return true;
			}
			Hash++; Hash &= hashSize-1;
			while( ハッシュ[Hash] != null ){
				if( 単語.Equals( ハッシュ[Hash].word ) ){
					ハッシュ[Hash].count += 追加数;
					return true;
				}
				Count++;
				// The limit is hashSize-1 because the home slot was already checked before the
				// loop.
				if( Count >= hashSize-1 ) break;
				Hash++; Hash &= hashSize-1;
			}
			return false;
		}
		//登録している辞書に存在しない単語なら登録し、回数をカウントする
		public bool 登録とカウント( string 単語 ){
			// Returns true when the word existed and was incremented. Returns false both when the
			// word is newly inserted with count 1 and when the table is full.
			単語 = 単語.ToLower();
			long Hash = hashFunc.getHash( 単語 ) & (hashSize-1);
			long Count = 0;
			while( ハッシュ[Hash] != null ){
				if( 単語.Equals( ハッシュ[Hash].word ) ){
					ハッシュ[Hash].count++;
					return true;
				}
				Hash++; Hash&= (hashSize-1);
				Count++;
				if( Count >= hashSize ) return false;
			}
			ハッシュ[Hash] = new 単語エントリー();
			ハッシュ[Hash].word = (string)単語.Clone();
			ハッシュ[Hash].count = 1;
			Q.Enqueue( ハッシュ[Hash] );
			if( Q.Count*4 >= hashSize ) ExtendHash( TableBits+tabExt );
			return false;
		}
		//登録している辞書に存在する単語ならカウントして true を返す
		public bool あればカウント( string 単語 ){
			long Count = 0;
			単語 = 単語.ToLower();			
			long Hash = hashFunc.getHash( 単語 ) & (hashSize-1);
			if( ハッシュ[Hash] == null )return false;
			if( 単語.Equals( ハッシュ[Hash].word ) ){
				ハッシュ[Hash].count += 1;
				return true;
			}
			Hash++; Hash &= hashSize-1;
			while( ハッシュ[Hash] != null ){
				if( 単語.Equals( ハッシュ[Hash].word ) ){
					ハッシュ[Hash].count += 1;
					return true;
				}
				Count++;
				if( Count >= hashSize ) break;
				Hash++; Hash &= (hashSize-1);
			}
			return false;
		}
		//存在を確認せず登録
		public long カウントなし登録( string 単語 ){
			単語 = 単語.ToLower();
			// Grows by one bit before hashing, so the returned slot index belongs to the current
			// table. An existing word returns its slot unchanged, and a full table returns 0. New
			// entries keep the default count.
			if( Q.Count*4 >= hashSize ) ExtendHash( TableBits+1 );
			long Hash = hashFunc.getHash( 単語 ) & (hashSize-1);
			if( ハッシュ[Hash] == null ){
				ハッシュ[Hash] = new 単語エントリー();
				Q.Enqueue( ハッシュ[Hash] );
			}else{
				long Count = 0;
				if( !単語.Equals( ハッシュ[Hash].word ) ){
					while( ハッシュ[Hash] != null ){
						Count++;
						if( Count >= hashSize ) return 0;
						Hash++; Hash &= (hashSize-1);
					}
				}else return Hash;
				ハッシュ[Hash] = new 単語エントリー();
				Q.Enqueue( ハッシュ[Hash] );
			}
			// The hash field records the slot index, as ExtendHash does.
			ハッシュ[Hash].hash = (uint)Hash;
			ハッシュ[Hash].word = (string)単語.Clone();
			return Hash;
		}
		public bool クリア(){
			for( long i = 0;i<hashSize;i++ ){
				if( ハッシュ[i] != null ){
					ハッシュ[i] = null;
				}
			}
			Q.Clear();
			return true;
		}
		/// <summary>
		/// Probes like あればカウント but leaves every count unchanged.
		/// </summary>
		public bool カウントなし存在確認( string 単語 ){
			単語 = 単語.ToLower();
			long Hash = hashFunc.getHash( 単語 ) & (hashSize-1);
			if( ハッシュ[Hash] == null )return false;
			if( 単語.Equals( ハッシュ[Hash].word ) ){
				return true;
			}else{
				Hash++; Hash &= hashSize-1;
				long Count = 0;
				while( ハッシュ[Hash] != null ){
					if( 単語.Equals( ハッシュ[Hash].word ) ) return true;
					Count++;
					Hash++; Hash &= hashSize-1;
					if( Count >= hashSize ) break;
				}
				return false;
			}
		}
		public 単語エントリー get単語エントリー( string 単語 ){
			単語 = 単語.ToLower();
			long Hash = hashFunc.getHash( 単語 ) & (hashSize-1);
			if( ハッシュ[Hash] == null )return null;
			if( 単語.Equals( ハッシュ[Hash].word ) ){
				return ハッシュ[Hash];
			}else{
				Hash++; Hash &= hashSize-1;
				long Count = 0;
				while( ハッシュ[Hash] != null ){
					if( 単語.Equals( ハッシュ[Hash].word ) )return ハッシュ[Hash];
					Count++;
					Hash++; Hash &= hashSize-1;
					if( Count >= hashSize ) break;
				}
				return null;
			}
		}
		//使わなくなった辞書を除去し、クエリの効率を上げる
		public void Qを整理(){
			if( Q == null )return;
			if( Q.Count == 0 ) return;
			cGenericQ tempQ;
			// Only the queue is filtered. Table slots stay as they are, so dropped entries can
			// still be found by lookup.
			単語エントリー[] temp = new 単語エントリー[Q.Count];
			Q.CopyTo( temp, 0 );
			tempQ = new cGenericQ();
			// The queue is rebuilt in its order, keeping only entries with a word and a nonzero
			// count.
			for( long i = 0; i<temp.Length; i++ ){
				if( temp[i] != null ){
					if( (temp[i].word != null) && (temp[i].count != 0 ) ){
						tempQ.Enqueue( temp[i] );
						if( Q.Count*4 >= hashSize )ExtendHash( TableBits+tabExt );
					}
				}
			}
			temp = null;
			Q = tempQ;
		}
		/// <summary>
		/// Returns true without touching the table or the queue.
		/// </summary>
		public bool 整理せずに破棄( string 単語 ){
			return true;
		}
		public bool 破棄( string 単語 ){
			単語 = 単語.ToLower();
			long Hash = GetMatchHash( 単語 );
			// These two checks reject a miss, which GetMatchHash reports as an empty slot or a
			// slot holding a different word.
			if( ハッシュ[Hash] == null )return false;
			if( !単語.Equals( ハッシュ[Hash].word ) ) return false;
			// The queue entry goes and the slot keeps an entry with an empty word, so probe chains
			// running past it still reach later words while the discarded word is no longer found.
			Q.KillQueue( ハッシュ[Hash] );
			ハッシュ[Hash] = new 単語エントリー(); ハッシュ[Hash].word = "";
			return true;
		}
		#endregion
		
	}
}
