using System.Collections.Generic;

namespace SelleLin
{
    /// <summary>
    /// One target sample from the device's "T ..." stream: raw and converted distances, tares,
    /// signal and the sensor's housekeeping values. A struct, so queued samples are copies.
    /// </summary>
    public struct clsT
    {
        public clsUOM.DistUOM distn;
        public clsUOM.DistUOM distf;
        public clsUOM.DistUOM distnC;
        public clsUOM.DistUOM distfC;
        public clsUOM.DistUOM tareN;
        public clsUOM.DistUOM tareF;
        public clsUOM.DistUOM calDist;
        public double signal;
        public int snr;
        public double snrp;
        public double snr100;
        public double temp;
        public double angleX;
        public double angleY;
        public double gX;
        public double gY;
        public double gZ;
        public int num;
        public int den;
        public int batChg;
        public int rssi;

        /// <summary>
        /// Blanks the sample: zero values, distances in mm.
        /// </summary>
        public void Clear()
        {
            this = new clsT();
            distn = distf = distnC = distfC = tareN = tareF = calDist = new clsUOM.DistUOM(0, clsUOM.E_UOM.mm);
        }

        /// <summary>
        /// Parses one "T key value ..." stream line. Distances come in the device's unit (C.uom)
        /// and are kept in uom; distnC and distfC start as the raw distances until a calibration
        /// table converts the signal. Returns 0 when accepted, 1 when it is not a T line or has
        /// no signal, 2 when a value does not parse.
        /// </summary>
        public int ListStrToT(List<string> lstCLI, clsUOM.E_UOM uom, clsConfig C)
        {
            Clear();
            if (lstCLI.Count == 0 || lstCLI[0] != "T") { return 1; }
            bool hasSignal = false;
            for (int i = 1; i + 1 < lstCLI.Count; i += 2)
            {
                if (!double.TryParse(lstCLI[i + 1], out double v)) { continue; }
                clsUOM.DistUOM d = new clsUOM.DistUOM(clsUOM.UOMconvert(v, C.uom.Val, uom), uom);
                switch (lstCLI[i])
                {
                    case "signal": signal = v; hasSignal = true; break;
                    case "snr": snr = (int)v; break;
                    case "snr100": snr100 = v; break;
                    case "temp": temp = v; break;
                    case "distn": distn = d; break;
                    case "distf": distf = d; break;
                    case "calDist": calDist = d; break;
                    case "angleX": angleX = v; break;
                    case "angleY": angleY = v; break;
                    case "gX": gX = v; break;
                    case "gY": gY = v; break;
                    case "gZ": gZ = v; break;
                    case "num": num = (int)v; break;
                    case "den": den = (int)v; break;
                    case "batChg": batChg = (int)v; break;
                    case "rssi": rssi = (int)v; break;
                }
            }
            if (!hasSignal) { return 1; }
            distnC = distn;
            distfC = distf;
            return 0;
        }
    }
}
