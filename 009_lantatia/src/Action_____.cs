/*
 * Records copying one sentence into the 訳語 of the pair at _対訳Current. Undo writes _before into
 * that 訳語 and Redo writes _after. Both then select that pair and call the base finalize method. No
 * other field of the pair is changed.
 */
using System;

using 対訳ファイラー;

namespace lantatia
{
    public class Action一文コピー : Action
    {
        string _before;
        string _after;
        対訳ローダgui _対訳;
        int _対訳Current;

        public Action一文コピー(lantatia main, ActionManager manager, string before, string after, 対訳ローダgui 対訳, int 対訳Current, StringInfo string_info, CursorInfo cursor_info_before, CursorInfo cursor_info_after, System.Windows.Forms.RichTextBox[] boxes)
            : base(main, manager, 対訳Current, string_info, cursor_info_before, cursor_info_after, boxes)
        {
            _before = before;
            _after = after;
            _対訳 = 対訳;
            _対訳Current = 対訳Current;
        }
            public override void Undo()
        {
            // The whole 訳語 is replaced by the text saved before the copy.
            _対訳.監修対訳.用語対集[_対訳Current].訳語 = _before;
            _対訳.Current = _対訳Current;
            finalize_before();
        }

        public override void Redo()
        {
            _対訳.監修対訳.用語対集[_対訳Current].訳語 = _after;
            _対訳.Current = _対訳Current;
            finalize_after();
        }

        public override string get_type()
        {
            return "一文コピー";
        }
        public override string get_string()
        {
            return "<原文・訳文:" + get_line_index() + "> 一文をコピー";
        }

    }
}
