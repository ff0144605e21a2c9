/*
 * Records one edit typed into the 原語, 訳語 or comment box as an undoable step. For types 0 and 1,
 * Undo and Redo write the stored before or after text into the 用語対 at _index, select that pair
 * through _対訳.Current and call the base finalize method. For type 2, the box text is instead taken
 * from _string_data after finalizing, and the cursor is placed. extend lets later typing fold into
 * the same step by moving only the after state. get_string builds the history label from the type,
 * the line index and _comment.
 */
using System;

using 対訳ファイラー;

namespace lantatia
{
    public class ActionTextChanged : Action
    {
        string _before;
        string _after;
        int _index;
        　用語対[] _用語対集;
        System.Windows.Forms.RichTextBox _box;
        /// <summary>
        /// 0 edits 原語 and 1 edits 訳語. 2 makes Undo and Redo reset _box from _string_data. Any value
        /// other than 0 or 1 is labelled as a comment by get_string.
        /// </summary>
        int _type;
        対訳ローダgui _対訳;
        int _cursor_before;
        int _cursor_after;
        string _comment;
        /// <summary>
        /// Undo reads index 1 and Redo reads index 2, and only for type 2. extend overwrites index
        /// 2, so at least three entries are needed.
        /// </summary>
        string[] _string_data;

        public ActionTextChanged(ActionManager manager, string before, string after, int index, lantatia main, 対訳ファイラー.用語対[] 用語対集, int type, System.Windows.Forms.RichTextBox box, 対訳ローダgui 対訳, int cursor_before, int cursor_after, string comment, string[] string_data, StringInfo string_info, CursorInfo cursor_info_before, CursorInfo cursor_info_after, System.Windows.Forms.RichTextBox[] boxes)
            : base(main, manager, index, string_info, cursor_info_before, cursor_info_after, boxes)
        {
            _before = before;
            _after = after;
            _index = index;
            _用語対集 = 用語対集;
            _type = type;
            _box = box;
            _対訳 = 対訳;
            _cursor_before = cursor_before;
            _cursor_after = cursor_after;
            _box = box;
            _comment = comment;
            _string_data = string_data;
        }

        public override void Undo()
        {
            // Type 2 skips both writes here and changes only the box below.
            if (_type == 0)
                _用語対集[_index].原語 = _before;
            else if (_type == 1)
                _用語対集[_index].訳語 = _before;
            _対訳.Current = _index;
            finalize_before();
            // This runs after finalize_before, so the stored comment text is the last text written
            // to _box in this method.
            if (_type == 2)
            {
                _box.Text = _string_data[1];
                set_cursor_pos_before();
            }
        }

        public override void Redo()
        {
            if (_type == 0)
            {
                _用語対集[_index].原語 = _after;
               
            }
            else if (_type == 1)
                _用語対集[_index].訳語 = _after;
            _対訳.Current = _index;
            finalize_after();
            if (_type == 2)
            {
                // Index 2 is the slot that extend keeps current, so a redo shows the latest merged
                // text.
                _box.Text = _string_data[2];
                set_cursor_pos_after();
            }
        }

        public override string get_string()
        {
            // For example, type 1 with comment "abc" gives "<訳文:" + line + "> abc".
            if (_type == 0)
                return "<原文:" + get_line_index() + "> " + _comment;
            else if (_type == 1)
                return "<訳文:" + get_line_index() + "> " + _comment;
            else
                return "<コメント:" + get_line_index() + "> " + _comment;
        }
        public int index
        {
            get { return _index; }
        }

        /// <summary>
        /// Further typing in the same box and line joins this step: only the after state moves.
        /// </summary>
        public void extend(string after, int cursor_after, StringInfo string_info, CursorInfo cursor_info_after)
        {
            _after = after;
            _cursor_after = cursor_after;
            // Only slot 2 of each StringInfo array is copied, so the other slots keep what was
            // recorded when the step was created.
            _string_info._strings_原文[2] = string_info._strings_原文[2];
            _string_info._strings_訳文[2] = string_info._strings_訳文[2];
            _string_info._strings_コメント[2] = string_info._strings_コメント[2];
            // Keeps the after text that Redo writes for type 2 in step with the merged comment
            // text.
            _string_data[2] = string_info._strings_コメント[2];
            _cursor_info_after = cursor_info_after;
        }

        /// <summary>
        /// This value is set once in the constructor, and extend never changes it.
        /// </summary>
        public int get_before_cursor_pos()
        {
            return _cursor_before;
        }
        public override string get_type()
        {
            return "TextChanged";
        }
    }
}
