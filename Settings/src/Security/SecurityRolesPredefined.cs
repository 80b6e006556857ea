using System.IO;
namespace Settings.Security
{
    //
    // Class SecurityRolesPredefined
    //
    public class SecurityRolesPredefined
    {
        //
        // IDs of predefined roles. 
        //
        public const string RoleProgramAdministratorsId = @"Predefined_Admins";
        public const string RoleRulesAdministratorsId = @"Predefined_RulesAdmins";
        public const string RoleSignaturesEditorsId = @"Predefined_SignaturesEditors";
        public const string RoleBackOfficeManagersId = @"Predefined_BackOfficeMangers";

        //
        // Method gets predefined roles defining program behaviour
        //
        public static SecurityRoleList GetPredefinedRolesPRO()
        {
            // Roles come from an embedded resource, so changing the built-in roles means changing
            // that resource.
            return Deserialize(Properties.Resources.PredefinedSecurityRolesERPRO);
        }

        //
        // Method gets predefined roles defining program behaviour
        //
        public static SecurityRoleList GetPredefinedRolesERFamily()
        {
            return Deserialize(Properties.Resources.PredefinedSecurityRolesERFamily);
        }

        //
        // Deserialize
        // Helper method to deserialize SecuritySettings object for creating security roles
        //
        static SecurityRoleList Deserialize(string strPredefinedRoles)
        {
            //de serialize security settings
            SecuritySettings secSettings;

            // The string is read whole and then deserialized; a malformed resource fails here
            // rather than when the roles are used.
            using (var reader = new StringReader(strPredefinedRoles))
            {
                secSettings = C2Common.CSerializerString<SecuritySettings>
                    .DeserializeSafeWcf(reader.ReadToEnd());
            }

            // The returned list may be null if the resource has no roles; that null would later
            // mean security is disabled.
            return secSettings.Roles;
        }
    }
}
