/*
 * Keeps a list of RichTextBox controls and holds one Font for all of them. The font is pushed to
 * every listed box when the property is set, to a box when it is added, and to a box each time its
 * TextChanged fires. setSpacing runs before a box joins the list and after each text change. It
 * sends Win32 Rich Edit messages that switch off the control's automatic font handling and reset
 * paragraph line spacing. While the font is null no font is applied, though spacing is still set
 * on add.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Drawing;

namespace lantatia
{
    class RichTextFontSelector
    {
        /// <summary>
        /// Rich Edit message ids are defined as offsets from WM_USER.
        /// </summary>
        private const int WM_USER = 0x0400;
        private const int EM_SETPARAFORMAT = WM_USER + 71;
        private const int EM_SETLANGOPTIONS = (WM_USER + 120);
        private const int EM_GETLANGOPTIONS = (WM_USER + 121);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        static extern IntPtr SendMessage(IntPtr hWnd, int message,
                                        IntPtr wParam, IntPtr lParam);
        /// <summary>
        /// Bits for PARAFORMAT2.dwMask, where a set bit tells the control which struct members to
        /// apply. setSpacing sets PFM_LINESPACING alone, so every other paragraph attribute is left
        /// as it is.
        /// </summary>
        [Flags]
        enum ParaFormatMask : uint
        {
            PFM_STARTINDENT = 0x00000001,
            PFM_RIGHTINDENT = 0x00000002,
            PFM_OFFSET = 0x00000004,
            PFM_ALIGNMENT = 0x00000008,
            PFM_TABSTOPS = 0x00000010,
            PFM_NUMBERING = 0x00000020,
            PFM_OFFSETINDENT = 0x80000000,
            // PARAFORMAT 2.0 masks and effects start here
            PFM_SPACEBEFORE = 0x00000040,
            PFM_SPACEAFTER = 0x00000080,
            PFM_LINESPACING = 0x00000100,
            PFM_STYLE = 0x00000400,
            PFM_BORDER = 0x00000800,
            PFM_SHADING = 0x00001000,
            PFM_NUMBERINGSTYLE = 0x00002000,
            PFM_NUMBERINGTAB = 0x00004000,
            PFM_NUMBERINGSTART = 0x00008000,
            PFM_RTLPARA = 0x00010000,
            PFM_KEEP = 0x00020000,
            PFM_KEEPNEXT = 0x00040000,
            PFM_PAGEBREAKBEFORE = 0x00080000,
            PFM_NOLINENUMBER = 0x00100000,
            PFM_NOWIDOWCONTROL = 0x00200000,
            PFM_DONOTHYPHEN = 0x00400000,
            PFM_SIDEBYSIDE = 0x00800000,
            PFM_TABLE = 0x40000000,
            PFM_TEXTWRAPPINGBREAK = 0x20000000,
            PFM_TABLEROWDELIMITER = 0x10000000,
            PFM_COLLAPSED = 0x01000000,
            PFM_OUTLINELEVEL = 0x02000000,
            PFM_BOX = 0x04000000,
            PFM_RESERVED2 = 0x08000000,

            PFM_ALL = 0x8001003F,

            PFM_EFFECTS = PFM_RTLPARA | PFM_KEEP | PFM_KEEPNEXT |
                          PFM_TABLE | PFM_PAGEBREAKBEFORE | PFM_NOLINENUMBER |
                          PFM_NOWIDOWCONTROL | PFM_DONOTHYPHEN | PFM_SIDEBYSIDE |
                          PFM_TABLEROWDELIMITER,

            PFM_ALL2 = 0xD0FFFDFF
        }
        /// <summary>
        /// Flags read with EM_GETLANGOPTIONS and written with EM_SETLANGOPTIONS; setSpacing clears
        /// four of them and keeps the rest.
        /// </summary>
        [Flags]
        enum LangOptions
        {
            IMF_AUTOKEYBOARD = 0x0001,
            IMF_AUTOFONT = 0x0002,
            IMF_IMECANCELCOMPLETE = 0x0004,
            IMF_IMEALWAYSSENDNOTIFY = 0x0008,
            IMF_AUTOFONTSIZEADJUST = 0x0010,
            IMF_UIFONTS = 0x0020,
            IMF_DUALFONT = 0x0080,
        };

        /// <summary>
        /// Follows the native PARAFORMAT2 field order with no padding between fields; the 32
        /// rgxTabs fields occupy the space of the native 32-entry tab-stop array.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack=1)]
        private struct PARAFORMAT2
        {
            public UInt32 cbSize;
            public UInt32 dwMask;
            public UInt16 wNumbering;
            public UInt16 wReserved;
            public Int32 dxStartIndent;
            public Int32 dxRightIndent;
            public Int32 dxOffset;
            public UInt16 wAlignment;
            public Int16 cTabCount;
            public Int32 rgxTabs00;
            public Int32 rgxTabs01;
            public Int32 rgxTabs02;
            public Int32 rgxTabs03;
            public Int32 rgxTabs04;
            public Int32 rgxTabs05;
            public Int32 rgxTabs06;
            public Int32 rgxTabs07;
            public Int32 rgxTabs08;
            public Int32 rgxTabs09;
            public Int32 rgxTabs10;
            public Int32 rgxTabs11;
            public Int32 rgxTabs12;
            public Int32 rgxTabs13;
            public Int32 rgxTabs14;
            public Int32 rgxTabs15;
            public Int32 rgxTabs16;
            public Int32 rgxTabs17;
            public Int32 rgxTabs18;
            public Int32 rgxTabs19;
            public Int32 rgxTabs20;
            public Int32 rgxTabs21;
            public Int32 rgxTabs22;
            public Int32 rgxTabs23;
            public Int32 rgxTabs24;
            public Int32 rgxTabs25;
            public Int32 rgxTabs26;
            public Int32 rgxTabs27;
            public Int32 rgxTabs28;
            public Int32 rgxTabs29;
            public Int32 rgxTabs30;
            public Int32 rgxTabs31;
            public Int32 dySpaceBefore;
            public Int32 dySpaceAfter;
            public Int32 dyLineSpacing;
            public Int16 sStyle;
            public Byte bLineSpacingRule;
            public Byte bOutlineLevel;
            public UInt16 wShadingWeight;
            public UInt16 wShadingStyle;
            public UInt16 wNumberingStart;
            public UInt16 wNumberingStyle;
            public UInt16 wNumberingTab;
            public UInt16 wBorderSpace;
            public UInt16 wBorderWidth;
            public UInt16 wBorders;
        };

        /// <summary>
        /// Registered boxes, one entry each: add uses IndexOf to refuse duplicates, and nothing in
        /// this class removes an entry.
        /// </summary>
        private System.Collections.ArrayList richTexts_ = new System.Collections.ArrayList();
        private Font font_;
        public RichTextFontSelector()
        {
        }
        public Font font
        {
            get
            {
                return font_;
            }
            // The value is stored first, so a null font is remembered and stops later add and
            // TextChanged calls from applying any font, while boxes keep the font they already
            // have.
            set
            {
                font_ = value;

                if (font_ == null) return;

                foreach (RichTextBox richText in richTexts_)
                {
                    // Font sets the control's default, and SelectionFont is set too so the current
                    // selection or insertion point also takes the font.
                    richText.Font = font_;
                    richText.SelectionFont = font_;
                }
            }
        }
        /// <summary>
        /// Reading richText.Handle creates the native window if it does not exist yet, so this
        /// works on a box that has not been shown.
        /// </summary>
        private void setSpacing(RichTextBox richText)
        {
            Int32 res = (Int32)(IntPtr)SendMessage(richText.Handle, EM_GETLANGOPTIONS, IntPtr.Zero, IntPtr.Zero);
            // Clears the auto-font bits (mask 0xB2) and keeps the rest; for example 0x0093 becomes
            // 0x0001, leaving only IMF_AUTOKEYBOARD.
            res &= ~(int)(LangOptions.IMF_AUTOFONT | LangOptions.IMF_AUTOFONTSIZEADJUST | LangOptions.IMF_UIFONTS | LangOptions.IMF_DUALFONT);
            SendMessage(richText.Handle, EM_SETLANGOPTIONS, IntPtr.Zero,
                (IntPtr)res);
            PARAFORMAT2 ParaFormat_ = new PARAFORMAT2();
            // cbSize from Marshal.SizeOf tells the control which struct version it receives. Every
            // other field stays zero and is ignored, because dwMask names only line spacing.
            ParaFormat_.cbSize = (uint)Marshal.SizeOf(ParaFormat_);
            // Line spacing option begin
            ParaFormat_.dwMask = (uint)ParaFormatMask.PFM_LINESPACING;

            // Rule 0 means single spacing, so dyLineSpacing is not read.
            ParaFormat_.bLineSpacingRule = 0;
            // Alloc boxes a copy of the struct and pins it, giving a fixed address for the
            // synchronous SendMessage to read; Free then releases the pin.
            GCHandle gch = GCHandle.Alloc(ParaFormat_, GCHandleType.Pinned);
            SendMessage(richText.Handle, EM_SETPARAFORMAT, IntPtr.Zero, gch.AddrOfPinnedObject());
            gch.Free();
            // Line spacing option end

        }
        /// <summary>
        /// Ignores null and already-listed boxes, so a box is never hooked to TextChanged twice.
        /// Spacing is set before the box joins the list, and the font is applied only if one is
        /// set.
        /// </summary>
        public void add(RichTextBox richText)
        {
            if (richText == null) return;
            if (richTexts_.IndexOf(richText) != -1) return;

            setSpacing(richText);

            richTexts_.Add(richText);
            richText.TextChanged += new EventHandler(textChangedEventOccuer);
            if (font_ != null)
            {
                richText.Font = font_;
                richText.SelectionFont = font_;
            }
        }

        /// <summary>
        /// Reapplies font and spacing after every edit, so typed or pasted text ends up with the
        /// shared font and single spacing. It returns at once while the font is null, so spacing is
        /// not reset then either.
        /// </summary>
        private void textChangedEventOccuer(object sender, EventArgs e)
        {
            if (font_ == null) return;

            RichTextBox richText = sender as RichTextBox;
            if (richText != null)
            {
                richText.Font = font_;
                richText.SelectionFont = font_;
                setSpacing(richText);
            }
        }

    }
}
