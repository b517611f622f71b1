/*
 * Supplies the human-readable texts for the FP33 device's status flags, errors, gas threshold
 * alarms and configuration problems, as read-only settings. Each property reads its text through
 * the ApplicationSettingsBase indexer. The text comes from the application configuration when an
 * entry with the same name is present, and otherwise from the DefaultSettingValue attribute. All
 * properties are application-scoped and have no setters, so the texts cannot be changed or saved
 * at run time. Callers reach them through the shared Default instance.
 */
namespace JalbeTix.Gadjets.FP33
{
    /// <summary>
    /// Тексты сообщений о состоянии ФП33
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "16.0.0.0")]
    internal sealed partial class FP33Messages : global::System.Configuration.ApplicationSettingsBase
    {
        /// <summary>
        /// The instance is wrapped by ApplicationSettingsBase.Synchronized, so indexer reads from
        /// several threads go through one lock. The static initializer creates it once, when the
        /// type is first used.
        /// </summary>
        private static FP33Messages defaultInstance = ((FP33Messages)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new FP33Messages())));

        /// <summary>
        /// This is the one instance the static field holds, so every caller that goes through
        /// Default shares the same loaded values.
        /// </summary>
        public static FP33Messages Default
        {
            get { return defaultInstance; }
        }

        /// <summary>
        /// ApplicationScopedSetting makes the value read-only for the running application. The
        /// attribute below supplies the text used when the configuration has no entry for this key.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Аккумуляторная батарея разряжена")]
        public string SysFlaBatterLow
        {
            // The indexer key has to match the property name exactly, because the settings base
            // registers each setting under its property name. If a property is renamed without
            // changing this string, the lookup fails at run time. The cast to string matches the
            // property's declared type.
            get { return ((string)(this["SysFlaBatterLow"])); }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Заряд включен")]
        public string SysFlaChargeOn
        {
            // This message and the neighbouring SysFla entries describe the device's normal state
            // flags: battery, charging, archive reading and settings changes. They do not describe
            // faults.
            get { return ((string)(this["SysFlaChargeOn"])); }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Идет заряд аккумуляторной батареи")]
        public string SysFlaCharging
        {
            get { return ((string)(this["SysFlaCharging"])); }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Идет считывание архива")]
        public string SysFlaDataReading
        {
            get { return ((string)(this["SysFlaDataReading"])); }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Настройки прибора изменены")]
        public string SysFlaSettingsChanged
        {
            get { return ((string)(this["SysFlaSettingsChanged"])); }
        }

        /// <summary>
        /// The key and property name here are "Signals", without the SysFla prefix, but the lookup
        /// still depends only on that exact name. The default text reports that alarm signalling is
        /// switched off.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Сигнализация отключена")]
        public string Signals
        {
            get { return ((string)(this["Signals"])); }
        }

        /// <summary>
        /// The SysEr entries name hardware-level faults: memory, pump and temperature range.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Ошибка памяти")]
        public string SysErFlash
        {
            get { return ((string)(this["SysErFlash"])); }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Неисправность насоса")]
        public string SysErPump
        {
            get { return ((string)(this["SysErPump"])); }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Недопустимый температурный режим")]
        public string SysErTemper
        {
            get { return ((string)(this["SysErTemper"])); }
        }

        /// <summary>
        /// The ADEr entries carry one "channel error" text per measuring channel: CH, CO and O2.
        /// The CH channel also has two extra texts, for an invalid sensor zero voltage and an
        /// invalid sensor voltage.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Ошибка канала CH")]
        public string ADErCH_Er
        {
            get { return ((string)(this["ADErCH_Er"])); }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Ошибка канала CO")]
        public string ADErCO_Er
        {
            get { return ((string)(this["ADErCO_Er"])); }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Ошибка канала O2")]
        public string ADErO2_Er
        {
            get { return ((string)(this["ADErO2_Er"])); }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Недопустимое напряжение нуля датчика CH")]
        public string ADErCH_Gnd
        {
            // Gnd and Sen are two separate CH sensor voltage conditions, one for the zero level
            // and one for the sensor itself. Each has its own key, so they can be reported
            // independently.
            get { return ((string)(this["ADErCH_Gnd"])); }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Недопустимое напряжение датчика CH")]
        public string ADErCH_Sen
        {
            get { return ((string)(this["ADErCH_Sen"])); }
        }

        /// <summary>
        /// Threshold texts come in pairs, suffix _1 and _2, for threshold 1 and threshold 2 of each
        /// gas. The gases are methane and propane (both on the CH channel), CO, and oxygen.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Превышен порог 1 по метану")]
        public string ThresholdChMet_1
        {
            get { return ((string)(this["ThresholdChMet_1"])); }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Превышен порог 2 по метану")]
        public string ThresholdChMet_2
        {
            get { return ((string)(this["ThresholdChMet_2"])); }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Превышен порог 1 по пропану")]
        public string ThresholdChPro_1
        {
            get { return ((string)(this["ThresholdChPro_1"])); }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Превышен порог 2 по пропану")]
        public string ThresholdChPro_2
        {
            get { return ((string)(this["ThresholdChPro_2"])); }
        }

        /// <summary>
        /// The CO thresholds follow the same _1/_2 naming, so code that builds a key from a gas and
        /// a level number gets a match only for the levels 1 and 2 defined here.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Превышен порог 1 по CO")]
        public string ThresholdCO_1
        {
            get { return ((string)(this["ThresholdCO_1"])); }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Превышен порог 2 по CO")]
        public string ThresholdCO_2
        {
            get { return ((string)(this["ThresholdCO_2"])); }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Превышен порог 1 по кислороду")]
        public string ThresholdO2_1
        {
            get { return ((string)(this["ThresholdO2_1"])); }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Превышен порог 2 по кислороду")]
        public string ThresholdO2_2
        {
            get { return ((string)(this["ThresholdO2_2"])); }
        }

        /// <summary>
        /// The ConfEr entries report missing configuration: an absent CO or oxygen sensor, no
        /// methane or propane setup, no device settings, or no gas selected.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Нет датчика CO")]
        public string ConfErNoCO
        {
            get { return ((string)(this["ConfErNoCO"])); }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Нет настройки по метану")]
        public string ConfErNoMethan
        {
            get { return ((string)(this["ConfErNoMethan"])); }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Нет датчика кислорода")]
        public string ConfErNoOxy
        {
            get { return ((string)(this["ConfErNoOxy"])); }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Нет настройки по пропану")]
        public string ConfErNoPropane
        {
            get { return ((string)(this["ConfErNoPropane"])); }
        }

        /// <summary>
        /// This text covers the case where the device has no settings at all. That is distinct from
        /// the gas-specific setup messages above it.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Нет настроек прибора")]
        public string ConfErNoDevSettings
        {
            get { return ((string)(this["ConfErNoDevSettings"])); }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Газ не выбран")]
        public string ConfErNoGas
        {
            // Like the other getters, this returns null only if the configuration explicitly
            // stores a null value. An empty configuration leaves the default text shown in the
            // attribute.
            get { return ((string)(this["ConfErNoGas"])); }
        }
    }
}
