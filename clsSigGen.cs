namespace SelleLin
{
    /// <summary>
    /// Bench signal generator: the model chosen in the factory settings (INI.clsINIfactory).
    /// </summary>
    public class clsSigGen
    {
        public enum E_SigGenType { Siglent_SDG810 }
    }
}
