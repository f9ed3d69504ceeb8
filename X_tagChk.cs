using System.Windows.Forms;

namespace SelleLin
{
    /// <summary>
    /// CheckBox state kept in Control.Tag: the texts for the checked and unchecked states and a
    /// latch set by every change of the value.
    /// </summary>
    public static class X_tagChk
    {
        public class clsChkTag
        {
            public string TextOn { get; set; } = "";
            public string TextOff { get; set; } = "";
            public bool ValChanged { get; set; }
        }

        /// <summary>
        /// The box's tag, made on first use; both texts start as its current text.
        /// </summary>
        public static clsChkTag X_getTagChk(this CheckBox c)
        {
            if (c.Tag is clsChkTag tag) { return tag; }
            tag = new clsChkTag() { TextOn = c.Text, TextOff = c.Text, ValChanged = c.Checked };
            c.Tag = tag;
            c.CheckedChanged += (s, e) => tag.ValChanged = true;
            return tag;
        }

        public static bool X_getValChanged(CheckBox c, bool clear)
        {
            clsChkTag tag = X_getTagChk(c);
            bool changed = tag.ValChanged;
            if (clear) { tag.ValChanged = false; }
            return changed;
        }
    }
}
