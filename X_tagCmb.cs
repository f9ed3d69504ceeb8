using System.Windows.Forms;

namespace SelleLin
{
    /// <summary>
    /// ComboBox state kept in Control.Tag: a latch set by every selection change.
    /// </summary>
    public static class X_tagCmb
    {
        public class clsCmbTag
        {
            public bool Changed { get; set; }
        }

        /// <summary>
        /// The combo's tag, made on first use; it starts changed so the first poll draws.
        /// </summary>
        public static clsCmbTag X_getTagCmb(this ComboBox c)
        {
            if (c.Tag is clsCmbTag tag) { return tag; }
            tag = new clsCmbTag() { Changed = true };
            c.Tag = tag;
            c.SelectedIndexChanged += (s, e) => tag.Changed = true;
            return tag;
        }

        public static bool X_Changed(ComboBox c, bool clear)
        {
            clsCmbTag tag = X_getTagCmb(c);
            bool changed = tag.Changed;
            if (clear) { tag.Changed = false; }
            return changed;
        }
    }
}
