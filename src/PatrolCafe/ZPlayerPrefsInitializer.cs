/*
 * Calls ZPlayerPrefs.Initialize with the class's password and salt constants when Init runs.
 */
namespace PatrolCafe
{
    public class ZPlayerPrefsInitializer
    {
        private const string Password = "YOUR_PREFS_PASSWORD";
        private const string Salt = "YOUR_PREFS_SALT";

        public void Init()
        {
            ZPlayerPrefs.Initialize(Password, Salt);
        }
    }
}
