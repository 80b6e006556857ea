namespace ER.Configuration.Properties {
	
	
	[global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "17.11.0.0")]
	internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
		
		private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
		
		public static Settings Default {
			get {
				return defaultInstance;
			}
		}
		
		[global::System.Configuration.ApplicationScopedSettingAttribute()]
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("3c8e1a5c-c139-4b35-9a89-732c9832cf56")]
		public global::System.Guid ServiceGuidAttendant {
			get {
				return ((global::System.Guid)(this["ServiceGuidAttendant"]));
			}
		}
		
		[global::System.Configuration.ApplicationScopedSettingAttribute()]
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("709589b6-8d5c-4d26-881b-e9dc3c2a8efd")]
		public global::System.Guid ServiceGuidSentItemsUpdate {
			get {
				return ((global::System.Guid)(this["ServiceGuidSentItemsUpdate"]));
			}
		}
		
		[global::System.Configuration.ApplicationScopedSettingAttribute()]
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("402bd44e-7786-448e-bdde-f4f85b9b6852")]
		public global::System.Guid ServiceGuidEngine {
			get {
				return ((global::System.Guid)(this["ServiceGuidEngine"]));
			}
		}
	}
}
