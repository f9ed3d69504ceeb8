using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

namespace SelleLin
{
    /// <summary>
    /// The data file: one CSV line per save with the newest reading of every row.
    /// </summary>
    public class clsLog
    {
        public enum E_SaveFormat { CSV }

        public static clsQfile Qfile { get; } = new clsQfile();

        public class clsQfile
        {
            /// <summary>When set, the next save starts with the column header line.</summary>
            public bool FirstFileSend { get; set; }
            public int SaveCnt { get; private set; }
            public string FileName { get; private set; } = "";

            /// <summary>
            /// Starts over on fileName; addTimeStamp puts the date and time before the extension,
            /// e.g. data.txt becomes data_20250519_142501.txt.
            /// </summary>
            public void ResetQ(string fileName, bool addTimeStamp)
            {
                FileName = fileName;
                if (addTimeStamp)
                {
                    FileName = Path.Combine(Path.GetDirectoryName(fileName) ?? "", Path.GetFileNameWithoutExtension(fileName) + DateTime.Now.ToString("_yyyyMMdd_HHmmss") + Path.GetExtension(fileName));
                }
                SaveCnt = 0;
                FirstFileSend = true;
            }

            /// <summary>
            /// Appends a line with the time and, for each row, serial, distance, tare distance,
            /// signal, snr and temperature (blank for a row without a sensor or a reading). With
            /// filter, a line where a row's signal is outside its calibration table is discarded.
            /// </summary>
            public async Task TargetToQ(clsDMS?[] dmsA, E_SaveFormat fmt, bool filter)
            {
                if (FileName == "") { return; }
                StringBuilder sb = new StringBuilder();
                if (FirstFileSend)
                {
                    sb.Append("time");
                    for (int i = 1; i <= dmsA.Length; i++) { sb.Append($",serial{i},distance{i}_mm,tare{i}_mm,signal{i},snr{i},temp{i}"); }
                    sb.AppendLine();
                }
                sb.Append(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff"));
                bool any = false;
                foreach (clsDMS? dms in dmsA)
                {
                    if (dms == null || !dms.qTlast.Reader.TryPeek(out clsT t)) { sb.Append(",,,,,,"); continue; }
                    if (filter && !InCal(dms, t)) { return; }
                    any = true;
                    sb.Append($",{dms.C.serial.Val},{t.distnC.ToDbl(clsUOM.E_UOM.mm):0.######},{t.tareN.ToDbl(clsUOM.E_UOM.mm):0.######},{t.signal:0.######},{t.snr},{t.temp:0.###}");
                }
                if (!any) { return; }
                sb.AppendLine();
                string lines = sb.ToString();
                await Task.Run(() => File.AppendAllText(FileName, lines));
                FirstFileSend = false;
                SaveCnt++;
            }

            static bool InCal(clsDMS dms, clsT t)
            {
                if (!dms.CalTables.TryGetValue(dms.C.calTable.Val, out clsCalTable? cal) || cal.Pnts.Count == 0) { return false; }
                return Util.InRange(t.signal, cal.Pnts.Min(p => p.signal), cal.Pnts.Max(p => p.signal));
            }
        }
    }
}
