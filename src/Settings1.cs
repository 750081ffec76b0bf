/*
 * The program's settings, with their values in App.config: LocalSaveDir is the folder the files are
 * saved into; CheckOnline, GetFileSize, Loged and MultiThread switch the online check, the size
 * comparison, the walk logs and the loaders' own thread on or off.
 */
using System.Configuration;

namespace WebCastHelper
{
    public sealed class Settings1 : ApplicationSettingsBase
    {
        private static Settings1 defaultInstance = (Settings1)Synchronized(new Settings1());

        public static Settings1 Default
        {
            get { return defaultInstance; }
        }

        [ApplicationScopedSetting, DefaultSettingValue("WebCasts")]
        public string LocalSaveDir
        {
            get { return (string)this["LocalSaveDir"]; }
        }

        [ApplicationScopedSetting, DefaultSettingValue("False")]
        public bool CheckOnline
        {
            get { return (bool)this["CheckOnline"]; }
        }

        [ApplicationScopedSetting, DefaultSettingValue("True")]
        public bool GetFileSize
        {
            get { return (bool)this["GetFileSize"]; }
        }

        [ApplicationScopedSetting, DefaultSettingValue("True")]
        public bool Loged
        {
            get { return (bool)this["Loged"]; }
        }

        [ApplicationScopedSetting, DefaultSettingValue("False")]
        public bool MultiThread
        {
            get { return (bool)this["MultiThread"]; }
        }
    }
}
