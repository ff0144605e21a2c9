using System;
using 対訳ファイラー;

namespace 対訳ローダ
{
	public class c不全チャンク検出
	{
		public int x;
		public int y=0;
		public bool atTheEnd;

		// 記憶してるindex
		protected int basicx;
		protected int basicy;
		protected int lcx;
		protected int lcy;

		// 保持コンテナ
		c拡張用語集 X;
		c拡張用語集 Y;

		public c不全チャンク検出() {
			クリア();
		}

		public void 用語集設定(c拡張用語集 用語集1,c拡張用語集 用語集2)
		{
			X = 用語集1;
			Y = 用語集2;

			クリア();
		}

		public void クリア()
		{
			x=y=0;
			basicx=basicy=lcx=lcy=0;
			atTheEnd=false;
		}

		/// <summary>
		/// Finds the next pair with the same source term, ignoring case, across the two glossary
		/// sets. Y null means X is compared with itself, and identical object references are
		/// skipped. x and y are flat indexes across the sub-glossaries. The search resumes after
		/// the last hit, and atTheEnd is set when nothing is left.
		/// </summary>
		public void 次の不全検出()
		{
			c拡張用語集 A=X;
			c拡張用語集 B= (Y==null)? X:Y;

			for(int bx=basicx;bx<A.用語集Count;++bx) {
				for(int by=basicy;by<B.用語集Count;++by) {
					cBasic用語集 NodeX=A.用語棚から用語集を引き出す(bx);
					cBasic用語集 NodeY=B.用語棚から用語集を引き出す(by);

					for(int cx=lcx;cx<NodeX.Length;++cx) {
						for(int cy=lcy;cy<NodeY.Length;++cy) {
							if( (object)NodeX.用語対集[cx]==(object)NodeY.用語対集[cy] ) continue;

							if( NodeX.用語対集[cx] == null ) continue;
							if( NodeX.用語対集[cx].原語 == null ) continue;
							
							if( NodeY.用語対集[cy] == null ) continue;
							if( NodeY.用語対集[cy].原語 == null ) continue;

							if( NodeX.用語対集[cx].原語.ToLower() ==NodeY.用語対集[cy].原語.ToLower() ) {
								x=cx;
								for(int i=0;i<bx;++i) x+= A.用語棚から用語集を引き出す(i).Length;
								y=cy;
								for(int i=0;i<by;++i) y+= B.用語棚から用語集を引き出す(i).Length;

								basicx=bx;
								basicy=by;
								lcx=cx;
								lcy=cy+1;
								return;
							}
						}
						lcy=0;
					}
					lcx=0;
				}
				basicy=0;
			}
			atTheEnd=true;
		}

		/// <summary>
		/// Finds the next entry whose source term matches but whose translation differs, ignoring
		/// case. The search wraps through A starting from x. When Y is null, B is A itself, and j
		/// starts at 1 so an entry is not compared with itself. On a hit it sets x and y, and when
		/// nothing is found it sets both to -1.
		/// </summary>
		public void x次の不全検出()
		{
			if( X==null ) return;
			c拡張用語集 A=X;
			c拡張用語集 B= (Y==null)? X:Y;

			// ドーナッツのようにする
			if( x<0 || x>=A.Count ) {
				x=0;
				y=-1;
			}
			if( B.Count<=0 ) return;
			int ycount=(y-x+B.Count+1)%B.Count;

			if( Y==null ) {
				if( ycount==0 ) {
					y++;
					x=0;
				}
				ycount=(y-x+B.Count+1)%B.Count;
			} else {
				ycount=y+1;
			}
			if( y<0 || y>=B.Count ) {
				if( Y== null ) {
					ycount=1;
				} else {
					ycount=0;
				}
			}
				
			for(int i=0;i<A.Count;++i) {
				int ix=(x+i)%A.Count;
				string s=A.get用語対(ix).原語.ToLower();
				string t=A.get用語対(ix).訳語.ToLower();
				for(int j=ycount;j<B.Count;++j) {
					int iy;
					if( Y==null ) iy=(ix+j)%B.Count;
					else iy=j;
				
					if( s==B.get用語対(iy).原語.ToLower() && t!=B.get用語対(iy).訳語.ToLower() ) {
						x=ix;
						y=iy;
						return;
					}
				}
				if( Y==null ) ycount=1; else ycount=0;
			}
			x=-1;
			y=-1;
		}
	}
}
