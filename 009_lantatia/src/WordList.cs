/*
 * A panel whose mouse wheel moves an external vertical scroll bar one row per event, and whose
 * mouse clicks are passed on to the attached c参考用語リスト. setInfoList must be called before the first
 * click.
 */
namespace lantatia
{
	using System;
	using System.Windows.Forms;
    using JamaicanInterfaces;

    public class WordList : MouseWheelControlablePanel
    {
        /// <summary>
        /// Pixel height of one row, used to turn the scroll bar's height into a count of visible
        /// rows.
        /// </summary>
        const int YOGO_ROW_HEIGHT = 24;

        VScrollBar 用語ScrollBar;

        protected lantatia tp;
        private c参考用語リスト InfoList;

        public WordList(VScrollBar 用語ScrollBar)
        {
            this.用語ScrollBar = 用語ScrollBar;
            MouseWheelManager.Instance.Regist(this);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.用語リスト_MouseDown);
        }

        protected override void OnMouseWheelEx(MouseWheelEventArgs e)
		{
			e.Handled = true;
			if(e.Actual)return;
			if(用語ScrollBar.Value.Equals(null))return;
			if(e.Delta<0)
			{
                // Steps down only while Value is at most Maximum minus the visible rows. With
                // Maximum 50 and Height 240 (10 rows), Value can still go from 40 to 41.
                if (用語ScrollBar.Value <= 用語ScrollBar.Maximum - 用語ScrollBar.Height / YOGO_ROW_HEIGHT)
                {
                    用語ScrollBar.Value += 1;
                }
			}
			else if(e.Delta>0)
			{
				if(用語ScrollBar.Value>0)
					用語ScrollBar.Value -= 1;
			}
        }

        private void 用語リスト_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            InfoList.クリック(e.X, e.Y);
        }

        public void setInfoList(c参考用語リスト InfoList)
        {
            this.InfoList = InfoList;
        }
    }
}
