namespace RaltaLia.Instruments.LVSynchroscope.Resources.Translation 
{
    using System.IO;
    using System.Drawing;
    using System.Reflection;

    /// <summary>
    ///   A resource class, for looking up localized images.
    /// </summary>
internal class Images {
        /// <summary>
        /// Langue courante
        /// </summary>
        internal static string Culture
        {
            get
            {
                return System.Globalization.CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
            }
        }

        /// <summary>
        /// Nom de la ressource
        /// </summary>
        static string res = "\\LVSynchroscope.ExternalRes.dll";
        /// <summary>
        /// Dossier de l'assembly principal
        /// </summary>
        static string entryAssemblyName = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location) + "\\";

        /// <summary>
        /// Chemin d'acces de la ressource
        /// </summary>
        internal static string ResPath
        {
            get
            {
                return entryAssemblyName + Culture + res;
            }
        }
        /// <summary>
        /// Assembly des ressources
        /// </summary>

        internal static Assembly ResAssembly
        {
            get
            {
                Assembly retval;

                try
                {
                    retval = Assembly.LoadFrom(ResPath);
                }
                catch (FileNotFoundException ex)
                {
                    retval = Assembly.LoadFrom(entryAssemblyName + "en\\" + res);
                    System.Diagnostics.Trace.WriteLine("LVSynchroscopeImageRes: " + ex.ToString());
                }

                return retval;
            }
        }

    /// <summary>
    ///   Looks up a localized resource of type System.Drawing.Bitmap.
    /// </summary>
    internal static System.Drawing.Bitmap Synchroscope_Facade {
            get {
                Stream fluxBitmap = ResAssembly.GetManifestResourceStream("Synchroscope_Facade.jpg");
                if (fluxBitmap != null)
                {
                    return (System.Drawing.Bitmap)System.Drawing.Image.FromStream(fluxBitmap);
                }
                return null;
            }
        }
    }
}
