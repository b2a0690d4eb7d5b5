namespace FenlaRa.Client.BackOffice.Wpf.Properties
{
    using System;
    using System.Configuration;

    /// <summary>
    /// The user's settings of this workstation, kept in the userSettings section of App.config.
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        private static readonly Settings _default = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return _default; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("00000000-0000-0000-0000-000000000000")]
        public Guid SettingsId
        {
            get { return (Guid)this["SettingsId"]; }
            set { this["SettingsId"] = value; }
        }
    }
}
