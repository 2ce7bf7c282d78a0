using System.Configuration;

namespace SQLTableAudit.Properties
{
    /// <summary>
    /// The program's settings. TrialRegistered is the user's and is saved; the others are read
    /// from the application's configuration or take their defaults.
    /// </summary>
    internal class Settings : ApplicationSettingsBase
    {
        private static readonly Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool TrialRegistered
        {
            get { return (bool)this["TrialRegistered"]; }
            set { this["TrialRegistered"] = value; }
        }

        [ApplicationScopedSetting]
        [DefaultSettingValue("Id")]
        public string IdentityColumnName
        {
            get { return (string)this["IdentityColumnName"]; }
        }

        /// <summary>
        /// A regular SQL Server identifier: a letter or underscore, then up to 127 letters,
        /// digits, _, @, # or $.
        /// </summary>
        [ApplicationScopedSetting]
        [DefaultSettingValue(@"^[\p{L}_][\p{L}\p{Nd}_@#$]{0,127}$")]
        public string ColumnNamePattern
        {
            get { return (string)this["ColumnNamePattern"]; }
        }
    }
}

namespace SQLTableAudit.UI.Properties
{
    /// <summary>
    /// The forms' name for the same settings.
    /// </summary>
    internal sealed class Settings : SQLTableAudit.Properties.Settings
    {
    }
}
