/*
 * Records a one-shot replacement of 訳語 values across the glossary. Undo and Redo write each
 * non-null entry of the before or after array into the 訳語 of the pair at the same index. A null
 * entry leaves its pair unchanged. Unlike the other actions here, neither method changes
 * _対訳.Current.
 */
using System;

using 対訳ファイラー;

namespace lantatia
{
    public class Action統一語一斉置換 : Action
    {
        用語対[] _用語対集;
        string[] _訳語before;
        string[] _訳語after;
        対訳ローダgui _対訳;

        public Action統一語一斉置換(ActionManager manager, string[] before訳文, string[] after訳文
            , 対訳ファイラー.用語対[] 用語対集, lantatia main, 対訳ローダgui 対訳,
             StringInfo string_info, CursorInfo cursor_info_before, CursorInfo cursor_info_after, System.Windows.Forms.RichTextBox[] boxes)
            : base(main, manager, 0, string_info, cursor_info_before, cursor_info_after, boxes)
        {
            _訳語before = before訳文;
            _訳語after = after訳文;
            _用語対集 = 用語対集;
            _対訳 = 対訳;
        }

        public override void Undo()
        {
            // The loops run over the array length, so an array must not be longer than _用語対集.
            for (int i = 0; i < _訳語before.Length; i++)
            {
                if (_訳語before[i] != null)
                    _用語対集[i].訳語 = _訳語before[i];
            }
            finalize_before();
        }

        public override void Redo()
        {
            for (int i = 0; i < _訳語after.Length; i++)
            {
                if (_訳語after[i] != null)
                    _用語対集[i].訳語 = _訳語after[i];
            }
            finalize_after();
        }

        public override string get_string()
        {
            return "統一語一斉置換";
        }

        public override string get_type()
        {
            return "統一語一斉置換";
        }
    }
}
