/*
 * Records a replacement inside one sentence, in either its 原語 or its 訳語. Undo writes _before back
 * into the pair at _対訳Current and selects that pair. Redo writes _after into the same pair but
 * selects _対訳Current_after instead. get_string labels the step with the replaced and replacement
 * strings.
 */
using System;

using 対訳ファイラー;

namespace lantatia
{
    public class Action置換 : Action
    {
        string _before;
        string _after;
        対訳ローダgui _対訳;
        int _対訳Current;
        System.Windows.Forms.RichTextBox _対象テキスト;
        bool _is原語;
        int _対訳Current_after;
        System.Windows.Forms.RichTextBox _対象テキスト_after;
        /// <summary>
        /// These two strings are read only by get_string to build the label, not by Undo or Redo.
        /// </summary>
        string _before_replacing;
        string _after_replacing;
        


        public Action置換(lantatia main, ActionManager manager, string before, string after, 対訳ローダgui 対訳, int 対訳Current, int 対訳Current_after, System.Windows.Forms.RichTextBox 対象テキスト, System.Windows.Forms.RichTextBox 対象テキスト_after, bool is原語, string before_replacing, string after_replacing, StringInfo string_info, CursorInfo cursor_info_before, CursorInfo cursor_info_after, System.Windows.Forms.RichTextBox[] boxes)
            : base(main, manager, 対訳Current, string_info, cursor_info_before, cursor_info_after, boxes)
        {
            _before = before;
            _after = after;
            _対訳 = 対訳;
            _対訳Current = 対訳Current;
            _対象テキスト = 対象テキスト;
            _対象テキスト_after = 対象テキスト_after;
            _is原語 = is原語;
            _対訳Current_after = 対訳Current_after;
            _before_replacing = before_replacing;
            _after_replacing = after_replacing;
        }

        /// <summary>
        /// _before replaces the whole field, not just the replaced part.
        /// </summary>
        public override void Undo()
        {
            if (_is原語)
            {
                _対訳.監修対訳.用語対集[_対訳Current].原語 = _before;
                _対訳.Current = _対訳Current;
            }
            else
            {
                _対訳.監修対訳.用語対集[_対訳Current].訳語 = _before;
                _対訳.Current = _対訳Current;
            }

            finalize_before();
        }

        public override void Redo()
        {
            // The edited pair is always _対訳Current. Only the selected line differs from Undo,
            // through _対訳Current_after.
            if (_is原語)
            {
                _対訳.監修対訳.用語対集[_対訳Current].原語 = _after;
                _対訳.Current = _対訳Current_after;
            }
            else
            {
                _対訳.監修対訳.用語対集[_対訳Current].訳語 = _after;
                _対訳.Current = _対訳Current_after;
            }

            finalize_after();
        }

        public override string get_string()
        {
            // For example, a 原語 step with "a" and "b" gives "<原文:n> 'a'を'b'に置換".
            if (_is原語)
                return "<原文:" + get_line_index() + "> '" + _before_replacing + "'を'" + _after_replacing + "'に置換";
            else
                return "<訳文:" + get_line_index() + "> '" + _before_replacing + "'を'" + _after_replacing + "'に置換";
        }

        public override string get_type()
        {
            return "置換";
        }
    }
}
