/*
 * Reports progress into a TextBox given through SetLabel; until one is set, the text methods do
 * nothing. writeLine appends with no separator. Hide saves the current text and clears the box,
 * and Show puts the saved text back.
 */
using System;
using System.Windows.Forms;

namespace DialogReporter
{
  /// <summary>
  /// Summary description for LabelReporter.
  /// </summary>
  public class LabelReporter:JamaicanInterfaces.Reporter
  {
    TextBox label=null;
    string tmpMsg=null;
    public void writeLine(string str){
      if( label==null)return;
      label.Text+=str;
      label.Update();
    }
    public void setLine(string str){
      if( label==null)return;
      label.Text=str;
      label.Update();
    }
    public void Show(){
      setLine(tmpMsg);
    }
    public void Hide(){
      if( label==null)return;
      // Both checks end with tmpMsg equal to the box's text, so each Hide overwrites what an
      // earlier Hide saved.
      if( tmpMsg == null )
	tmpMsg = label.Text;
      if( !(tmpMsg.Equals(label.Text)) )
	tmpMsg = label.Text;
      ForceHide();
    }
    public void ForceHide(){
      if( label == null )
	return;
      label.Text="";
      label.Update();
    }
    public void SetLabel(TextBox xlabel){
      label=xlabel;
    }
    /// <summary>
    /// Each message box takes as its owner the form that holds the TextBox.
    /// </summary>
    public DialogResult MessageBox(string message)
    { return System.Windows.Forms.MessageBox.Show(label.TopLevelControl, message); }
    public DialogResult MessageBox(string message, string title)
    { return System.Windows.Forms.MessageBox.Show(label.TopLevelControl, message, title); }
    public DialogResult MessageBox(string message, string title,MessageBoxButtons button)
    { return System.Windows.Forms.MessageBox.Show(label.TopLevelControl, message, title, button); }
    public DialogResult MessageBox(string message, string title, MessageBoxButtons button,MessageBoxIcon icon)
    { return System.Windows.Forms.MessageBox.Show(label.TopLevelControl, message, title, button, icon); }
  }
}
