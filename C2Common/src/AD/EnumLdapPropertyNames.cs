namespace C2Common.AD
{
    /// <summary>
    /// Directory attributes the products read; each member's name is the LDAP attribute name.
    /// </summary>
    public enum EnumLdapPropertyNames
    {
        cn,
        description,
        displayName,
        distinguishedName,
        mail,
        name,
        objectGUID,
        objectSid
    }
}
