/*
 * Shows progress text in one InfoDialog shared by every instance: the first constructor creates it
 * with its owner, and later ones reuse it and ignore theirs. writeLine shows a rolling window of
 * the last five messages. Show and Hide are counted so nested callers keep the dialog visible. The
 * message boxes use the dialog as their owner.
 */
using System;
using System.Windows.Forms;

namespace DialogReporter
{
	public class DReporter :JamaicanInterfaces.Reporter
	{
		static protected InfoDialog myDialog=null;
		/// <summary>
		/// Counts Show calls not yet matched by Hide; two Shows then one Hide leave it at 1 and the
		/// dialog visible.
		/// </summary>
		static protected int refCount=0;
		static int instances=0;
		const int conMax=5;
		public static string[] mes5=null;

		public DReporter(Form owner)
		{
			System.Threading.Interlocked.Increment(ref instances);
			if( myDialog != null )
				return;

			myDialog = new InfoDialog();
			myDialog.Owner = owner;
		}
	
		public void writeLine(string str){
			if( myDialog == null )
				return;

			myDialog.label.Visible = true;
			if( mes5 == null )
				mes5 = new string[conMax];

			String tmp = "";
			// Shifts each slot down one and joins slots 1 to 4 with no separator; unset slots add
			// nothing, so writing "a" then "b" shows "ab".
			for( int i=0; i<(conMax-1); i++ )
			{
				mes5[i] = mes5[i+1];
				tmp += mes5[i+1];
			}
			tmp += str;
			mes5[conMax-1] = str;

			myDialog.label.Text = tmp;
			myDialog.Update();
		}

		public void setLine(string str){
			if( myDialog == null )return;
			myDialog.label.Text=str;
			myDialog.label.Update();
		}
		public void Show(){
			Application.DoEvents();
			if( myDialog == null )return;
			refCount=(refCount+1);
			myDialog.Show();
			myDialog.Update();
		}
		public void Hide(){
			if( myDialog == null )return;
			refCount--;
			if(refCount<=0){
			    myDialog.Hide();
			    refCount=0;
			}
		}
		public void ForceHide(){
			if( myDialog == null )return;
			myDialog.Hide();
			refCount=0;
		}

		// The shared dialog is let go only with the last instance.
		~DReporter(){
			if( System.Threading.Interlocked.Decrement(ref instances) == 0 )
				myDialog = null;
		}
		public DialogResult MessageBox(string message)
		{ return System.Windows.Forms.MessageBox.Show(myDialog, message); }
		public DialogResult MessageBox(string message, string title)
		{ return System.Windows.Forms.MessageBox.Show(myDialog, message, title); }
		public DialogResult MessageBox(string message, string title, MessageBoxButtons button)
		{ return System.Windows.Forms.MessageBox.Show(myDialog, message, title, button); }
		public DialogResult MessageBox(string message, string title, MessageBoxButtons button, MessageBoxIcon icon)
		{ return System.Windows.Forms.MessageBox.Show(myDialog, message, title, button, icon); }
	}
}
