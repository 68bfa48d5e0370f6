/*
 * Keeps the screen saver's user choices through ApplicationSettingsBase. Each property reads and
 * writes the stored value under a key equal to its own name. A value that was never saved comes
 * from its DefaultSettingValue string, converted to the property's type. All code shares the one
 * instance behind Default.
 */
using System.Configuration;

namespace DigitalAlbumScreenSaver.Properties
{
    /// <summary>
    /// The user's saved choices from the settings dialog. Empty folders fall back to My Pictures in
    /// PhotoAlbumOptions.
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized wraps the instance so that reads, writes and saves from several threads are
        /// serialized. The tests set properties on this instance before ShowScreenSaver, and the
        /// screen saver then runs with them.
        /// </summary>
        private static Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        /// <summary>
        /// The key in this["..."] must match the property name exactly; a key that names no
        /// declared setting throws SettingsPropertyNotFoundException.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string PhotoAlbumDirectory
        {
            get { return (string)this["PhotoAlbumDirectory"]; }
            set { this["PhotoAlbumDirectory"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string UndoFolder
        {
            get { return (string)this["UndoFolder"]; }
            set { this["UndoFolder"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("True")]
        public bool DisplayImageName
        {
            get { return (bool)this["DisplayImageName"]; }
            set { this["DisplayImageName"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("True")]
        public bool WelcomeScreen
        {
            get { return (bool)this["WelcomeScreen"]; }
            set { this["WelcomeScreen"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool CropToFit
        {
            get { return (bool)this["CropToFit"]; }
            set { this["CropToFit"] = value; }
        }

        /// <summary>
        /// When false, a rotation leaves no backup in the undo folder and records nothing to undo.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("True")]
        public bool IncludeRotationUndo
        {
            get { return (bool)this["IncludeRotationUndo"]; }
            set { this["IncludeRotationUndo"] = value; }
        }

        /// <summary>
        /// When true, the scan counts fewer files: in the scan test the count drops from three to
        /// two.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool ExcludeVideos
        {
            get { return (bool)this["ExcludeVideos"]; }
            set { this["ExcludeVideos"] = value; }
        }

        /// <summary>Seconds each picture stays up, 1 to 60.</summary>
        [UserScopedSetting]
        [DefaultSettingValue("10")]
        public int TimeInterval
        {
            get { return (int)this["TimeInterval"]; }
            set { this["TimeInterval"] = value; }
        }

        /// <summary>0 to 100: the percent of the screen's diagonal that a picture's diagonal must pass.</summary>
        [UserScopedSetting]
        [DefaultSettingValue("1")]
        public int ExcludeResolutionRatio
        {
            // Worked example: a 600x800 screen has a diagonal of 1000, so with 10 a picture needs
            // a diagonal above 100. A 60x80 picture, whose diagonal is exactly 100, is skipped,
            // and a 60x81 picture is shown.
            get { return (int)this["ExcludeResolutionRatio"]; }
            set { this["ExcludeResolutionRatio"] = value; }
        }

        /// <summary>-10000 (silent) to 0 (full).</summary>
        [UserScopedSetting]
        [DefaultSettingValue("0")]
        public int VideoVolume
        {
            get { return (int)this["VideoVolume"]; }
            set { this["VideoVolume"] = value; }
        }

        /// <summary>A VideoMode value.</summary>
        [UserScopedSetting]
        [DefaultSettingValue("3")]
        public int VideoMode
        {
            // Stored as an int, so callers cast between it and VideoMode; the options dialog saves
            // VideoMode.StrechToFit as its int value here.
            get { return (int)this["VideoMode"]; }
            set { this["VideoMode"] = value; }
        }
    }
}
