using Syncfusion.XForms.ComboBox;
using System.Windows.Input;
using Xamarin.Forms;

namespace dratatia.movil.Behaviors
{
    /// <summary>
    /// Propiedad adjunta que ejecuta un comando al seleccionar un elemento de un SfComboBox
    /// </summary>
    public class ItemSelectedCommandComboBox
    {
        public static readonly BindableProperty ItemSelectedCommandProperty = BindableProperty.CreateAttached(
                    "ItemSelectedCommand",
                    typeof(ICommand),
                    typeof(ItemSelectedCommandComboBox),
                    (ICommand)null,
                    propertyChanged: PropertyChanged);

        /// <summary>
        /// Quitar antes de agregar evita suscripciones duplicadas cuando cambia el comando.
        /// </summary>
        private static void PropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            SfComboBox comboBox = bindable as SfComboBox;
            if (comboBox != null)
            {
                comboBox.SelectionChanged -= ComboBoxSelectionChanged;
                comboBox.SelectionChanged += ComboBoxSelectionChanged;
            }
        }

        /// <summary>
        /// El elemento seleccionado es el parámetro del comando.
        /// </summary>
        static void ComboBoxSelectionChanged(object sender, Syncfusion.XForms.ComboBox.SelectionChangedEventArgs e)
        {
            var comboBox = sender as SfComboBox;
            ICommand command = GetItemSelectedCommand(comboBox);
            if (command != null && command.CanExecute(e.Value))
            {
                command.Execute(e.Value);
            }
        }

        public static ICommand GetItemSelectedCommand(BindableObject bindableObject)
        {
            return (ICommand)bindableObject.GetValue(ItemSelectedCommandProperty);
        }
        public static void SetItemSelectedCommand(BindableObject bindableObject, object value)
        {
            bindableObject.SetValue(ItemSelectedCommandProperty, value);
        }
    }
}
