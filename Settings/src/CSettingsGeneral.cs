namespace Settings
{
    /// <summary>
    /// The XML namespace of every settings data contract.
    /// </summary>
    public static class CSettingsGeneral
    {
        public const string strDataContractNamespace = "http://www.calnelia.com";
    }
}
