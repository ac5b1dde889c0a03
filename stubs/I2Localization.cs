// Stand-in for the I2 Localization plug-in (I2.Loc): only the current language's name.
namespace I2.Loc
{
    public static class LocalizationManager
    {
        public static string CurrentLanguage = "English";
    }
}
