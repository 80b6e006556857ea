namespace TenantsConfigurator.ProxySettingsStorage {
    

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="PlaceholderCounter.EnumResetMode", Namespace="http://schemas.datacontract.org/2004/07/ER.Shared.Placeholders")]
    public enum PlaceholderCounterEnumResetMode : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        never = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        daily = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        monthly = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        annually = 3,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="PlaceholderMessageAttachmentsFilenames.EnumMode", Namespace="http://schemas.datacontract.org/2004/07/ER.Shared.Placeholders")]
    public enum PlaceholderMessageAttachmentsFilenamesEnumMode : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        OnlyName = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        OnlyPath = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NameAndPath = 2,
    }
}
