namespace SydaVan.Core.PAF.Resources
{
    /// <summary>
    /// A splash screen that the PAF lookup loaders advance while they read records.
    /// </summary>
    public interface ISplash1
    {
        void Update();
        void Refresh();
        void SetSplashText(string text);
    }
}
