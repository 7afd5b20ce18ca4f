using Syncfusion.ListView.XForms;
using System.Windows.Input;
using Xamarin.Forms;

namespace dratatia.movil.Behaviors
{
    /// <summary>
    /// Propiedad adjunta que ejecuta un comando al tocar un elemento de un SfListView
    /// </summary>
    public class ItemTappedCommandSfListView
    {
        public static readonly BindableProperty ItemTappedCommandProperty = BindableProperty.CreateAttached(
                    "ItemTappedCommand",
                    typeof(ICommand),
                    typeof(ItemTappedCommandSfListView),
                    (ICommand)null,
                    propertyChanged: PropertyChanged);

        /// <summary>
        /// Quitar antes de agregar evita suscripciones duplicadas cuando cambia el comando.
        /// </summary>
        private static void PropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            SfListView listView = bindable as SfListView;
            if (listView != null)
            {
                listView.ItemTapped -= ListViewItemTapped;
                listView.ItemTapped += ListViewItemTapped;
            }
        }

        /// <summary>
        /// El elemento tocado es el parámetro del comando.
        /// </summary>
        static void ListViewItemTapped(object sender, Syncfusion.ListView.XForms.ItemTappedEventArgs e)
        {
            var listView = sender as SfListView;
            ICommand command = GetItemTappedCommand(listView);
            if (command != null && command.CanExecute(e.ItemData))
            {
                command.Execute(e.ItemData);
            }
        }

        public static ICommand GetItemTappedCommand(BindableObject bindableObject)
        {
            return (ICommand)bindableObject.GetValue(ItemTappedCommandProperty);
        }
        public static void SetItemTappedCommand(BindableObject bindableObject, object value)
        {
            bindableObject.SetValue(ItemTappedCommandProperty, value);
        }
    }
}
