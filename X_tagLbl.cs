using System.Drawing;
using System.Windows.Forms;

namespace SelleLin
{
    /// <summary>
    /// Label state kept in Control.Tag: its default text and colour, and a latched click for labels
    /// used as buttons.
    /// </summary>
    public static class X_tagLbl
    {
        public class clsLblTag
        {
            public string TextDef { get; set; } = "";
            public Color BackColorDef { get; set; }
            public bool Clicked { get; set; }
        }

        public static clsLblTag X_getTagLbl(this Label l)
        {
            if (l.Tag is clsLblTag tag) { return tag; }
            tag = new clsLblTag() { TextDef = l.Text, BackColorDef = l.BackColor };
            l.Tag = tag;
            l.Click += (s, e) => tag.Clicked = true;
            return tag;
        }

        public static bool X_getLblBtnClicked(Label l, bool clear)
        {
            clsLblTag tag = X_getTagLbl(l);
            bool clicked = tag.Clicked;
            if (clear) { tag.Clicked = false; }
            return clicked;
        }

        /// <summary>
        /// Back to the default text and colour.
        /// </summary>
        public static void X_Reset(Label l)
        {
            clsLblTag tag = X_getTagLbl(l);
            l.Text = tag.TextDef;
            l.BackColor = tag.BackColorDef;
        }
    }
}
