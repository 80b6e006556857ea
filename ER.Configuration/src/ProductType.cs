/*
 * Enumerates three product editions as named constants.
 */
namespace ER.Configuration
{
	public enum ProductType
	{
		ERPro,
		ER2016,
		ER2019
	}
}
