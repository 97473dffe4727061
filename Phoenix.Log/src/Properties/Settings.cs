using System.Configuration;

namespace Phoenix.Log.Properties
{
    /// <summary>
    /// The library's settings, read from the calling program's .config or their defaults.
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        private static Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get
            {
                return defaultInstance;
            }
        }

        [ApplicationScopedSetting]
        [DefaultSettingValue("Phoenix.Log.db")]
        public string DbPath
        {
            get
            {
                return (string)this["DbPath"];
            }
        }
    }
}
