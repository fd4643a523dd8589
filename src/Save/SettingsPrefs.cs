/*
 * Builds a lower-case key under save.: GetKey("Music") gives save.music.
 */
namespace Save
{
    public static class SettingsPrefs
    {
        public static string GetKey(string name)
        {
            return "save." + name.ToLower();
        }
    }
}
