// Stands in for the UXDivers Grial UI kit (not served here): TranslateExtension ({grial:Translate Key}),
// with only the members that dratatia.movil uses.
using System;
using System.Linq;
using System.Reflection;
using System.Resources;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace UXDivers.Grial
{
    /// <summary>
    /// Looks Key up in the app's string resources (the class named AppResources in a *.Resx namespace of a
    /// loaded assembly, through its static ResourceManager) and gives a Binding to the text; a key that is not
    /// there gives the key itself. Works with no service provider.
    /// </summary>
    [ContentProperty(nameof(Key))]
    public class TranslateExtension : IMarkupExtension<Binding>
    {
        static ResourceManager _resourceManager;

        public string Key { get; set; }

        public Binding ProvideValue(IServiceProvider serviceProvider)
            => new Binding(".", BindingMode.OneWay, source: Translate(Key));

        object IMarkupExtension.ProvideValue(IServiceProvider serviceProvider) => ProvideValue(serviceProvider);

        static string Translate(string key)
        {
            if (string.IsNullOrEmpty(key))
                return key;
            var resourceManager = _resourceManager ?? (_resourceManager = FindResourceManager());
            if (resourceManager == null)
                return key;
            try
            {
                return resourceManager.GetString(key) ?? key;
            }
            catch (MissingManifestResourceException)
            {
                // The resources are not embedded, so no key is there.
                return key;
            }
        }

        static ResourceManager FindResourceManager()
        {
            var type = AppDomain.CurrentDomain.GetAssemblies()
                .Where(assembly => !assembly.IsDynamic)
                .Select(assembly => assembly.GetType(assembly.GetName().Name + ".Resx.AppResources", false))
                .FirstOrDefault(found => found != null);
            var property = type?.GetProperty("ResourceManager", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
            return (ResourceManager)property?.GetValue(null);
        }
    }
}
