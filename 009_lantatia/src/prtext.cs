/*
 * RichTextBox subclass that registers itself with MouseWheelManager and maps each wheel step to
 * tp.例文移動. A positive Delta passes -1 and a negative Delta passes 1.
 */
using System.Windows.Forms;

namespace lantatia
{
    public class prtext :JamaicanInterfaces.MouseWheelControlableRichTextBox
    {
        lantatia tp;

        public prtext(lantatia tp)
        {
            this.tp = tp;
            JamaicanInterfaces.MouseWheelManager.Instance.Regist(this);
        }


        protected override void OnMouseWheelEx(JamaicanInterfaces.MouseWheelEventArgs e)
        {
            // Every event is marked handled; those with Actual set, or with zero Delta, do
            // nothing.
            e.Handled = true;
            if (e.Actual) return;
            if (e.Delta > 0)
            {
                tp.例文移動(-1);
            }
            else if (e.Delta < 0)
            {
                tp.例文移動(1);
            }
        }

    }
}
