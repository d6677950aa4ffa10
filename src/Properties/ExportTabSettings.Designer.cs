namespace TeklaForm.Properties {
    
    
    /// <summary>
    /// The settings each tab keeps for itself; TubesTSettings and FACutSettings are stored apart.
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "11.0.0.0")]
    internal abstract partial class ExportTabSettings : UserSettingsBase {
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string OutputPath {
            get {
                return ((string)(this["OutputPath"]));
            }
            set {
                this["OutputPath"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool IsClassifiedWithProfile {
            get {
                return ((bool)(this["IsClassifiedWithProfile"]));
            }
            set {
                this["IsClassifiedWithProfile"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool IsWeldMarked {
            get {
                return ((bool)(this["IsWeldMarked"]));
            }
            set {
                this["IsWeldMarked"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool IsFileNameWithAssembly {
            get {
                return ((bool)(this["IsFileNameWithAssembly"]));
            }
            set {
                this["IsFileNameWithAssembly"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool IsTableFilter {
            get {
                return ((bool)(this["IsTableFilter"]));
            }
            set {
                this["IsTableFilter"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int PartFilterIndex {
            get {
                return ((int)(this["PartFilterIndex"]));
            }
            set {
                this["PartFilterIndex"] = value;
            }
        }
    }
}
