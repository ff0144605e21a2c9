/*
 * Records joining a sentence onto the previous one, on the 原文 or the 訳文 side. Redo selects the
 * stored paragraph and calls 左連結 or 右連結. Undo splits that paragraph again at the saved position.
 * On the 訳文 side it also calls コメント連結のUndo with the second position, then selects the next
 * paragraph before finalizing.
 */
using System;

using 対訳ファイラー;

namespace lantatia
{
    public class Action連結 : Action
    {
        int _current_paragraph;
        対訳ローダgui _対訳;
        bool _is原文;
        /// <summary>
        /// This is the split position that Undo passes to 左分割 or 右分割. _cursor_pos2 is read only by
        /// コメント連結のUndo, and only on the 訳文 side.
        /// </summary>
        int _cursor_pos;
        int _cursor_pos2;



        public Action連結(int current_paragraph, lantatia main, ActionManager manager, 対訳ローダgui 対訳, bool is原文, int cursor_pos, int cursor_pos2, StringInfo string_info, CursorInfo cursor_info_before, CursorInfo cursor_info_after, System.Windows.Forms.RichTextBox[] boxes)
            : base(main, manager, current_paragraph, string_info,cursor_info_before,cursor_info_after,boxes)
        {
            _current_paragraph = current_paragraph;
            _対訳 = 対訳;
            _is原文 = is原文;
            _cursor_pos = cursor_pos;
            _boxes = boxes;
            _cursor_pos2 = cursor_pos2;
        }

        public override void Undo()
        {
            _対訳.Current = _current_paragraph;
            if (_is原文)
            {
                _対訳.左分割(_cursor_pos);
            }
            else
            {
                _対訳.右分割(_cursor_pos, false);
                _対訳.コメント連結のUndo(_cursor_pos2);
            }

            // After the split, the paragraph after the stored one is selected, not the stored one.
            _対訳.Current = _current_paragraph + 1;
            finalize_before();
        }

        public override void Redo()
        {
            _対訳.Current = _current_paragraph;
            if (_is原文)
                _対訳.左連結();
            else
                _対訳.右連結();

            finalize_after();
        }

        public override string get_string()
        {
            if (_is原文)
                return "<原文:" + get_line_index() + "> 前の文と連結";
            return "<訳文:" + get_line_index() + "> 前の文と連結";
        }

        public override string get_type()
        {
            return "連結";
        }
    }
}
