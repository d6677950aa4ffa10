namespace TeklaForm.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "11.0.0.0")]
    internal sealed partial class FACutSettings : ExportTabSettings {
        
        private static FACutSettings defaultInstance = ((FACutSettings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new FACutSettings())));
        
        public static FACutSettings Default {
            get {
                return defaultInstance;
            }
        }
    }
}
