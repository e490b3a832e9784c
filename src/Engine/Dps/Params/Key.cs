namespace SydaVan.Engine.Dps.Params
{
    /// <summary>
    /// Run values that a command-line switch of DpsApi sets on the user options.
    /// </summary>
    public enum Key
    {
        DPS_KeyStart
    }
}
