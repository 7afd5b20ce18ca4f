/*
 * Builds a DataTemplate that lays out each bound item as a two-column grid, with its Tipo value on
 * the left and its Numero value on the right.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace dratatia.movil.Views.Cita
{
    public partial class BusquedaPacientePage : ContentPage
    {
        private static DataTemplate CreateDocumentoTemplate()
        {
            // The factory lambda runs for each rendered item, so every row gets its own grid and
            // labels instead of sharing one instance.
            return new DataTemplate(() =>
            {
                var grid = new Grid();
                // Auto sizes the first column to the Tipo text, and Star gives the remaining width
                // to Numero.
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

                var tipoLabel = new Label();
                Grid.SetColumn(tipoLabel, 0);
                // The path is resolved against each row's BindingContext at runtime.
                tipoLabel.SetBinding(Label.TextProperty, "Tipo");
                grid.Children.Add(tipoLabel);

                var numeroLabel = new Label();
                Grid.SetColumn(numeroLabel, 1);
                numeroLabel.SetBinding(Label.TextProperty, "Numero");
                grid.Children.Add(numeroLabel);

                return grid;
            });
        }
    }
}
