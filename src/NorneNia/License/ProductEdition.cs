/*
 * Product editions: Full is 0, then Evaluation 1 and Beta 2.
 */
namespace SydaVan.NorneNia.License
{
	public enum ProductEdition
	{
		Full = 0,
		Evaluation,
		Beta   
	}
}
