using System.Windows.Forms;

namespace SelleLin
{
    /// <summary>
    /// User-data state of a config text box kept in Control.Tag: a value committed with Enter
    /// (Util.TextBox_KeyDown) and not yet written to the device config.
    /// </summary>
    public static class X_tagUD
    {
        public class clsUDTag
        {
            public bool Commit { get; set; }
        }

        public static clsUDTag X_getTagUD(this TextBox t)
        {
            if (t.Tag is clsUDTag tag) { return tag; }
            tag = new clsUDTag();
            t.Tag = tag;
            return tag;
        }

        /// <summary>
        /// Runs on every display pass: a committed number becomes the item's pending write;
        /// otherwise, while the user is not typing in it, the box shows the device value.
        /// </summary>
        public static void X_DisplayLoop_toInt(this TextBox t, clsConfig.clsCfgItem<int> item)
        {
            clsUDTag tag = X_getTagUD(t);
            if (tag.Commit)
            {
                tag.Commit = false;
                if (int.TryParse(t.Text, out int val)) { item.ValW = val; }
                return;
            }
            if (!t.Focused) { t.X_TextFast(item.Val.ToString()); }
        }
    }
}
