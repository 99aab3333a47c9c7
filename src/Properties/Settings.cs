[assembly: System.Resources.NeutralResourcesLanguageAttribute("en-US")]
namespace RaltaLia.Instruments.LVSynchroscope.Properties {
    
    
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
    }
}
