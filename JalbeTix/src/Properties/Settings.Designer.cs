namespace JalbeTix.Properties
{
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "16.0.0.0")]
    public sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        /// <summary>
        /// Сколько раз повторяется команда, на которую прибор не ответил
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("3")]
        public int RepeatNum
        {
            get { return ((int)(this["RepeatNum"])); }
            set { this["RepeatNum"] = value; }
        }

        /// <summary>
        /// Прирост задержки с каждой попыткой, в процентах
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("100")]
        public int DelayUp
        {
            get { return ((int)(this["DelayUp"])); }
            set { this["DelayUp"] = value; }
        }

        /// <summary>
        /// Задержка ответа по умолчанию, мс
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("50")]
        public int DefaultDelay
        {
            get { return ((int)(this["DefaultDelay"])); }
            set { this["DefaultDelay"] = value; }
        }

        /// <summary>
        /// Папка обновлений модулей (updates.xml)
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("dist/")]
        public string UpdateUrl
        {
            get { return ((string)(this["UpdateUrl"])); }
            set { this["UpdateUrl"] = value; }
        }
    }
}
