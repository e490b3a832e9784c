/*
 * Declares a class with one private static method whose body is empty.
 */
using System.Windows.Forms;
using SydaVan.LL.UpdateHelper;

internal class Module1
{
	private static void DoNothing()
	{
    }
}
