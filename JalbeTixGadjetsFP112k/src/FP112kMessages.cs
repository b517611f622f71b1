/*
 * Holds the read-only texts shown for the device's status conditions: charging, low battery,
 * sensor fault and two exceeded thresholds. Each value is application-scoped, so it comes from the
 * application configuration when present and otherwise from its DefaultSettingValue, and no setter
 * exists. All reads go through the one Default instance.
 */
namespace JalbeTix.Gadjets.FP112k
{
    /// <summary>
    /// Тексты сообщений о состоянии ФП 11.2К
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "16.0.0.0")]
    internal sealed partial class FP112kMessages : global::System.Configuration.ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized wraps the single instance so reads from any thread go through a lock.
        /// </summary>
        private static FP112kMessages defaultInstance = ((FP112kMessages)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new FP112kMessages())));

        public static FP112kMessages Default
        {
            get { return defaultInstance; }
        }

        /// <summary>
        /// Each indexer key must equal its property name, since the settings base registers every
        /// setting under its property name.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Идет заряд аккумулятора")]
        public string Charging
        {
            get { return ((string)(this["Charging"])); }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Аккумулятор разряжен")]
        public string BatteryLow
        {
            get { return ((string)(this["BatteryLow"])); }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Неисправность датчика")]
        public string SensorFault
        {
            get { return ((string)(this["SensorFault"])); }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Превышен порог 1")]
        public string Threshold1
        {
            get { return ((string)(this["Threshold1"])); }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Превышен порог 2")]
        public string Threshold2
        {
            get { return ((string)(this["Threshold2"])); }
        }
    }
}
