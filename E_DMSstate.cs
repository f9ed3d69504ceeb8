namespace SelleLin
{
    /// <summary>
    /// The step clsDMS is running (clsDMS.DMSstate).
    /// </summary>
    public enum E_DMSstate { none, getConfig, setConfig, getCal, setCal, getTarget }
}
