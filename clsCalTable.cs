using System.Collections.Generic;
using System.Linq;

namespace SelleLin
{
    /// <summary>
    /// One calibration point: the distance and the signal and snr measured there.
    /// </summary>
    public struct clsCalPnt
    {
        public clsUOM.DistUOM Distance;
        public double signal;
        public int snr;
    }

    /// <summary>
    /// One calibration table of the device: its slot, channel, gains, description and points in
    /// ascending distance.
    /// </summary>
    public class clsCalTable
    {
        public int Channel = 1;
        public int RCgain;
        public int Slot;
        public int Gain;
        public string Descr { get; set; } = "";
        public List<clsCalPnt> Pnts { get; set; } = new List<clsCalPnt>();

        public void AddPnt(clsCalPnt pnt) { Pnts.Add(pnt); }

        /// <summary>
        /// True when the points can convert signals: at least three, all numbers, distances
        /// rising. Unless pntsOnly, the slot must also lie in 1..slotMax and the description be
        /// 1 to 24 characters, as the device stores it.
        /// </summary>
        public bool ValidData(bool pntsOnly, int slotMax)
        {
            if (Pnts == null || Pnts.Count < 3) { return false; }
            if (Pnts.Any(p => double.IsNaN(p.Distance.Scalar) || double.IsNaN(p.signal))) { return false; }
            for (int i = 1; i < Pnts.Count; i++) { if (Pnts[i].Distance <= Pnts[i - 1].Distance) { return false; } }
            if (pntsOnly) { return true; }
            return Slot >= 1 && Slot <= slotMax && Descr.Length >= 1 && Descr.Length <= 24;
        }

        /// <summary>
        /// The combo list text: slot and description, or "empty" for a slot without points.
        /// </summary>
        public override string ToString()
        {
            if (Pnts == null || Pnts.Count == 0) { return $"{Slot}: empty"; }
            return $"{Slot}: {Descr} ({Pnts.Count} pnts)";
        }
    }
}
