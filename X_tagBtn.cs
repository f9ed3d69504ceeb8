using System.Drawing;
using System.Windows.Forms;

namespace SelleLin
{
    /// <summary>
    /// Button state kept in Control.Tag: the default colour and text, an operation in progress,
    /// a cancel request (a second press while in progress) and a latched click.
    /// </summary>
    public static class X_tagBtn
    {
        public class clsBtnTag
        {
            public Color BackColorDef { get; set; }
            public string TextDef { get; set; } = "";
            public bool InProg { get; set; }
            public bool Cancel { get; set; }
            public bool Clicked { get; set; }
        }

        /// <summary>
        /// The button's tag, made on first use from its current colour and text; from then on every
        /// click is latched for X_Clicked.
        /// </summary>
        public static clsBtnTag X_getTagBtn(this Button b)
        {
            if (b.Tag is clsBtnTag tag) { return tag; }
            tag = new clsBtnTag() { BackColorDef = b.BackColor, TextDef = b.Text };
            b.Tag = tag;
            b.Click += (s, e) => tag.Clicked = true;
            return tag;
        }

        /// <summary>
        /// True when an operation already runs on this button; the press then asks it to cancel.
        /// Otherwise the button is marked as running and false is returned.
        /// </summary>
        public static bool X_InProg(this Button b)
        {
            clsBtnTag tag = X_getTagBtn(b);
            if (tag.InProg) { tag.Cancel = true; return true; }
            tag.InProg = true;
            tag.Cancel = false;
            return false;
        }

        public static bool X_Canceled(this Button b, bool clear)
        {
            clsBtnTag tag = X_getTagBtn(b);
            bool cancel = tag.Cancel;
            if (clear) { tag.Cancel = false; }
            return cancel;
        }

        public static bool X_Clicked(Button b, bool clear)
        {
            clsBtnTag tag = X_getTagBtn(b);
            bool clicked = tag.Clicked;
            if (clear) { tag.Clicked = false; }
            return clicked;
        }

        public static void X_BackColor(this Button b, Color c)
        {
            X_getTagBtn(b);
            b.BackColor = c;
        }

        /// <summary>
        /// Back to idle: default colour and text, no operation, no cancel, no latched click.
        /// </summary>
        public static void X_Reset(Button b)
        {
            clsBtnTag tag = X_getTagBtn(b);
            tag.InProg = tag.Cancel = tag.Clicked = false;
            b.BackColor = tag.BackColorDef;
            b.Text = tag.TextDef;
        }

        /// <summary>
        /// Sets the text only when it changed, so a refresh loop does not repaint unchanged labels.
        /// </summary>
        public static void X_TextFast(this Control c, string text)
        {
            if (c.Text != text) { c.Text = text; }
        }
    }
}
