/*
 * Keeps the data store path and password in static fields; GetDatasource turns the path into an
 * SQLite connection string.
 */
namespace SydaVan.Core.Burst.Resources
{
  public static class DB
  {
    public static void SetPath(string filename)
    {
      path = filename;
    }

    public static string DBPassword { set => password = value; }

    public static string GetDatasource()
    {
      return null == path ? null : string.Format("{0}{1}", "Data Source = ", path);
    }

    internal static string password = null;
    private static string path = null;
  }
}
