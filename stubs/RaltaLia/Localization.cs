// Stand-in for the maker's localization service: the user's language and the translation
// resources of an assembly.
using System.Collections;
using System.Globalization;
using System.Reflection;
using System.Resources;

namespace RaltaLia.Localization
{
    public static class LVLanguage
    {
        private static Hashtable languagePropertyProviders = Hashtable.Synchronized(new Hashtable());

        /// <summary>
        /// The language providers of the translatable windows, by window.
        /// </summary>
        public static Hashtable LanguagePropertyProviderHashtable
        {
            get { return languagePropertyProviders; }
        }

        /// <summary>
        /// The user's language, "en" when the system names none.
        /// </summary>
        public static string GetLanguage()
        {
            string name = CultureInfo.CurrentUICulture.Name;
            return name == "" ? "en" : name;
        }

        /// <summary>
        /// The translation strings (Resources/Translation/Strings) of an assembly.
        /// </summary>
        public static ResourceManager GetTranslateResManager(Assembly assembly)
        {
            foreach (string name in assembly.GetManifestResourceNames())
            {
                if (name.EndsWith(".Translation.Strings.resources"))
                    return new ResourceManager(name.Substring(0, name.Length - ".resources".Length), assembly);
            }
            return null;
        }
    }
}
