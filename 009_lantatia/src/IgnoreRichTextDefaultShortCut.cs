/*
 * Stops RichTextBox controls from acting on a fixed set of built-in shortcut keys, and undoes any
 * text change made while Alt+X is held. One shared instance serves every box passed to add. It
 * keeps one set of state for whichever box currently has focus, tracked through the GotFocus and
 * LostFocus events. On the first Alt+X key-down it saves the box's text and selection, and while
 * that mode lasts every TextChanged puts the saved text back. Any other key, a key-up of another
 * key, or losing focus restores the text once more and ends the mode.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;

namespace lantatia
{
    /// <summary>
    /// RichTextBox のデフォルトショートカットキーを無効にするクラス。
    /// </summary>
    public class IgnoreRichTextDefaultShortCut
    {
        private IgnoreRichTextDefaultShortCut()
        {
        }

        /// <summary>
        /// Every caller gets this one instance, so the focus and Alt+X state below are shared by
        /// all registered boxes.
        /// </summary>
        public static IgnoreRichTextDefaultShortCut Instance
        {
            get
            {
                return instance_;
            }
        }

        /// <summary>
        /// Attaches all six handlers to the box; calling it twice for the same box attaches each
        /// handler twice.
        /// </summary>
        public void add(RichTextBox targetRichText)
        {
            targetRichText.KeyDown += ignoreDefaultShortCutKeys;
            targetRichText.KeyDown += ignoreAltXKeyDown;
            targetRichText.KeyUp += ignoreAltXKeyUp;
            targetRichText.TextChanged += ignoreAltXTextChanged;
            targetRichText.LostFocus += ignoreAltXLostFocus;
            targetRichText.GotFocus += ignoreAltXGotFocus;
        }

        /// <summary>
        /// Shift is tested only in some cases, so Ctrl+Shift+L matches the L case while
        /// Ctrl+Shift+R does not match the R case.
        /// </summary>
        private void ignoreDefaultShortCutKeys(object sender, KeyEventArgs e)
        {
            bool h = false;
            switch (e.KeyCode)
            {
                case Keys.A:                //  Ctrl+Shift+A
                    h = (e.Control && e.Shift && !e.Alt);
                    break;
                case Keys.L:                //  Ctrl+L
                    h = (e.Control && !e.Alt);
                    break;
                case Keys.R:                //  Ctrl+R
                    h = (e.Control && !e.Alt && !e.Shift);
                    break;
                case Keys.D1:               //  Ctrl+1
                case Keys.D2:               //  Ctrl+2
                case Keys.D5:               //  Ctrl+5
                    h = (e.Control && !e.Alt && !e.Shift);
                    break;
                case Keys.Oemplus:          //  Ctrl+"+"
                    h = (e.Control && !e.Alt);
                    break;
                case Keys.F11:              //  Ctrl+Alt+Shift+F11
                case Keys.F12:              //  Ctrl+Alt+Shift+F12
                    h = (e.Alt && e.Control && e.Shift);
                    break;
            }
            // OR-ing keeps Handled true if an earlier handler set it; this method never clears it.
            e.Handled |= h;
        }

        /// <summary>
        /// Only the first Alt+X takes a snapshot, so key-down events repeated while the key is held
        /// keep the first text.
        /// </summary>
        private void setAltXMode()
        {
            if (inAltXMode_ == true)
            {
                return;
            }
            inAltXMode_ = true;
            selectionStart_ = focused_.SelectionStart;
            selectionLength_ = focused_.SelectionLength;
            originalText_ = focused_.Text;
        }

        private void restoreData()
        {
            // Returning when the text already matches also stops the TextChanged raised by the
            // assignment below from repeating the restore.
            if (inAltXMode_ == false || focused_.Text == originalText_)
            {
                return;
            }
            focused_.Text = originalText_;
            // The selection is set again after Text so the caret returns to where it was at the
            // snapshot.
            focused_.SelectionStart = selectionStart_;
            focused_.SelectionLength = selectionLength_;
        }

        private void clearAltXMode()
        {
            if (inAltXMode_ == false)
            {
                return;
            }
            // Any edit made during the mode is reverted before the mode ends.
            restoreData();
            inAltXMode_ = false;
        }

        private void ignoreAltXKeyDown(object sender, KeyEventArgs e)
        {
            if (focused_ == null)
            {
                return;
            }
            // Ctrl must be up, but Shift may be down; every other key-down ends the mode.
            if (e.Alt && (e.Control == false) && (e.KeyCode == Keys.X))
            {
                setAltXMode();
                e.Handled = true;
            }
            else
            {
                clearAltXMode();
            }
        }

        private void ignoreAltXKeyUp(object sender, KeyEventArgs e)
        {
            if (focused_ == null)
            {
                return;
            }
            // Releasing X keeps the mode; releasing Alt first ends it because e.Alt is then false.
            if (e.Alt && (e.Control == false) && (e.KeyCode == Keys.X))
            {
                return;
            }
            clearAltXMode();
        }

        private void ignoreAltXTextChanged(object sender, EventArgs e)
        {
            if (focused_ == null)
            {
                return;
            }
            restoreData();
        }

        private void ignoreAltXGotFocus(object sender, EventArgs e)
        {
            // The other handlers do nothing until this has stored a focused box.
            focused_ = sender as RichTextBox;
            Debug.Assert(focused_ != null);
        }

        private void ignoreAltXLostFocus(object sender, EventArgs e)
        {
            if (focused_ == null)
            {
                return;
            }
            clearAltXMode();
            // This is cleared only after clearAltXMode, which needs focused_ to restore the text.
            focused_ = null;
        }

        public bool IsProcessingAltX
        {
            get
            {
                return (focused_ != null) && inAltXMode_;
            }
        }

        private static IgnoreRichTextDefaultShortCut instance_ = new IgnoreRichTextDefaultShortCut();
        private int selectionStart_;
        private int selectionLength_;
        private string originalText_;
        private RichTextBox focused_ = null;
        private bool inAltXMode_ = false;
    }
}
