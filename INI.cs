/*
 * Keeps the program's settings as indented JSON in a file under the user's local application data
 * folder, with Vals holding the live copy that the rest of the program shares. getINI fills Vals
 * from that file; if the file is missing, it first writes the current Vals through setINI. If
 * parsing throws, it deletes the file and calls itself, so the file is rewritten from Vals.
 * SaveToJsonFile and LoadFromJsonFile do the same serialization against any path without touching
 * Vals.
 */
using System.Text.Json;

namespace SelleLin
{
    public class INI
    {
        /// <summary>
        /// The path is joined with a backslash, so it has the Windows folder form.
        /// </summary>
        public static string path_LocalAppsWelralor { get; set; } = $"{Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData)}\\Welralor";
        /// <summary>
        /// Relies on path_LocalAppsWelralor being declared above, since static initializers run in
        /// text order; moving this line higher would build the path from null.
        /// </summary>
        public static string INIfileName { get; set; } = $"{path_LocalAppsWelralor}\\welralor_v3.ini";
        public static string path_Desktop { get; set; } = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);

        /// <summary>
        /// getINI replaces this object as a whole, so code holding the old reference won't see the
        /// loaded values.
        /// </summary>
        public static clsINIvals Vals = new(); 
        /// <summary>
        /// SaveToJsonFile and LoadFromJsonFile share this as scratch text, and each overwrites it.
        /// </summary>
        static string json = "";

        public static void getINI()
        {
            if (!File.Exists(INIfileName))
            {
                setINI();
            }
            using StreamReader sr = new(INI.INIfileName);
            String INIlines = sr.ReadToEnd();
            sr.Close();

            try
            {
                var iniValsTemp = System.Text.Json.JsonSerializer.Deserialize<clsINIvals>(INIlines);
                // A file holding only the JSON literal null deserializes to null; Vals then stays
                // unchanged.
                if (iniValsTemp == null) 
                {
                    MessageBox.Show("json error in getINI");
                    return;
                }
                else {
                    Vals = iniValsTemp;
                }
            }
            catch {
                // After the delete, the recursive call takes the missing-file branch, so it writes
                // the current Vals and then reads them back.
                File.Delete(INIfileName);
                getINI();
            }
        }

        public static bool setINI()
        {
            // File.WriteAllText does not create missing folders, so the folder is made here first.
            if (!Directory.Exists(INI.path_LocalAppsWelralor)) { Directory.CreateDirectory(INI.path_LocalAppsWelralor); }

            var options = new JsonSerializerOptions { WriteIndented = true };
            string jsonStr = System.Text.Json.JsonSerializer.Serialize(Vals, options);

            File.WriteAllText(INIfileName, jsonStr);
            return true;
        }

        public static void SaveToJsonFile(clsINIvals iniVals, string filePath)
        {
            json = System.Text.Json.JsonSerializer.Serialize(iniVals, new JsonSerializerOptions { WriteIndented = true });
            File.WriteAllText(filePath, json);
        }

        public static clsINIvals LoadFromJsonFile(string filePath = "")
        {
            // An empty argument falls back to the main settings file.
            if (filePath == "") { filePath = INIfileName; }
            try
            {
                json=File.ReadAllText(filePath);
            }
            catch (Exception ex) {
                MessageBox.Show("INI load fail:" + ex.ToString());
                return new clsINIvals();
            }

            // This call sits outside the try, so malformed JSON throws to the caller instead of
            // returning defaults.
            var vals = System.Text.Json.JsonSerializer.Deserialize<clsINIvals>(json);
            if (vals == null) { MessageBox.Show("error in JSON INI load"); return new clsINIvals(); }
            return vals;
        }

        /// <summary>
        /// Any property absent from the JSON keeps the default set here.
        /// </summary>
        public class clsINIvals
        {
            public string DMScom { get; set; } = "";
            public clsUOM.E_UOM UOM { get; set; } = clsUOM.E_UOM.mm;
            public clsINIfactory F { get; set; }=new();
            public clsWDMS wDMS { get; set; }=new();
        }
        public class clsINIfactory
        {
            public string stageCom { get; set; } = "";
            public string DMMcom { get; set; } = "";
            public clsDMM.E_DMMtype DMMtype { get; set; } = clsDMM.E_DMMtype.K2700;
            public string GCcom { get; set; } = "";
            public string scopeCom { get; set; } = "";
            public clsScope.E_scopeType scopeType { get; set; } = clsScope.E_scopeType.Siglent_SDS804X;
            public string sigGenCom { get; set; } = "";
            public clsSigGen.E_SigGenType sigGenType { get; set; } = SelleLin.clsSigGen.E_SigGenType.Siglent_SDG810;
            public SelleLin.clsStage.E_stageType stageType { get; set; }
            public bool stageFullRange { get; set; }
            public bool DMMmulti { get; set; }
        }
        public class clsWDMS
        {
            public bool saveData { get; set; }
            /// <summary>
            /// The default is built when the object is constructed, from whatever path_Desktop
            /// holds at that moment.
            /// </summary>
            public string saveDataFile { get; set; } = $"{INI.path_Desktop}\\welralor.txt";
            public bool dataFileDateAppend { get; set; } = true;
            public bool OutOfRangeDiscard { get; set; } = true;
            public int row1Serial { get; set; }
            public int row2Serial { get; set; }
            public int row3Serial { get; set; }
            public int row4Serial { get; set; }
        }
    }
}
