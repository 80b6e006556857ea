/*
 * Interface exposing one read-write UserAccessRights property.
 */
namespace Settings.Security.Deprecated
{
    public interface ISecurityDesc
    {
        UserAccessRights Rights {get;set;} 
    }
}
