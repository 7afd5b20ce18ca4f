using System.Windows.Input;
using Xamarin.Forms;

namespace dratatia.movil.Behaviors
{
    /// <summary>
    /// Propiedad adjunta que ejecuta un comando al tocar un elemento de un ListView
    /// </summary>
    public class ItemTappedCommandListView
    {
        public static readonly BindableProperty ItemTappedCommandProperty = BindableProperty.CreateAttached(
                    "ItemTappedCommand",
                    typeof(ICommand),
                    typeof(ItemTappedCommandListView),
                    (ICommand)null,
                    propertyChanged: PropertyChanged);

        /// <summary>
        /// Quitar antes de agregar evita suscripciones duplicadas cuando cambia el comando.
        /// </summary>
        private static void PropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ListView listView = bindable as ListView;
            if (listView != null)
            {
                listView.ItemTapped -= ListViewItemTapped;
                listView.ItemTapped += ListViewItemTapped;
            }
        }

        /// <summary>
        /// El elemento tocado es el parámetro del comando; la selección se limpia para que el
        /// mismo elemento pueda tocarse otra vez.
        /// </summary>
        static void ListViewItemTapped(object sender, ItemTappedEventArgs e)
        {
            var listView = sender as ListView;
            ICommand command = GetItemTappedCommand(listView);
            if (command != null && command.CanExecute(e.Item))
            {
                command.Execute(e.Item);
            }
            listView.SelectedItem = null;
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
