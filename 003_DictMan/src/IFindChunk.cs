/*
 * Defines a lookup that returns candidate dictionary matches for one term pair.
 */
namespace DictMan
{
	public interface IFindChunk
	{
		c候補対 FindChunk( 対訳ファイラー.用語対 src);
	}
}
