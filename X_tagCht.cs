using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

namespace SelleLin
{
    /// <summary>
    /// Chart helper kept in Control.Tag: draws calibration tables, sample histories and confirm
    /// errors into the chart's first area.
    /// </summary>
    public static class X_tagCht
    {
        public class clsChtTag
        {
            readonly Chart cht;
            public clsChtTag(Chart cht) { this.cht = cht; }

            ChartArea Area => cht.ChartAreas[0];

            public void ClearChart() { cht.Series.Clear(); }

            public void AddSeries(Series? s)
            {
                if (s == null || cht.Series.Contains(s)) { return; }
                s.ChartArea = Area.Name;
                cht.Series.Add(s);
            }

            public void AxisRange(double xMin, double xMax, double yMin, double yMax)
            {
                Area.AxisX.Minimum = xMin; Area.AxisX.Maximum = xMax;
                Area.AxisY.Minimum = yMin; Area.AxisY.Maximum = yMax;
            }

            public void AxisInterval(double x) { Area.AxisX.Interval = x; }

            /// <summary>
            /// The device's table in slot, or its active table for slot 0 (signal over distance).
            /// </summary>
            public void DisplayCal(clsDMS? dms, int slot)
            {
                if (slot == 0 && dms != null) { slot = dms.C.calTable.Val; }
                clsCalTable? cal = null;
                dms?.CalTables.TryGetValue(slot, out cal);
                DisplayCal(cal, dms?.C.uom.Val ?? clsUOM.E_UOM.mm);
            }

            /// <summary>
            /// The table selected in the combo (its items are the device's tables).
            /// </summary>
            public void DisplayCal(clsDMS? dms, ComboBox cmb)
            {
                DisplayCal(cmb.SelectedItem as clsCalTable, dms?.C.uom.Val ?? clsUOM.E_UOM.mm);
            }

            public void DisplayCal(clsCalTable? cal, clsUOM.E_UOM uom)
            {
                Show("signal/" + clsUOM.UOMenumStr(uom), cal?.Pnts.Select(p => (p.Distance.ToDbl(uom), p.signal)));
            }

            /// <summary>
            /// The converted near distance of the device's samples in the order they came.
            /// </summary>
            public void DisplayHistory(clsDMS dms)
            {
                clsUOM.E_UOM uom = dms.C.uom.Val;
                Show("dist/" + clsUOM.UOMenumStr(uom), dms.lstThistory.Select((t, i) => ((double)i, t.distnC.ToDbl(uom))));
            }

            /// <summary>
            /// The confirm errors in the order they were measured, the y axis within ±yMinMax.
            /// </summary>
            public void DisplayConfirm(clsDMS dms, clsUOM.DistUOM yMinMax, clsUOM.E_UOM uom)
            {
                Show("error/" + clsUOM.UOMenumStr(uom), dms.CalNew.lstConfirmErr.Select((err, i) => (i + 1.0, err.ToDbl(uom))));
                double y = yMinMax.Abs().ToDbl(uom);
                if (y > 0) { Area.AxisY.Minimum = -y; Area.AxisY.Maximum = y; }
            }

            void Show(string name, IEnumerable<(double x, double y)>? pnts)
            {
                ClearChart();
                AxisRange(double.NaN, double.NaN, double.NaN, double.NaN);
                AxisInterval(0);
                Series s = new Series(name);
                foreach (var (x, y) in pnts ?? Enumerable.Empty<(double, double)>()) { s.Points.AddXY(x, y); }
                AddSeries(s);
            }
        }

        public static clsChtTag X_getTagCht(this Chart c)
        {
            if (c.Tag is clsChtTag tag) { return tag; }
            tag = new clsChtTag(c);
            c.Tag = tag;
            return tag;
        }
    }
}
