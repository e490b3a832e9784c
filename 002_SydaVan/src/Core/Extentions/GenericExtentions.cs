/*
 * Exchanges two variables in place through a temporary copy of the second.
 */
namespace SydaVan.Core.Extentions
{
  public static class GenericExtentions
  {
    public static void Swap<T>(ref T x, ref T y)
    {
      T obj = y;
      y = x;
      x = obj;
    }
  }
}
