namespace Melrevio.CZGGenerator.Properties {
    
    
    internal sealed partial class Settings {
        
        /// <summary>
        /// Mono's settings store writes a setting that is still at its default back as an empty value,
        /// which loads as a valid empty text (or an empty colour); such a setting gets its default back.
        /// </summary>
        protected override void OnSettingsLoaded(object sender, global::System.Configuration.SettingsLoadedEventArgs e) {
            base.OnSettingsLoaded(sender, e);
            if (global::System.Type.GetType("Mono.Runtime") == null) {
                return;
            }
            foreach (global::System.Configuration.SettingsPropertyValue value in this.PropertyValues) {
                if ("".Equals(value.SerializedValue) && !string.IsNullOrEmpty(value.Property.DefaultValue as string)) {
                    value.SerializedValue = value.Property.DefaultValue;
                }
            }
        }
    }
}
