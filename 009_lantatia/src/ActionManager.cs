using System;
using System.Collections;
using System.Windows.Forms;

namespace lantatia
{
  /// <summary>
  /// Undo/redo stacks of Action and the tracked texts and cursors of the three boxes (source,
  /// translation, comment). While _pushing (the program rewrites the boxes) or while an undo or
  /// redo is replayed, nothing is recorded.
  /// </summary>
  public class ActionManager
  {
    public bool _pushing;
    private bool _replaying;
    private Stack _undo = new Stack();
    private Stack _redo = new Stack();
    private lantatia _main;
    private RichTextBox[] _boxes;
    // [0] before the previous edit, [1] before this edit (the text shown)
    private string[] _原文 = new string[] { "", "" };
    private string[] _訳文 = new string[] { "", "" };
    private string[] _コメント = new string[] { "", "" };
    private CursorInfo _cursor;
    private ActionTextChanged _typing;
    private int _typing_type = -1;

    public ActionManager(lantatia main, RichTextBox 原文, RichTextBox 訳文, RichTextBox コメント)
    {
      _main = main;
      _boxes = new RichTextBox[] { 原文, 訳文, コメント };
      _cursor = get_cursor_info();
    }

    public RichTextBox[] boxes { get { return _boxes; } }

    public event EventHandler Changed;

    private static void set(string[] slot, string before, string after)
    {
      slot[0] = before == null ? "" : before;
      slot[1] = after == null ? "" : after;
    }

    public void set_原文_text_before_after(string before, string after) { set(_原文, before, after); }
    public void set_訳文_text_before_after(string before, string after) { set(_訳文, before, after); }
    public void set_FootNoteText_text_before_after(string before, string after) { set(_コメント, before, after); }

    public void reset_原語_text_data(string s) { set(_原文, s, s); end_typing(); }
    public void reset_訳語_text_data(string s) { set(_訳文, s, s); end_typing(); }
    public void reset_FootNoteText_text_data(string s) { set(_コメント, s, s); end_typing(); }

    public void 原文_SelectionChanged_called() { if (!_pushing && !_replaying) _cursor = get_cursor_info(); }
    public void 訳文_SelectionChanged_called() { if (!_pushing && !_replaying) _cursor = get_cursor_info(); }

    /// <summary>Ends the typing step: the next keystroke starts a new undo entry.</summary>
    public void end_typing()
    {
      _typing = null;
      _typing_type = -1;
    }

    public CursorInfo get_cursor_info()
    {
      CursorInfo c = new CursorInfo();
      c._cursor_原文 = _boxes[0].SelectionStart;
      c._cursor_訳文 = _boxes[1].SelectionStart;
      c._cursor_コメント = _boxes[2].SelectionStart;
      c._focused_box = _boxes[1].Focused ? _boxes[1] : (_boxes[2].Focused ? _boxes[2] : _boxes[0]);
      return c;
    }

    /// <summary>The tracked texts with the current box texts as the state after the edit.</summary>
    public StringInfo get_string_info()
    {
      StringInfo s = new StringInfo();
      s._strings_原文 = new string[] { _原文[0], _原文[1], _boxes[0].Text };
      s._strings_訳文 = new string[] { _訳文[0], _訳文[1], _boxes[1].Text };
      s._strings_コメント = new string[] { _コメント[0], _コメント[1], _boxes[2].Text };
      return s;
    }

    /// <summary>Cursor state recorded before the edit that is being pushed.</summary>
    public CursorInfo cursor_before { get { return _cursor; } }

    public bool is_recording { get { return !_pushing && !_replaying; } }

    public void push(Action a)
    {
      if (!is_recording) return;
      _undo.Push(a);
      _redo.Clear();
      end_typing();
      accept_texts();
      if (Changed != null) Changed(this, EventArgs.Empty);
    }

    /// <summary>The box texts become the tracked state after an edit.</summary>
    private void accept_texts()
    {
      set(_原文, _原文[1], _boxes[0].Text);
      set(_訳文, _訳文[1], _boxes[1].Text);
      set(_コメント, _コメント[1], _boxes[2].Text);
      _cursor = get_cursor_info();
    }

    /// <summary>
    /// Typing in box type (0 source, 1 translation, 2 comment) of line index: consecutive typing in
    /// the same box and line extends one ActionTextChanged.
    /// </summary>
    public void text_changed(int type, int index, 対訳ファイラー.用語対[] 用語対集, 対訳ローダgui 対訳)
    {
      if (!is_recording) return;
      string[] slot = type == 0 ? _原文 : (type == 1 ? _訳文 : _コメント);
      RichTextBox box = _boxes[type];
      if (slot[1] == box.Text) return;
      if (_typing != null && _typing_type == type && _typing.index == index)
      {
        _typing.extend(box.Text, box.SelectionStart, get_string_info(), get_cursor_info());
        set(slot, slot[0], box.Text);
        return;
      }
      string before = slot[1];
      StringInfo si = get_string_info();
      int cursor = type == 0 ? _cursor._cursor_原文 : (type == 1 ? _cursor._cursor_訳文 : _cursor._cursor_コメント);
      ActionTextChanged a = new ActionTextChanged(this, before, box.Text, index, _main, 用語対集, type, box, 対訳,
        cursor, box.SelectionStart, "入力", new string[] { si._strings_コメント[0], si._strings_コメント[1], si._strings_コメント[2] },
        si, _cursor, get_cursor_info(), _boxes);
      push(a);
      _typing = a;
      _typing_type = type;
    }

    /// <summary>Forgets every step: when another document replaces the current one, or after an edit that moves rows and records none (bulk tag deletion).</summary>
    public void Clear()
    {
      _undo.Clear();
      _redo.Clear();
      end_typing();
      if (Changed != null) Changed(this, EventArgs.Empty);
    }

    public Action next_undo { get { return _undo.Count > 0 ? (Action)_undo.Peek() : null; } }
    public Action next_redo { get { return _redo.Count > 0 ? (Action)_redo.Peek() : null; } }

    public bool Undo()
    {
      if (_undo.Count == 0) return false;
      Action a = (Action)_undo.Pop();
      _redo.Push(a);
      replay(a, true);
      return true;
    }

    public bool Redo()
    {
      if (_redo.Count == 0) return false;
      Action a = (Action)_redo.Pop();
      _undo.Push(a);
      replay(a, false);
      return true;
    }

    private void replay(Action a, bool undo)
    {
      end_typing();
      _replaying = true;
      try
      {
        if (undo) a.Undo(); else a.Redo();
      }
      finally
      {
        _replaying = false;
      }
      _main.対訳.dirty = true;
      _cursor = get_cursor_info();
      if (Changed != null) Changed(this, EventArgs.Empty);
    }
  }
}
