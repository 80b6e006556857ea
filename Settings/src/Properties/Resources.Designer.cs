namespace Settings.Properties {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Settings.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        internal static string IDS_ACTION_NAME_ADD_ATTACHMENT {
            get {
                return ResourceManager.GetString("IDS_ACTION_NAME_ADD_ATTACHMENT", resourceCulture);
            }
        }
        
        internal static string IDS_ACTION_NAME_ADD_RECIPIENTS {
            get {
                return ResourceManager.GetString("IDS_ACTION_NAME_ADD_RECIPIENTS", resourceCulture);
            }
        }
        
        internal static string IDS_ACTION_NAME_APPLY_FULL_COMPOSITION {
            get {
                return ResourceManager.GetString("IDS_ACTION_NAME_APPLY_FULL_COMPOSITION", resourceCulture);
            }
        }

        internal static string IDS_ACTION_NAME_AUTO_RESPOND {
            get {
                return ResourceManager.GetString("IDS_ACTION_NAME_AUTO_RESPOND", resourceCulture);
            }
        }
        
        internal static string IDS_ACTION_NAME_BLOCK_MESSAGE {
            get {
                return ResourceManager.GetString("IDS_ACTION_NAME_BLOCK_MESSAGE", resourceCulture);
            }
        }
        
        internal static string IDS_ACTION_NAME_COMPRESS_ATTACHMENTS {
            get {
                return ResourceManager.GetString("IDS_ACTION_NAME_COMPRESS_ATTACHMENTS", resourceCulture);
            }
        }
        
        internal static string IDS_ACTION_NAME_FORCE_EMAIL_FORMAT {
            get {
                return ResourceManager.GetString("IDS_ACTION_NAME_FORCE_EMAIL_FORMAT", resourceCulture);
            }
        }
        
        internal static string IDS_ACTION_NAME_FORWARD_MESSAGE {
            get {
                return ResourceManager.GetString("IDS_ACTION_NAME_FORWARD_MESSAGE", resourceCulture);
            }
        }
        
        internal static string IDS_ACTION_NAME_INSERT_DISCLAIMER {
            get {
                return ResourceManager.GetString("IDS_ACTION_NAME_INSERT_DISCLAIMER", resourceCulture);
            }
        }
        
        internal static string IDS_ACTION_NAME_INSERT_SIGNATURE {
            get {
                return ResourceManager.GetString("IDS_ACTION_NAME_INSERT_SIGNATURE", resourceCulture);
            }
        }
        
        internal static string IDS_ACTION_NAME_MODIFY_SUBJECT {
            get {
                return ResourceManager.GetString("IDS_ACTION_NAME_MODIFY_SUBJECT", resourceCulture);
            }
        }
        
        internal static string IDS_ACTION_NAME_REMOVE_KEYWORDS {
            get {
                return ResourceManager.GetString("IDS_ACTION_NAME_REMOVE_KEYWORDS", resourceCulture);
            }
        }
        
        internal static string IDS_ACTION_NAME_REMOVE_SENSITIVE_CONTENT {
            get {
                return ResourceManager.GetString("IDS_ACTION_NAME_REMOVE_SENSITIVE_CONTENT", resourceCulture);
            }
        }
        
        internal static string IDS_ACTION_NAME_REMOVE_THEMES_AND_STATIONERY {
            get {
                return ResourceManager.GetString("IDS_ACTION_NAME_REMOVE_THEMES_AND_STATIONERY", resourceCulture);
            }
        }
        
        internal static string IDS_ACTION_NAME_REWRITE_SENDERS_ADDRESS {
            get {
                return ResourceManager.GetString("IDS_ACTION_NAME_REWRITE_SENDERS_ADDRESS", resourceCulture);
            }
        }
        
        internal static string IDS_ACTION_NAME_STRIP_DUMP_ATTACHMENTS {
            get {
                return ResourceManager.GetString("IDS_ACTION_NAME_STRIP_DUMP_ATTACHMENTS", resourceCulture);
            }
        }
        
        internal static string IDS_DEFAULT {
            get {
                return ResourceManager.GetString("IDS_DEFAULT", resourceCulture);
            }
        }
        
        internal static string IDS_FAILED_TO_CREATE_DIRECTORY {
            get {
                return ResourceManager.GetString("IDS_FAILED_TO_CREATE_DIRECTORY", resourceCulture);
            }
        }
        
        internal static string IDS_PREDEFINED_ROLE_ATTACHMENT_CONTROL {
            get {
                return ResourceManager.GetString("IDS_PREDEFINED_ROLE_ATTACHMENT_CONTROL", resourceCulture);
            }
        }
        
        internal static string IDS_PREDEFINED_ROLE_AUTORESPONDER {
            get {
                return ResourceManager.GetString("IDS_PREDEFINED_ROLE_AUTORESPONDER", resourceCulture);
            }
        }
        
        internal static string IDS_PREDEFINED_ROLE_DISCLAIMER {
            get {
                return ResourceManager.GetString("IDS_PREDEFINED_ROLE_DISCLAIMER", resourceCulture);
            }
        }
        
        internal static string IDS_PREDEFINED_ROLE_FORWARDER {
            get {
                return ResourceManager.GetString("IDS_PREDEFINED_ROLE_FORWARDER", resourceCulture);
            }
        }
        
        internal static string IDS_PREDEFINED_ROLE_MARKETING_CAMPAIGN {
            get {
                return ResourceManager.GetString("IDS_PREDEFINED_ROLE_MARKETING_CAMPAIGN", resourceCulture);
            }
        }
        
        internal static string IDS_PREDEFINED_ROLE_SENSITIVE_CONTENT_CONTROL {
            get {
                return ResourceManager.GetString("IDS_PREDEFINED_ROLE_SENSITIVE_CONTENT_CONTROL", resourceCulture);
            }
        }
        
        internal static string IDS_PREDEFINED_ROLE_SIGNATURE {
            get {
                return ResourceManager.GetString("IDS_PREDEFINED_ROLE_SIGNATURE", resourceCulture);
            }
        }
        
        internal static string IDS_REMOTE_ACCESS_FAILED_TO_CREATE_DIRECTORY {
            get {
                return ResourceManager.GetString("IDS_REMOTE_ACCESS_FAILED_TO_CREATE_DIRECTORY", resourceCulture);
            }
        }

        internal static string PredefinedSecurityRolesERFamily {
            get {
                return ResourceManager.GetString("PredefinedSecurityRolesERFamily", resourceCulture);
            }
        }
        
        internal static string PredefinedSecurityRolesERPRO {
            get {
                return ResourceManager.GetString("PredefinedSecurityRolesERPRO", resourceCulture);
            }
        }
    }
}
