namespace SelleLin
{
    /// <summary>
    /// Bench oscilloscope: the model chosen in the factory settings (INI.clsINIfactory).
    /// </summary>
    public class clsScope
    {
        public enum E_scopeType { Siglent_SDS804X }
    }
}
