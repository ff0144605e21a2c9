/*
 * Base for undoable edits spanning three rich text boxes: subclasses supply Undo, Redo and their
 * labels, then call finalize_before or finalize_after. Each finalize refreshes the main display,
 * restores the recorded cursor state, then hands a pair of string snapshots per box to the
 * manager.
 */
using System;
using System.Windows.Forms;

namespace lantatia
{
  public abstract class Action
  {
    /// <summary>
    /// Kept private; subclasses read it only through get_line_index.
    /// </summary>
    int _line_index;
    protected CursorInfo _cursor_info_before;
    protected CursorInfo _cursor_info_after;
    protected StringInfo _string_info;
    protected RichTextBox[] _boxes;

    protected lantatia _main;
    protected ActionManager _manager;
    public abstract void Undo();
    public abstract void Redo();
    public abstract string get_string();
    public abstract string get_type();

    public Action(lantatia main, ActionManager manager, int line_index, StringInfo string_info,
                  CursorInfo cursor_info_before, CursorInfo cursor_info_after, RichTextBox[] boxes)
    {
      _main = main;
      _line_index = line_index;
      _cursor_info_before = cursor_info_before;
      _cursor_info_after = cursor_info_after;
      _boxes = boxes;
      _string_info = string_info;
      _manager = manager;
    }

    /// <summary>
    /// The three accessors assume _boxes holds at least three entries, in the order 原文, 訳文, コメント.
    /// </summary>
    public RichTextBox 原文
    {
      get
      {
        return _boxes[0];
      }
    }

    public RichTextBox 訳文
    {
      get
      {
        return _boxes[1];
      }
    }

    public RichTextBox コメント
    {
      get
      {
        return _boxes[2];
      }
    }

    /// <summary>
    /// Returns the stored index plus one, so a stored 0 yields 1.
    /// </summary>
    protected int get_line_index()
    {
      return _line_index + 1;
    }

    /// <summary>
    /// Steps run in a fixed order: display refresh, then cursors, then strings.
    /// </summary>
    protected void finalize_before()
    {
      _main.表示の更新();
      set_cursor_pos_before();
      set_string_before();
    }

    protected void finalize_after()
    {
      _main.表示の更新();
      set_cursor_pos_after();
      set_string_after();
    }

    /// <summary>
    /// Each snapshot array in StringInfo needs at least three entries: this passes entries 0 and 1,
    /// set_string_after passes 1 and 2.
    /// </summary>
    protected void set_string_before()
    {
      _manager.set_原文_text_before_after(_string_info._strings_原文[0], _string_info._strings_原文[1]);
      _manager.set_訳文_text_before_after(_string_info._strings_訳文[0], _string_info._strings_訳文[1]);
      _manager.set_FootNoteText_text_before_after(_string_info._strings_コメント[0], _string_info._strings_コメント[1]);
    }

    protected void set_string_after()
    {
      _manager.set_原文_text_before_after(_string_info._strings_原文[1], _string_info._strings_原文[2]);
      _manager.set_訳文_text_before_after(_string_info._strings_訳文[1], _string_info._strings_訳文[2]);
      _manager.set_FootNoteText_text_before_after(_string_info._strings_コメント[1], _string_info._strings_コメント[2]);
    }

    protected void set_cursor_pos_before()
    {
      // Focus moves only when the recorded box is one of this action's boxes; the three selection
      // starts are set either way.
      if (_cursor_info_before._focused_box == _boxes[0] || _cursor_info_before._focused_box == _boxes[1] || _cursor_info_before._focused_box == _boxes[2])
        _cursor_info_before._focused_box.Focus();
      _boxes[0].SelectionStart = _cursor_info_before._cursor_原文;
      _boxes[1].SelectionStart = _cursor_info_before._cursor_訳文;
      _boxes[2].SelectionStart = _cursor_info_before._cursor_コメント;
    }

    protected void set_cursor_pos_after()
    {
      if (_cursor_info_after._focused_box == _boxes[0] || _cursor_info_after._focused_box == _boxes[1] || _cursor_info_after._focused_box == _boxes[2])
        _cursor_info_after._focused_box.Focus();
      _boxes[0].SelectionStart = _cursor_info_after._cursor_原文;
      _boxes[1].SelectionStart = _cursor_info_after._cursor_訳文;
      _boxes[2].SelectionStart = _cursor_info_after._cursor_コメント;
    }
  }
}
