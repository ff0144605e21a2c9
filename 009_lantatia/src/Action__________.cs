/*
 * Records copying 原文 into 訳文 across the glossary. Undo and Redo write every entry of the before or
 * after array into the 訳語 at the same index, nulls included. A null entry therefore clears that
 * 訳語, unlike in Action全置換, where null means untouched. Both then select the saved pair and
 * finalize.
 */
using System;

using 対訳ファイラー;

namespace lantatia
{
    public class Action原文から訳文へコピー : Action
    {
        string[] _before;
        string[] _after;
        用語対[] _用語対集;
        対訳ローダgui _対訳;
        int _対訳Current;


        public Action原文から訳文へコピー(
            ActionManager manager, string[] before, string[] after,
            lantatia main, 対訳ファイラー.用語対[] 用語対集, 対訳ローダgui 対訳
            , int 対訳Current, StringInfo string_info, CursorInfo cursor_info_before, CursorInfo cursor_info_after, System.Windows.Forms.RichTextBox[] boxes)
            : base(main, manager, 対訳Current, string_info, cursor_info_before, cursor_info_after, boxes)
        {
            _before = before;
            _after = after;
            _用語対集 = 用語対集;
            _対訳 = 対訳;
            _対訳Current = 対訳Current;
        }

        public override void Undo()
        {
            // The loop is bounded by the array length, so each index must also be valid in _用語対集.
            for (int i = 0; i < _before.Length; i++)
            {
                if (_before[i] != null)
                    _用語対集[i].訳語 = _before[i];
                else
                    _用語対集[i].訳語 = null;
            }
            _対訳.Current = _対訳Current;
            finalize_before();
        }

        public override void Redo()
        {

            for (int i = 0; i < _after.Length; i++)
            {
                if (_after[i] != null)
                    _用語対集[i].訳語 = _after[i];
                else
                    _用語対集[i].訳語 = null;
            }
            // The same saved pair is selected as in Undo.
            _対訳.Current = _対訳Current;
            finalize_after();
        }

        public override string get_string()
        {
            return "原文から訳文へコピー";
        }

        public override string get_type()
        {
            return "原文から訳文へコピー";
        }
    }
}
