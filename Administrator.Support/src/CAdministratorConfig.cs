/*
 * Holds a static check returning true for any arguments, plus an empty constructor.
 */
namespace Administrator.Support
{
	public class CAdministratorConfig
	{
		public static bool Placeholder1(int reserved1, int reserved2)
		{
			return true;
		}

		public CAdministratorConfig()
		{
		}
	}
}
