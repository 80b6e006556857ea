/*
 * Declares a class whose only member is an empty parameterless constructor.
 */
namespace Administrator.Support
{
    public class CUserLogon
    {
        public CUserLogon()
        {
        }
    }
}
