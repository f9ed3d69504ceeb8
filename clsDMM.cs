namespace SelleLin
{
    /// <summary>
    /// Bench multimeter: the model chosen in the factory settings (INI.clsINIfactory).
    /// </summary>
    public class clsDMM
    {
        public enum E_DMMtype { K2700 }
    }
}
