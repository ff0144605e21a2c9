/*
 * Records a replace-all over every pair in the glossary. The constructor receives per-pair before
 * and after arrays for 原語, 拡張 and 訳語. Undo and Redo walk every pair and write only the non-null
 * entries, so null marks a field the replace did not touch. Both then select the saved pair and
 * call the base finalize method. The base receives 0 as its index.
 */
using System;

using 対訳ファイラー;

namespace lantatia
{
    public class Action全置換 : Action
    {
        用語対[] _用語対集;
        /// <summary>
        /// Each of the six arrays must be at least as long as _用語対集, because the loops index them
        /// by _用語対集.Length.
        /// </summary>
        string[] _原語before;
        string[] _原語after;
        string[] _拡張before;
        string[] _拡張after;
        string[] _訳語before;
        string[] _訳語after;
        対訳ローダgui _対訳;
        int _対訳Current;
        
        string _before_replacing;
        string _after_replacing;
        int _selection_type;

        public Action全置換(ActionManager manager, string[] 原語before, string[] 原語after, string[] 拡張before, string[] 拡張after, string[] 訳語before, string[] 訳語after
            , 対訳ファイラー.用語対[] 用語対集, lantatia main, 対訳ローダgui 対訳, int 対訳Current, string before_replacing, string after_replacing, int selection_type,
             StringInfo string_info, CursorInfo cursor_info_before, CursorInfo cursor_info_after, System.Windows.Forms.RichTextBox[] boxes)
            : base(main, manager, 0, string_info, cursor_info_before, cursor_info_after, boxes)
        {
            _原語before = 原語before;
            _原語after = 原語after;
            _拡張before = 拡張before;
            _拡張after = 拡張after;
            _訳語before = 訳語before;
            _訳語after = 訳語after;
            _用語対集 = 用語対集;
            _対訳 = 対訳;
            _対訳Current = 対訳Current;
            _before_replacing = before_replacing;
            _after_replacing = after_replacing;
            _selection_type = selection_type;
        }

        public override void Undo()
        {
            for (int i = 0; i < _用語対集.Length; i++)
            {
                // For example, if _原語before[3] is null, pair 3 keeps its current 原語 while its
                // other fields may still change.
                if (_原語before[i] != null)
                    _用語対集[i].原語 = _原語before[i];

                if (_拡張before[i] != null)
                    _用語対集[i].拡張 = _拡張before[i];

                if (_訳語before[i] != null)
                    _用語対集[i].訳語 = _訳語before[i];

            }
            _対訳.Current = _対訳Current;
            finalize_before();
        }

        public override void Redo()
        {
            for (int i = 0; i < _用語対集.Length; i++)
            {
                if (_原語after[i] != null)
                    _用語対集[i].原語 = _原語after[i];

                if (_拡張after[i] != null)
                    _用語対集[i].拡張 = _拡張after[i];
                
                if (_訳語after[i] != null)
                    _用語対集[i].訳語 = _訳語after[i];
            }
            // Redo selects the same saved pair as Undo.
            _対訳.Current = _対訳Current;
            finalize_after();
        }

        public override string get_string()
        {
            string selection = "";
            // Values 0 to 2 choose the side shown in the label. Any other value leaves the prefix
            // empty.
            switch (_selection_type)
            {
                case 0: selection = "<原文>"; break;
                case 1: selection = "<訳文>"; break;
                case 2: selection = "<原文・訳文>"; break;
            }
            // For example, selection type 2 with "x" and "y" gives "<原文・訳文> 'x'を'y'に全置換".
            return selection + " '" + _before_replacing + "'を'" + _after_replacing + "'に全置換";
        }
        public override string get_type()
        {
            return "全置換";
        }
    }
}
