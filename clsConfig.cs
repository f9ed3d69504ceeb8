using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace SelleLin
{
    /// <summary>
    /// Device configuration as read by "getConfig". Each key holds the device value (Val), whether
    /// the device reported it (Avail), and a write (ValW) that is pending while it differs from Val.
    /// </summary>
    public class clsConfig
    {
        #region ########-items-########
        public abstract class clsCfgItem
        {
            public string Key { get; }
            public bool Avail { get; set; }
            public bool WrPending { get; set; }
            protected clsCfgItem(string key) { Key = key; }
            /// <summary>Loads the device's text into Val; false when it does not parse.</summary>
            public abstract bool Load(string str);
            /// <summary>The pending write as the device reads it.</summary>
            public abstract string WrStr();
        }

        public class clsCfgItem<T> : clsCfgItem
        {
            T val = default!;
            T valW = default!;
            public clsCfgItem(string key) : base(key) { }
            public T Val { get => val; set => val = value; }
            /// <summary>
            /// Setting a value other than Val marks a pending write; setting the value Val holds clears it.
            /// </summary>
            public T ValW
            {
                get => valW;
                set { valW = value; WrPending = !EqualityComparer<T>.Default.Equals(value, val); }
            }

            public override bool Load(string str)
            {
                object? v = null;
                if (typeof(T) == typeof(int)) { if (int.TryParse(str, out int i)) v = i; }
                else if (typeof(T) == typeof(double)) { if (double.TryParse(str, out double d)) v = d; }
                else if (typeof(T) == typeof(bool)) { v = (str == "1" || str.ToLower() == "true"); }
                else if (typeof(T) == typeof(clsUOM.E_UOM)) { v = clsUOM.UOMstrEnum(str); }
                else { v = str; }
                if (v == null) { return false; }
                val = (T)v;
                Avail = true;
                return true;
            }

            public override string WrStr()
            {
                object? v = valW;
                if (v is bool b) { return b ? "1" : "0"; }
                if (v is clsUOM.E_UOM uom) { return clsUOM.UOMenumStr(uom); }
                if (v is double d) { return d.ToString("0.######"); }
                string str = v?.ToString() ?? "";
                return str.Contains(" ") || str == "" ? "\"" + str + "\"" : str;
            }
        }

        public clsCfgItem<int> serial { get; } = new("serial");
        public clsCfgItem<int> opticPwr { get; } = new("opticPwr");
        public clsCfgItem<double> tareN { get; } = new("tareN");
        public clsCfgItem<double> tareF { get; } = new("tareF");
        public clsCfgItem<int> calTableMax { get; } = new("calTableMax");
        public clsCfgItem<string> calTableAvail { get; } = new("calTableAvail");
        public clsCfgItem<int> calTable { get; } = new("calTable");
        public clsCfgItem<string> IP { get; } = new("IP");
        public clsCfgItem<string> RCDcode { get; } = new("RCDcode");
        public clsCfgItem<bool> RCflag { get; } = new("RCflag");
        public clsCfgItem<int> gain { get; } = new("gain");
        public clsCfgItem<clsUOM.E_UOM> uom { get; } = new("uom");
        public clsCfgItem<double> Dpeak { get; } = new("Dpeak");
        public clsCfgItem<int> setTemp { get; } = new("setTemp");
        public clsCfgItem<int> avg { get; } = new("avg");

        clsCfgItem[]? items;
        clsCfgItem[] Items => items ??= new clsCfgItem[] { serial, opticPwr, tareN, tareF, calTableMax, calTableAvail, calTable, IP, RCDcode, RCflag, gain, uom, Dpeak, setTemp, avg };
        #endregion

        #region ########-getConfig / set-########
        /// <summary>
        /// Loads a "getConfig key value ..." reply. Keys the reply leaves out become unavailable;
        /// unknown keys are skipped. clearWr drops the pending writes, as after a read-back.
        /// Returns 0 when loaded, 1 when the line is not a getConfig reply, 2 when a value does not parse.
        /// </summary>
        public int listToConfig(List<string> lstCLI, bool clearWr)
        {
            if (lstCLI.Count == 0 || lstCLI[0] != "getConfig") { return 1; }
            foreach (clsCfgItem item in Items)
            {
                item.Avail = false;
                if (clearWr) { item.WrPending = false; }
            }
            for (int i = 1; i + 1 < lstCLI.Count; i += 2)
            {
                clsCfgItem? item = Items.FirstOrDefault(x => x.Key == lstCLI[i]);
                if (item != null && !item.Load(lstCLI[i + 1])) { return 2; }
            }
            return 0;
        }

        /// <summary>
        /// True when a key the device reported has a pending write.
        /// </summary>
        public bool configWrPending()
        {
            return Items.Any(x => x.Avail && x.WrPending);
        }

        /// <summary>
        /// One "setConfig key value" command per pending write of a reported key.
        /// </summary>
        public List<string> strBldSetCmd()
        {
            return Items.Where(x => x.Avail && x.WrPending).Select(x => $"setConfig {x.Key} {x.WrStr()}").ToList();
        }
        #endregion

        #region ########-averaging combo-########
        /// <summary>
        /// An averaging choice in the combo list.
        /// </summary>
        public class clsCmbAvg
        {
            public int avg { get; set; }
            public override string ToString() { return $"avg {avg}"; }
        }

        /// <summary>
        /// Fills the averaging combo with the sample counts 1 to 128 and selects the device's.
        /// </summary>
        public void cmbAvgLoad(ComboBox? cmb)
        {
            if (cmb == null) { return; }
            cmb.Items.Clear();
            for (int n = 1; n <= 128; n *= 2)
            {
                cmb.Items.Add(new clsCmbAvg() { avg = n });
                if (n == avg.Val) { cmb.SelectedIndex = cmb.Items.Count - 1; }
            }
        }
        #endregion
    }
}
