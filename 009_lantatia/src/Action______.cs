/*
 * Records loading translations into the glossary _byg, where the pair count may change from
 * _count_before to _count_after. Undo and Redo first rewrite the shared leading pairs in place
 * with 置換 and set their 拡張. They then delete the surplus pairs or add the missing ones with 登録.
 * Null entries become "" through remove_null. Undo reselects the saved pair, while Redo always
 * selects pair 0.
 */
using System;

using 対訳ファイラー;

namespace lantatia
{
    public class Action訳文読み込み : Action
    {
        string[] _原語before;
        string[] _原語after;
        string[] _訳語before;
        string[] _訳語after;
        string[] _コメントbefore;
        string[] _コメントafter;
        用語対[] _用語対集;
        対訳ローダgui _対訳;
        int _対訳Current;
        
        /// <summary>
        /// This object is cast to c用語集 for 置換, 削除 and 登録. The cast throws InvalidCastException if
        /// it is another type.
        /// </summary>
        cBasic用語集 _byg;

        /// <summary>
        /// These counts decide how many pairs are rewritten in place and how many are added or
        /// removed. Each array must cover the larger count that indexes it.
        /// </summary>
        int _count_before;
        int _count_after;


        public Action訳文読み込み(ActionManager manager, cBasic用語集 byg, string[] 原語before, string[] 原語after, string[] 訳語before, string[] 訳語after, string[] コメントbefore, string[] コメントafter
            , 対訳ファイラー.用語対[] 用語対集, lantatia main, 対訳ローダgui 対訳, int 対訳Current, int count_before, int count_after,
             StringInfo string_info, CursorInfo cursor_info_before, CursorInfo cursor_info_after, System.Windows.Forms.RichTextBox[] boxes)
            : base(main, manager, 0, string_info, cursor_info_before, cursor_info_after, boxes)
        {
            _訳語before = 訳語before;
            _訳語after = 訳語after;

            _用語対集 = 用語対集;
            _対訳 = 対訳;
            _対訳Current = 対訳Current;

            _byg = byg;

            _count_before = count_before;
            _count_after = count_after;
            _原語before = 原語before;
            _原語after = 原語after;
            _コメントbefore = コメントbefore;
            _コメントafter = コメントafter;

        }

        /// <summary>
        /// Turns null into "" so that 置換 and 登録 never receive null.
        /// </summary>
        private string remove_null(string s)
        {
            if (s != null)
                return s;
            else
                return "";
        }
        public override void Undo()
        {
            // 修正前が修正後より少ない場合
            if (_count_before < _count_after)
            {
                for (int i = 0; i < _count_before; i++)
                {

                    ((c用語集)_byg).置換(remove_null(_原語before[i]), remove_null(_訳語before[i]), i);

                    // The comment is put back as it was, an empty one included.
                    _byg.用語対集[i].拡張 = remove_null(_コメントbefore[i]);
                }
                // Deletes from the highest surplus index down to _count_before.
                for (int i = _count_after - 1; i >= _count_before; i--)
                {
                    ((c用語集)_byg).削除(i);
                }
            }
            else if (_count_before >= _count_after)
            {
                for (int i = 0; i < _count_after; i++)
                {
                    ((c用語集)_byg).置換(remove_null(_原語before[i]), remove_null(_訳語before[i]), i);

                    _byg.用語対集[i].拡張 = remove_null(_コメントbefore[i]);

                }
                // For example, with counts 5 before and 3 after, pairs 0 to 2 are rewritten, then
                // pairs 3 and 4 are registered in order.
                for (int i = _count_after; i < _count_before; i++)
                {
                    ((c用語集)_byg).登録(remove_null(_原語before[i]), remove_null(_訳語before[i]));
                    // A null or empty comment is not written here, unlike in the rewrite loop.
                    // Index i is the slot the loop expects the new entry at.
                    if (_コメントbefore[i] != null && _コメントbefore[i] != "")
                        _byg.用語対集[i].拡張 = _コメントbefore[i];
                }
            }

            _対訳.Current = _対訳Current;
            finalize_before();
        }

        public override void Redo()
        {

            // This mirrors Undo with the after arrays, with the roles of the two counts swapped.
            if (_count_before < _count_after)
            {
                for (int i = 0; i < _count_before; i++)
                {
                    ((c用語集)_byg).置換(remove_null(_原語after[i]), remove_null(_訳語after[i]), i);

                    _byg.用語対集[i].拡張 = remove_null(_コメントafter[i]);
                }
                for (int i = _count_before; i < _count_after; i++)
                {
                    ((c用語集)_byg).登録(remove_null(_原語after[i]), remove_null(_訳語after[i]));
                    if (_コメントafter[i] != null && _コメントafter[i] != "")
                        _byg.用語対集[i].拡張 = _コメントafter[i];
                }
            }
            else if (_count_before >= _count_after)
            {
                for (int i = 0; i < _count_after; i++)
                {
                    ((c用語集)_byg).置換(remove_null(_原語after[i]), remove_null(_訳語after[i]), i);

                    _byg.用語対集[i].拡張 = remove_null(_コメントafter[i]);
                }
                // Deletes from the highest surplus index down to _count_after.
                for (int i = _count_before - 1; i >= _count_after; i--)
                {
                    ((c用語集)_byg).削除(i);
                }
            }
            // Redo ignores _対訳Current and always selects the first pair.
            _対訳.Current = 0;
            finalize_after();
        }

        public override string get_type()
        {
            return "訳文読み込み";
        }

        public override string get_string()
        {
            return "訳文読み込み";
        }

    }
}
