/*
 * Records splitting one sentence in two, on the 左 side (原語) or the right side (訳語). Redo selects
 * the pair and calls 左分割 or 右分割 at _index. Undo reads both halves, rejoins them with 左連結 or 右連結,
 * and restores every pair's 拡張 around the join. When the split left no space, Undo then overwrites
 * the joined text with the head, passed through RemoveSerial, followed directly by the end.
 */
using System;

using 対訳ファイラー;

namespace lantatia
{
    public class Action二分割 : Action
    {
        対訳ローダgui _対訳;
        bool _is左;
        int _index;
        int _対訳Current;
        /// <summary>
        /// When this is false, Undo rebuilds the joined text itself instead of keeping what the
        /// join produced.
        /// </summary>
        bool _has_space;

        public Action二分割(lantatia main, ActionManager manager, 対訳ローダgui 対訳, bool is左, int index, int 対訳Current, bool has_space
            , StringInfo string_info, CursorInfo cursor_info_before, CursorInfo cursor_info_after, System.Windows.Forms.RichTextBox[] boxes)
            : base(main, manager, 対訳Current,string_info,cursor_info_before,cursor_info_after,boxes)
        {
            _対訳 = 対訳;
            _is左 = is左;
            _index = index;
            _対訳Current = 対訳Current;
            _has_space = has_space;
        }

        public override void Undo()
        {
            string head = "";
            string end = "";

            if (_is左)
            {
                // Both halves are read before the join, so they hold the split state. A null pair
                // leaves its half as "".
                if(_対訳.監修対訳.用語対集[_対訳Current] != null)
                    head = _対訳.監修対訳.用語対集[_対訳Current].原語;
                if(_対訳.監修対訳.用語対集[_対訳Current + 1] != null)
                    end = _対訳.監修対訳.用語対集[_対訳Current + 1].原語;
            }
            else
            {
                if(_対訳.監修対訳.用語対集[_対訳Current] != null)
                    head = _対訳.監修対訳.用語対集[_対訳Current].訳語;
                if(_対訳.監修対訳.用語対集[_対訳Current + 1] != null)
                end = _対訳.監修対訳.用語対集[_対訳Current + 1].訳語;
            }

            _対訳.Current = _対訳Current;

            // The split moved no comment, while 右連結 joins and shifts them: they are put back.
            string[] comments = new string[_対訳.監修対訳.Length];
            // The 拡張 values are captured by index and written back by index after the join.
            for (int i = 0; i < comments.Length; i++)
                comments[i] = _対訳.監修対訳.用語対集[i].拡張;
            if (_is左)
                _対訳.左連結();
            else
                _対訳.右連結();
            for (int i = 0; i < _対訳.監修対訳.Length; i++)
                _対訳.監修対訳.用語対集[i].拡張 = comments[i];

            // For example, head "AB" and end "CD" give RemoveSerial("AB") followed directly by
            // "CD" in the pair at _対訳Current.
            if (!_has_space)
            {
                cSerialNumber c = new cSerialNumber();
                head = c.RemoveSerial(head);

                if (_is左)
                    _対訳.監修対訳.用語対集[_対訳Current].原語 = head + end;
                else
                    _対訳.監修対訳.用語対集[_対訳Current].訳語 = head + end;
            }
            finalize_before();
        }

        public override void Redo()
        {
            _対訳.Current = _対訳Current;

            if (_is左)
            {
                // _index is the character position where the text is cut.
                _対訳.左分割(_index);
            }
            else
            {
                _対訳.右分割(_index,false);
            }

            finalize_after();
        }
 
        public override string get_string()
        {
            if (_is左)
                return "<原文:" + get_line_index() + "> 二分割";
            return "<訳文:" + get_line_index() + "> 二分割";
        }

        public override string get_type()
        {
            return "二分割";
        }
    }

}
