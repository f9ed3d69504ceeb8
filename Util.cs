using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace SelleLin
{
    /// <summary>
    /// Shared helpers: CLI line parsing, number formatting, control lookup and status colours.
    /// </summary>
    public static class Util
    {
        #region ########-types-########
        /// <summary>
        /// State of the shared WiFi UDP loop (clsCom.UdpQ_TxRx_loop); any value other than run stops
        /// a running loop, and a new loop starts only from off.
        /// </summary>
        public enum E_loopState { off, start, run }

        /// <summary>
        /// Status colours: Yellow means busy or sending, Green means running.
        /// </summary>
        public static class Colors
        {
            public static readonly Color Green = Color.LightGreen;
            public static readonly Color Yellow = Color.Yellow;
        }
        #endregion

        #region ########-lineSplit-########
        /// <summary>
        /// Splits a CLI line at blanks. A double-quoted group is one token without its quotes, even
        /// when empty; a quote left open runs to the end of the line.
        /// Example: setCal descr "my cal" points "1 2 3" gives setCal, descr, my cal, points, 1 2 3.
        /// </summary>
        public static List<string> lineSplit(string line)
        {
            List<string> lst = new List<string>();
            StringBuilder sb = new StringBuilder();
            bool inQuote = false, quoted = false;
            foreach (char ch in line ?? "")
            {
                if (ch == '"') { inQuote = !inQuote; quoted = true; }
                else if (!inQuote && char.IsWhiteSpace(ch))
                {
                    if (sb.Length > 0 || quoted) { lst.Add(sb.ToString()); }
                    sb.Clear();
                    quoted = false;
                }
                else { sb.Append(ch); }
            }
            if (sb.Length > 0 || quoted) { lst.Add(sb.ToString()); }
            return lst;
        }

        /// <summary>
        /// The int that follows key in the token list, or 0 when the key is absent or its value is
        /// not a number.
        /// </summary>
        public static int keyToValInt(string key, List<string> fields)
        {
            int i = fields.IndexOf(key);
            if (i < 0 || i + 1 >= fields.Count) { return 0; }
            return int.TryParse(fields[i + 1], out int val) ? val : 0;
        }
        #endregion

        #region ########-numbers-########
        /// <summary>
        /// Returns def when the text is not a number or the number lies outside min..max.
        /// </summary>
        public static double strToDbl(string s, double def, double min, double max)
        {
            if (!double.TryParse(s, out double val)) { return def; }
            if (val < min || val > max) { return def; }
            return val;
        }

        /// <summary>
        /// True when v lies between a and b, ends included, whichever of the two is larger.
        /// </summary>
        public static bool InRange(double v, double a, double b)
        {
            return v >= Math.Min(a, b) && v <= Math.Max(a, b);
        }

        /// <summary>
        /// Formats v with as many decimals as fit in len characters. padLeft right-aligns the text
        /// in len characters; plusSign writes "+" before values that are not negative. A number
        /// whose integer part alone is longer than len is written whole.
        /// Example: 12.3456789 with len 8 gives "12.34568".
        /// </summary>
        public static string dblToFixedLen(double v, int len, bool padLeft, bool plusSign)
        {
            string sign = (plusSign && v >= 0) ? "+" : "";
            string str;
            if (double.IsNaN(v) || double.IsInfinity(v)) { str = v.ToString(); }
            else
            {
                str = sign + Math.Round(v).ToString("0");
                // The decimals take what is left after the integer part and the decimal mark.
                int decimals = len - str.Length - 1;
                if (decimals > 0) { str = sign + v.ToString("0." + new string('0', Math.Min(decimals, 15))); }
                else { str = sign + v.ToString("0"); }
            }
            return padLeft ? str.PadLeft(len) : str;
        }
        #endregion

        #region ########-calibration distances-########
        /// <summary>
        /// The calibration distances: nearCnt points from the no-contact minimum (0.5 mI) up to near,
        /// then farCnt points after near up to far, all in near's unit and ascending. A far range
        /// that does not lie beyond near adds nothing; an empty list means near or nearCnt is
        /// unusable. Example: near 10 mm with 3 points, far 20 mm with 2 points gives 0.0127, 5.00635,
        /// 10, 15, 20 mm.
        /// </summary>
        public static List<clsUOM.DistUOM> calArrayUOM(clsUOM.DistUOM near, int nearCnt, clsUOM.DistUOM far, int farCnt)
        {
            List<clsUOM.DistUOM> lst = new List<clsUOM.DistUOM>();
            clsUOM.DistUOM min = new clsUOM.DistUOM(0.5, clsUOM.E_UOM.mI).SetUOM(near.UOM);
            if (nearCnt < 2 || double.IsNaN(near.Scalar) || near <= min) { return lst; }
            for (int i = 0; i < nearCnt; i++) { lst.Add(min + (near - min) * ((double)i / (nearCnt - 1))); }
            if (farCnt < 1 || double.IsNaN(far.Scalar) || far <= near) { return lst; }
            clsUOM.DistUOM farIn = new clsUOM.DistUOM(far).SetUOM(near.UOM);
            for (int i = 1; i <= farCnt; i++) { lst.Add(near + (farIn - near) * ((double)i / farCnt)); }
            return lst;
        }
        #endregion

        #region ########-controls-########
        /// <summary>
        /// Searches container and the containers inside it for the first control whose Name starts
        /// with prefix and ends with suffix; returns current when none is found.
        /// </summary>
        public static Control? FindCntr(Control container, string prefix, string suffix, Control? current)
        {
            foreach (Control c in container.Controls)
            {
                if (c.Name.StartsWith(prefix) && c.Name.EndsWith(suffix)) { return c; }
                Control? inner = FindCntr(c, prefix, suffix, null);
                if (inner != null) { return inner; }
            }
            return current;
        }

        /// <summary>
        /// Colours an RSSI label by the signal in dBm: white without a value (0), green down to -60,
        /// yellow down to -75, red below. A null label is left alone.
        /// </summary>
        public static void RSSItoColor(int rssi, Label? lbl)
        {
            if (lbl == null) { return; }
            if (rssi == 0) { lbl.BackColor = Color.White; }
            else if (rssi >= -60) { lbl.BackColor = Colors.Green; }
            else if (rssi >= -75) { lbl.BackColor = Colors.Yellow; }
            else { lbl.BackColor = Color.Salmon; }
        }

        /// <summary>
        /// Key handler for config text boxes: Enter commits the typed value, which the next display
        /// pass (X_tagUD.X_DisplayLoop_toInt) writes to the device config; Escape drops the edit.
        /// </summary>
        public static void TextBox_KeyDown(object? sender, KeyEventArgs e)
        {
            if (sender is not TextBox txt) { return; }
            if (e.KeyCode == Keys.Enter) { X_tagUD.X_getTagUD(txt).Commit = true; e.SuppressKeyPress = true; }
            if (e.KeyCode == Keys.Escape) { X_tagUD.X_getTagUD(txt).Commit = false; txt.Parent?.Focus(); e.SuppressKeyPress = true; }
        }
        #endregion
    }
}
