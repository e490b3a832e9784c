namespace SydaVan.Winforms.Designer.UpdateControls
{
    public partial class UcDpsUpdater
    {
    }
}
