using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Channels;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace SelleLin
{
    /// <summary>
    /// Extension helpers for queues, safe indexing and number text.
    /// </summary>
    public static class X_util
    {
        #region ########-queues-########
        /// <summary>
        /// Waits up to timeOut_ms for an item and returns it without taking it from the queue.
        /// Item1 is false when none came; Item2 is then a blank value, never null for a struct.
        /// </summary>
        public static async Task<(bool, T)> X_TryPeek<T>(this ChannelReader<T> reader, int timeOut_ms = 10)
        {
            if (reader.TryPeek(out T item)) { return (true, item); }
            using CancellationTokenSource cts = new CancellationTokenSource(timeOut_ms);
            try
            {
                while (await reader.WaitToReadAsync(cts.Token))
                {
                    if (reader.TryPeek(out item)) { return (true, item); }
                }
            }
            catch (OperationCanceledException) { }
            return (false, default!);
        }

        /// <summary>
        /// Takes one line from the queue, waiting up to timeOut_ms; "" on timeout.
        /// </summary>
        public static async Task<string> X_dqTimed(Channel<string> q, int timeOut_ms)
        {
            if (q.Reader.TryRead(out string? line)) { return line; }
            using CancellationTokenSource cts = new CancellationTokenSource(timeOut_ms);
            try
            {
                while (await q.Reader.WaitToReadAsync(cts.Token))
                {
                    if (q.Reader.TryRead(out line)) { return line; }
                }
            }
            catch (OperationCanceledException) { }
            return "";
        }
        #endregion

        #region ########-safe index-########
        public static T X_Index<T>(T[] a, int i, T def)
        {
            if (a == null || i < 0 || i >= a.Length) { return def; }
            return a[i];
        }
        public static T X_SafeGet<T>(List<T> l, int i, T def)
        {
            if (l == null || i < 0 || i >= l.Count) { return def; }
            return l[i];
        }
        #endregion

        #region ########-text boxes-########
        /// <summary>
        /// The box's whole number; def, after showing errMsg when one is given, when it is not one.
        /// </summary>
        public static int X_toInt(this TextBox t, string errMsg = "", int def = 0)
        {
            if (int.TryParse(t.Text.Trim(), out int val)) { return val; }
            if (errMsg != "") { MessageBox.Show(errMsg); }
            return def;
        }

        public static double X_toDbl(this TextBox t, string errMsg = "", double def = 0)
        {
            if (double.TryParse(t.Text.Trim(), out double val)) { return val; }
            if (errMsg != "") { MessageBox.Show(errMsg); }
            return def;
        }

        /// <summary>
        /// The box's distance such as "500 mI"; text without a unit is in the unit chosen in cmbUOM,
        /// or in _uom without a combo. Text without a number gives 0 after showing errMsg when one is
        /// given.
        /// </summary>
        public static clsUOM.DistUOM X_to_dUOM(this TextBox t, string errMsg = "", ComboBox? cmbUOM = null, clsUOM.E_UOM _uom = clsUOM.E_UOM.mm)
        {
            clsUOM.E_UOM uom = cmbUOM != null ? clsUOM.cmbRead(cmbUOM, _uom) : _uom;
            if (!t.X_hasNum() && errMsg != "") { MessageBox.Show(errMsg); }
            return clsUOM.DistUOMstr(t.Text, uom);
        }

        /// <summary>Whether the box's text holds the number X_to_dUOM reads.</summary>
        public static bool X_hasNum(this TextBox t) => double.TryParse(Regex.Replace(t.Text, @"[^0-9.,]", ""), out _);
        #endregion

        #region ########-text-########
        /// <summary>
        /// Number text of about len characters, as Util.dblToFixedLen writes it.
        /// </summary>
        public static string X_toStr(this double v, int len)
        {
            return Util.dblToFixedLen(v, len, true, false);
        }
        #endregion
    }
}
