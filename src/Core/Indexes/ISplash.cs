namespace SydaVan.Core.Indexes
{
    /// <summary>
    /// A splash screen that the index loaders advance while they read records.
    /// </summary>
    public interface ISplash
    {
        void Update();
    }
}
