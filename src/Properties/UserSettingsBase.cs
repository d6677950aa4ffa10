using System.ComponentModel;
using System.Configuration;

namespace TeklaForm.Properties {
    
    /// <summary>
    /// The base of the program's settings. Mono writes a value that was only read, never set, as
    /// empty (a first start that changes nothing would store an empty language); each value is
    /// set to itself before a save, so it is written as it is.
    /// </summary>
    internal abstract class UserSettingsBase : ApplicationSettingsBase {
        
        protected override void OnSettingsSaving(object sender, CancelEventArgs e) {
            foreach (SettingsPropertyValue value in PropertyValues) {
                value.PropertyValue = value.PropertyValue;
            }
            base.OnSettingsSaving(sender, e);
        }
    }
}
