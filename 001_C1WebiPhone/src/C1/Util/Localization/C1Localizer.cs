namespace C1.Util.Localization
{
    /// <summary>
    /// Looks up the localized names of categories and descriptions. The assembly ships no
    /// translated strings, so every lookup answers null and the attributes keep their own text.
    /// </summary>
    internal static class C1Localizer
    {
        private static readonly System.Resources.ResourceManager Strings =
            new System.Resources.ResourceManager("C1.Web.iPhone.Strings", typeof(C1Localizer).Assembly);

        public static string GetStringCategory(string key)
        {
            return GetString("Category." + key);
        }

        public static string GetStringDescription(string key)
        {
            return GetString("Description." + key);
        }

        private static string GetString(string key)
        {
            try
            {
                return Strings.GetString(key);
            }
            catch (System.Resources.MissingManifestResourceException)
            {
                return null;
            }
        }
    }
}
