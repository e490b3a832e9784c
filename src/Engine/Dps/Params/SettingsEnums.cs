namespace SydaVan.Engine.Dps.Params
{
    /// <summary>
    /// The default value, 0, is Activate. Keep the member order if these values are saved as
    /// integers.
    /// </summary>
    public enum LicenceType
    {
        Activate,
        Float
    }
    /// <summary>
    /// The default value, 0, is Manual, unlike UpdateType below where 0 is Automatic.
    /// </summary>
    public enum MapMethod
    {
        Manual,
        Automatic
    }
    /// <summary>
    /// Live = 0 and Local = 1. The numbers differ from UpdateSource, where Local = 2, so do not
    /// cast one enum to the other.
    /// </summary>
    public enum ResourceUpdateSource
    {
        Live,
        Local
    }
    /// <summary>
    /// Live = 0, Beta = 1, Local = 2. Inserting a member before Local shifts its stored value.
    /// </summary>
    public enum UpdateSource
    {
        Live,
        Beta,
        Local
    }
    /// <summary>
    /// The default value, 0, is Automatic.
    /// </summary>
    public enum UpdateType
    {
        Automatic,
        Manual
    }
}
