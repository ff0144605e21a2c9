/*
 * Abstract RichTextBox base that registers with MouseWheelManager. Its wheel handler calls
 * tp.対訳.前の文をロード for a positive Delta and 次の文をロード for a negative one. Around that call, focus moves
 * to the parent control and afterwards returns to whichever control the form had active.
 */
using System.Windows.Forms;

namespace lantatia
{
    public abstract class srAndDrTextBase : JamaicanInterfaces.MouseWheelControlableRichTextBox
    {
        protected lantatia tp;

        public srAndDrTextBase(lantatia tp)
        {
            this.tp = tp;
            JamaicanInterfaces.MouseWheelManager.Instance.Regist(this);
        }

        protected override void OnMouseWheelEx(JamaicanInterfaces.MouseWheelEventArgs e)
        {
            e.Handled = true;
            if (e.Actual) return;

            // The active control is saved before parent.Focus() changes it; when the top-level
            // control is not a Form, nothing is restored.
            Form frm = this.TopLevelControl as Form;
            Control ctrl = null;
            Control parent = this.Parent;
            if (frm != null)
            {
                ctrl = frm.ActiveControl;
            }
            if (parent != null)
            {
                parent.Focus();
            }

            if (e.Delta > 0)
            {
                tp.対訳.前の文をロード();
            }
            else if (e.Delta < 0)
            {
                tp.対訳.次の文をロード();
            }

            if (ctrl != null)
            {
                ctrl.Focus();
            }
        }
    }
}
