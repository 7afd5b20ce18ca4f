/*
 * Builds a list-row template pairing each item's Nombre text, in a column that takes the spare
 * width, with a switch in an auto-sized right column; the factory runs per cell, so every row gets
 * its own views.
 */
using Acr.UserDialogs;
using dratatia.movil.Models;
using dratatia.movil.Services;
using dratatia.movil.ViewModels.Base;
using UXDivers.Grial;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace dratatia.movil
{
    public partial class CovidTriagePage : ContentPage
    {
        private static DataTemplate CreateQuestionTemplate () {
            return new DataTemplate(() => {
                var grid = new Grid();
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

                var label = new Label();
                label.SetBinding(Label.TextProperty, "Nombre");
                grid.Children.Add(label);

                var toggle = new Switch();
                // TwoWay stores each flip back into the item's Selected property.
                toggle.SetBinding(Switch.IsToggledProperty, "Selected", BindingMode.TwoWay);
                Grid.SetColumn(toggle, 1);
                grid.Children.Add(toggle);

                return new ViewCell { View = grid };
            });
        }
    }
}
