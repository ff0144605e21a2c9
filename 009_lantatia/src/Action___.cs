/*
 * Records joining a sentence with the one after it, on the 左 (原語) side or the right side. Redo
 * selects the pair and calls 左連結2 or 右連結2. Undo selects the pair and splits it at _cut_point. On
 * the right side it also calls コメント連結のUndo with _cut_point2. Unlike Action連結, Undo does not move
 * the selection to the next pair.
 */
using System;

using 対訳ファイラー;

namespace lantatia
{
    public class Action後連結 : Action
    {
        int _current;
        対訳ローダgui _対訳;
        bool _is左;
	    /// <summary>
	    /// This is the split position for Undo. _cut_point2 is read only on the right side.
	    /// </summary>
	    int _cut_point;
        int _cut_point2;

        public Action後連結(int current, lantatia main, ActionManager manager, 対訳ローダgui 対訳, bool is左,
            int cut_point, int cut_point2, StringInfo string_info, CursorInfo cursor_info_before, CursorInfo cursor_info_after,
            System.Windows.Forms.RichTextBox[] boxes)
            : base(main, manager, current, string_info, cursor_info_before, cursor_info_after, boxes)
        {
            _current = current;
            _対訳 = 対訳;
            _is左 = is左;
            _cut_point = cut_point;
            _cut_point2 = cut_point2;
        }

        public override void Undo()
        {
            _対訳.Current = _current;
            if (_is左)
            {
                _対訳.左分割(_cut_point);
            }
            else
            {
                _対訳.右分割(_cut_point,false);
                _対訳.コメント連結のUndo(_cut_point2);
            }
            finalize_before();
        }
        public override void Redo()
        {
            _対訳.Current = _current;
            if (_is左)
                _対訳.左連結2();
            else
                _対訳.右連結2();
            finalize_after();
        }
 
        public override string get_string()
        {
            if (_is左)
                return "<原文:" + get_line_index() + "> 後ろの文と連結";
            else
                return "<訳文:" + get_line_index() + "> 後ろの文と連結";
        }

        public override string get_type()
        {
            return "後連結";
        }
    }
}
