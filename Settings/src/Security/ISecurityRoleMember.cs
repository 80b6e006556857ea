/*
 * Read-only contract for a role member's display name and description.
 */
namespace Settings.Security
{
    public interface ISecurityRoleMember
    {
        string DisplayName{get;}
        string Description{get;}
    }
}
