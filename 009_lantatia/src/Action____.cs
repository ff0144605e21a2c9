/*
 * Records swapping 原文 and 訳文 across the whole 対訳. Undo and Redo make the same Reverse call. The
 * step therefore relies on Reverse restoring the original when applied twice. Both then reselect
 * the saved pair and finalize.
 */
using System;

namespace lantatia
{
    public class Action入れ替え : Action
    {
        対訳ローダgui _対訳;
        int _対訳Current;

        public Action入れ替え(lantatia main, ActionManager manager, 対訳ローダgui 対訳, int 対訳Current,
            StringInfo string_info, CursorInfo cursor_info_before, CursorInfo cursor_info_after, System.Windows.Forms.RichTextBox[] boxes)
            : base(main, manager, 対訳Current, string_info, cursor_info_before, cursor_info_after, boxes)
        {
            _対訳 = 対訳;
            _対訳Current = 対訳Current;
        }
        public override void Undo()
        {
            _対訳.監修対訳.Reverse(_main);
            // The same pair is selected after either direction.
            _対訳.Current = _対訳Current;
            finalize_before();
        }

        public override void Redo()
        {
            _対訳.監修対訳.Reverse(_main);
            _対訳.Current = _対訳Current;
            finalize_after();
        }

        public override string get_string()
        {
            return "原文と訳文を入れ換え";
        }
        public override string get_type()
        {
            return "入れ替え";
        }
    }
}
