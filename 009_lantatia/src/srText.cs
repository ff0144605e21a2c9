/*
 * A text view that enables a search menu item and toolbar buttons while it has focus, and disables
 * them when focus leaves. SearchEnabled applies each change to those controls at once unless
 * SearchEnabledLock is set. While locked, writes only go to searchEnabledInternal_, and the last
 * one is applied when the lock is released. Mouse-wheel handling runs under the lock, so focus
 * changes raised during it reach the menu and toolbar as one final state.
 */
namespace lantatia
{
	using System;
	using System.Windows.Forms;
    using JamaicanInterfaces;

    public class srText : srAndDrTextBase
    {
        protected lantatia myScroll;

        private System.Windows.Forms.MenuItem searchMenuItem_;
        private System.Windows.Forms.ToolBarButton[] searchToolBarButtons_;
        private bool searchEnabled_ = true;
        private bool searchEnabledLock_ = false;
        private bool searchEnabledInternal_ = false;

        public srText(lantatia tp,
            MenuItem searchMenuItem, params ToolBarButton[] searchToolBarButtons)
            : base(tp) 
        {
            searchMenuItem_ = searchMenuItem;
            // Cloned, so later changes to the caller's array do not change which buttons are
            // toggled.
            searchToolBarButtons_ = (ToolBarButton[])searchToolBarButtons.Clone();
        }

        public bool SearchEnabledLock
        {
            get
            {
                return searchEnabledLock_;
            }
            set
            {
                if (searchEnabledLock_ == value)
                {
                    return;
                }

                if (value)
                {
                    // Read before the lock is set, so the getter returns the current
                    // searchEnabled_.
                    searchEnabledInternal_ = this.SearchEnabled;
                    searchEnabledLock_ = true;
                }
                else
                {
                    // Cleared first so the setter below takes its unlocked path and updates the
                    // controls. For example: enabled is true, the lock is set, a focus loss writes
                    // false, and unlocking then disables the menu and buttons.
                    searchEnabledLock_ = false;
                    this.SearchEnabled = searchEnabledInternal_;
                }
            }
        }

        public bool SearchEnabled
        {
            get
            {
                if (SearchEnabledLock)
                {
                    return searchEnabledInternal_;
                }
                return searchEnabled_;
            }
            set
            {
                if (SearchEnabledLock)
                {
                    searchEnabledInternal_ = value;
                    return;
                }

                if (searchEnabled_ == value)
                {
                    return;
                }

                searchEnabled_ = value;
                if (searchMenuItem_ != null)
                {
                    searchMenuItem_.Enabled = searchEnabled_;
                }
                if (searchToolBarButtons_ != null)
                {
                    foreach (ToolBarButton tbb in searchToolBarButtons_)
                    {
                        tbb.Enabled = searchEnabled_;
                    }
                    // Toolbarのボタンは、即反映しないと、ユーザにガクつきを感じさせるので。。
                    if (searchToolBarButtons_.Length > 0)
                    {
                        searchToolBarButtons_[0].Parent.Update();
                    }
                }
            }
        }

        protected override void OnGotFocus(System.EventArgs e)
        {
            SearchEnabled = true;
            base.OnGotFocus(e);
        }

        protected override void OnLostFocus(System.EventArgs e)
        {
            SearchEnabled = false;
            base.OnLostFocus(e);
        }

        protected override void OnMouseWheelEx(MouseWheelEventArgs e)
        {
            SearchEnabledLock = true;
            base.OnMouseWheelEx(e);
            SearchEnabledLock = false;
        }
    }
}
