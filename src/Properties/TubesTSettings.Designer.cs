namespace TeklaForm.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "11.0.0.0")]
    internal sealed partial class TubesTSettings : ExportTabSettings {
        
        private static TubesTSettings defaultInstance = ((TubesTSettings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new TubesTSettings())));
        
        public static TubesTSettings Default {
            get {
                return defaultInstance;
            }
        }
    }
}
