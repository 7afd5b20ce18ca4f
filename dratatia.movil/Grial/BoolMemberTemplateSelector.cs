using Xamarin.Forms;

namespace dratatia.movil
{
    /// <summary>
    /// Selector de plantilla según una propiedad booleana del elemento
    /// </summary>
    public class BoolMemberTemplateSelector : DataTemplateSelector
    {
        /// <summary>
        /// Nombre de la propiedad booleana del elemento
        /// </summary>
        public string MemberName { get; set; }

        /// <summary>
        /// Plantilla cuando la propiedad es verdadera
        /// </summary>
        public DataTemplate TrueDataTemplate { get; set; }

        /// <summary>
        /// Plantilla cuando la propiedad es falsa o no existe
        /// </summary>
        public DataTemplate FalseDataTemplate { get; set; }

        /// <summary>
        /// Método que elige la plantilla del elemento
        /// </summary>
        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            object valor = item?.GetType().GetProperty(MemberName)?.GetValue(item);
            return valor is bool verdadero && verdadero ? TrueDataTemplate : FalseDataTemplate;
        }
    }
}
