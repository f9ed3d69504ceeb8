/*
 * Represents lengths as a number plus one of four units, converts between those units, parses and
 * prints them, and fills and reads unit combo boxes. DistUOM keeps its value in whatever unit it
 * was given. Every operator that mixes two values runs the second one through UOMconvert into the
 * first one's unit, so results take the left operand's unit. DistUOMstr and UOMstrEnum turn user
 * text into values, while UOMenumStr and the ToString overloads turn them back into text.
 */
using System;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace SelleLin {
    public static class clsUOM        {
        public enum E_UOM { micron, mm, mI, inch }

        public struct DistUOM : IComparable<DistUOM>    {
            public double   Scalar;
            public E_UOM    UOM;
            public DistUOM( DistUOM distUOM ) 
                { this.Scalar = distUOM.Scalar; this.UOM = distUOM.UOM; }
            public DistUOM( double dist,E_UOM uom) 
                { this.Scalar = dist;this.UOM = uom; }
            public bool isZero() { return Scalar == 0;}
            public DistUOM Abs()    {
                DistUOM ret = new DistUOM(this);
                ret.Scalar = Math.Abs(ret.Scalar);   
                return ret;
            }
            /// <summary>
            /// Overwrites both fields and returns a copy of the updated struct, so the result can
            /// be chained or assigned.
            /// </summary>
            public DistUOM Set(double scalar=0, E_UOM uom = E_UOM.mm)    {
                this.Scalar = scalar;
                this.UOM = uom;
                return this;
            }
            public DistUOM Set(DistUOM d) {
                this.Scalar = d.Scalar;
                this.UOM = d.UOM;
                return this;
            }
            /// <summary>
            /// Reads the length in any unit, millimetres by default, without changing the struct;
            /// ToStr passes that converted value and len to Util.dblToFixedLen.
            /// </summary>
            public double ToDbl(E_UOM uom=E_UOM.mm)      { return UOMconvert(Scalar,UOM,uom); }
            public string ToStr(E_UOM uom,int len = 8)   { return Util.dblToFixedLen(UOMconvert(Scalar,UOM,uom),len,true,false); }
            /// <summary>
            /// Converts in place and keeps the same length, so 2 inch becomes 50.8 mm.
            /// </summary>
            public DistUOM SetUOM(E_UOM uom)        {
                Scalar = UOMconvert(Scalar,UOM,uom);
                UOM    = uom;
                return this;
            }
            public override string ToString() { return Scalar.ToString() + " " + UOMenumStr(UOM); }
            public string ToString(E_UOM uom)  { return (ToDbl(uom)).ToString() + " " + UOMenumStr(uom); }
            /// <summary>
            /// Orders by value in millimetres, so values held in different units sort by their real
            /// length.
            /// </summary>
            public int CompareTo(DistUOM other)      {
                return ToDbl().CompareTo(other.ToDbl());
            }
            /// <summary>
            /// 1 mm + 1000 µm converts the 1000 µm to 1 mm and gives 2 mm, while the reverse order
            /// gives 2000 µm.
            /// </summary>
            public static DistUOM operator + (DistUOM d1,DistUOM d2)    {
                DistUOM ret= new (d1);
                ret.Scalar += UOMconvert(d2.Scalar,d2.UOM,ret.UOM);
                return ret;
            }
            public static DistUOM operator - (DistUOM d1,DistUOM d2)    {
                DistUOM ret = new (d1);
                ret.Scalar -= UOMconvert(d2.Scalar,d2.UOM,ret.UOM);
                return ret;
            }
            /// <summary>
            /// Each comparison converts d2 into d1's unit before comparing scalars, so 1 inch &gt;
            /// 25 mm compares 1 with 25 / 25.4 ≈ 0.984 and is true.
            /// </summary>
            public static Boolean operator > (DistUOM d1,DistUOM d2)    { return d1.Scalar >  UOMconvert(d2.Scalar,d2.UOM,d1.UOM); }
            public static Boolean operator < (DistUOM d1,DistUOM d2)    { return d1.Scalar <  UOMconvert(d2.Scalar,d2.UOM,d1.UOM); }
            public static Boolean operator >=(DistUOM d1, DistUOM d2)   { return d1.Scalar >= UOMconvert(d2.Scalar, d2.UOM, d1.UOM); }
            public static Boolean operator <=(DistUOM d1, DistUOM d2)   { return d1.Scalar <= UOMconvert(d2.Scalar, d2.UOM, d1.UOM); }
            public static Boolean operator ==(DistUOM d1, DistUOM d2)   { return d1.Scalar == UOMconvert(d2.Scalar, d2.UOM, d1.UOM); }
            public static Boolean operator !=(DistUOM d1, DistUOM d2)   { return d1.Scalar != UOMconvert(d2.Scalar, d2.UOM, d1.UOM); }

            //************************************************************** 
            public static Boolean operator > (DistUOM d1,double d2)    { return d1.Scalar >  d2; }
            /// <summary>
            /// These compare the raw Scalar with a plain number and do no conversion, so the number
            /// is read in the struct's own unit.
            /// </summary>
            public static Boolean operator < (DistUOM d1,double d2)    { return d1.Scalar <  d2; }
            public static Boolean operator >(double d1, DistUOM d2)    { return d1 >  d2.Scalar; }
            public static Boolean operator <(double d1, DistUOM d2)    { return d1 <  d2.Scalar; }

            //**********************************************************
            public static DistUOM operator * (DistUOM d1,double d2)    { return new DistUOM(d1.Scalar*d2,d1.UOM); }
            /// <summary>
            /// Scaling keeps the unit of the DistUOM operand, so 2 × 3 mm gives 6 mm.
            /// </summary>
            public static DistUOM operator * (double d1,DistUOM d2)    { return new DistUOM(d1*d2.Scalar,d2.UOM); }
            public static DistUOM operator / (DistUOM d1,double d2)    { return new DistUOM(d1.Scalar/d2,d1.UOM); }
            public static DistUOM operator / (double d1,DistUOM d2)    { return new DistUOM(d1/d2.Scalar,d2.UOM); }
         }

        /// <summary>
        /// Raises a distance to at least 0.5 mI. The comparison converts 0.5 mI into dist's unit,
        /// for example 0.0127 mm, so 0.01 mm is raised, and the result then comes back in mI rather
        /// than in the input unit.
        /// </summary>
        public static DistUOM MinNoContact(DistUOM dist)  {
            DistUOM MinNoConact = new DistUOM(0.5,E_UOM.mI);
            if (dist < MinNoConact) return MinNoConact;
            else return dist;
        }
        /// <summary>
        /// Uses a direct factor for each source and target pair, based on 25.4 mm per inch and a
        /// factor of 1000 per step. For example, 3 mI to mm is 3 × 0.0254 = 0.0762. An enum value
        /// outside the four falls through to 0.0.
        /// </summary>
        public static double UOMconvert(double dist,E_UOM s_uom,E_UOM t_uom)   {
            if (s_uom == t_uom) return    dist;
            switch (s_uom) {
                case E_UOM.micron :
                    switch (t_uom) {
                        case E_UOM.micron : return dist;
                        case E_UOM.mm     : return dist / 1000;
                        case E_UOM.mI     : return dist / 25.4;
                        case E_UOM.inch   : return dist / 25400;
                    }
                    break;
                case E_UOM.mm:
                    switch (t_uom) {
                        case E_UOM.micron: return dist * 1000;
                        case E_UOM.mm: return dist;
                        case E_UOM.mI: return dist / 0.0254;
                        case E_UOM.inch: return dist / 25.4;
                    }
                    break;
                case E_UOM.mI:
                    switch (t_uom) {
                        case E_UOM.micron: return dist * 25.4;
                        case E_UOM.mm: return dist * 0.0254;
                        case E_UOM.mI: return dist;
                        case E_UOM.inch: return dist / 1000;
                    }
                    break;
                case E_UOM.inch:
                    switch (t_uom) {
                        case E_UOM.micron: return dist * 25400;
                        case E_UOM.mm: return dist * 25.4;
                        case E_UOM.mI: return dist * 1000;
                        case E_UOM.inch: return dist;
                    }
                    break;
            }
            return 0.0;
        }

	    /// <summary>
	    /// Text with no letter is parsed as a plain number in defUOM. Otherwise the letters alone
	    /// pick the unit and the digits, dots and commas alone form the number, so "12 mm" and
	    /// "mm12" both give 12 mm. A failed parse leaves Scalar at 0.
	    /// </summary>
	    public static DistUOM DistUOMstr(String strUOM,E_UOM defUOM)    {
            DistUOM ret = new DistUOM(0,defUOM);

		    Regex  matcher = new Regex(@"[a-zA-Zµ]");
            if (!matcher.IsMatch(strUOM))           {
                double.TryParse(strUOM, out ret.Scalar);
                return ret;
		    }
            // Keeps only the letters and µ, so "3 milli-inch" yields "milliinch" for UOMstrEnum.
            matcher         = new Regex(@"[^a-zA-Zµ]");
            var replacement = matcher.Replace(strUOM, "");   
            
            matcher         = new Regex(@"[^0-9.,]");
            var foundNum    =  matcher.Replace(strUOM, "").ToLower();

            ret.UOM = UOMstrEnum(replacement,defUOM);
            // TryParse follows the current culture, so whether ',' or '.' is the decimal mark
            // depends on the machine settings. A leading minus, which the number text drops, is
            // put back, as in the unitless path.
            double.TryParse(foundNum, out ret.Scalar);
            if (strUOM.TrimStart().StartsWith("-")) { ret.Scalar = -ret.Scalar; }
		    return ret;
	    }
        //****************************
        public static E_UOM UOMstrEnum(String strUOM,E_UOM defUOM=E_UOM.mm)  {
            // Matches by suffix on the trimmed, lower-cased text, so the order of tests matters.
            // The milli-inch forms and "minch" are tested before "inch", which they also end with.
            // Blank text, or text with no known suffix, gives defUOM.
            String sUOM = strUOM.Trim().ToLower();
            if (sUOM == "") return defUOM;

            if (sUOM.StartsWith("UOM:")) sUOM = sUOM.Substring(4).Trim();
            if (sUOM.EndsWith("micron"))    return E_UOM.micron;
            if (sUOM.EndsWith("mm"))        return E_UOM.mm;
            if (sUOM.EndsWith("mi"))        return E_UOM.mI;
            if (sUOM.EndsWith("milliinch")) return E_UOM.mI;
            if (sUOM.EndsWith("milli-inch")) return E_UOM.mI;
            if (sUOM.EndsWith("milli inch")) return E_UOM.mI;
            if (sUOM.EndsWith("minch"))     return E_UOM.mI;
            if (sUOM.EndsWith("inch"))      return E_UOM.inch;
            if (sUOM.EndsWith("um"))        return E_UOM.micron;
            if (sUOM.EndsWith("µm"))        return E_UOM.micron;
            return defUOM;
        }
        public static String UOMenumStr(E_UOM uom)    {
            // Any value outside the four gives an empty string.
            switch (uom) {
                case E_UOM.micron   : return "µm";
                case E_UOM.mm       : return "mm";       
                case E_UOM.mI       : return "mI";  
                case E_UOM.inch     : return "in";  
            }
            return "";
        }
        //*****************************************
        public static E_UOM cmbRead(ComboBox cmb, E_UOM def = E_UOM.mm)  {
            // No selection (index -1) gives def. Otherwise the item is cast straight to E_UOM,
            // which holds when the box was filled by cmbLoad.
            if (cmb.SelectedIndex < 0) return def;
            return (E_UOM)cmb.SelectedItem;
        }
        public static void cmbLoad(ComboBox cmb,E_UOM def=E_UOM.mm)  {
            // Binding the enum values makes each item a boxed E_UOM, so selecting def by value
            // works and cmbRead can cast back. DropDownList stops free text from being typed in.
            cmb.DataSource = Enum.GetValues(typeof(E_UOM));
            cmb.SelectedItem = def;
            cmb.DropDownStyle = ComboBoxStyle.DropDownList;
        }
//********************************************************************************************
        public static DistUOM Min(DistUOM d1,DistUOM d2)  { if (d1 < d2) return d1;    return d2; }
        /// <summary>
        /// Both compare with d2 converted into d1's unit and return the chosen argument unchanged,
        /// unit included; on a tie each returns d2.
        /// </summary>
        public static DistUOM Max(DistUOM d1,DistUOM d2)  { if (d1 > d2) return d1;    return d2; }  
        
    }
}
