/*
 * Builds the two item templates CitaPage uses for options, both wrapping a white label bound to
 * the item itself inside a Checkbox. One starts unchecked for options still open to pick, and the
 * other shows a ticked box that ignores touches for options already chosen.
 */
using dratatia.movil.ViewModels;
using dratatia.movil.ViewModels.Cita;
using Rg.Plugins.Popup.Extensions;
using Syncfusion.DataSource.Extensions;
using UXDivers.Grial;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace dratatia.movil.Views.Cita
{
    public partial class CitaPage : ContentPage
    {
        private DataTemplate CreateOptionTemplate()
        {
            return new DataTemplate(() =>
            {
                var label = new Label();
                // The "." path binds to the whole item, so the label shows the item's own text
                // value rather than one of its properties.
                label.SetBinding(Label.TextProperty, ".");
                label.SetValue(Label.TextColorProperty, Color.White);
                label.SetValue(View.MarginProperty, new Thickness(4, 0));

                var checkbox = new Checkbox();
                // It starts unchecked, and IsChecked has no binding, so nothing here writes the
                // tick back to the item.
                checkbox.SetValue(Checkbox.IsCheckedProperty, false);
                checkbox.SetValue(ContentView.ContentProperty, label);
                return checkbox;
            });
        }

        private DataTemplate CreateSelectedOptionTemplate()
        {
            return new DataTemplate(() =>
            {
                var label = new Label();
                label.SetBinding(Label.TextProperty, ".");
                label.SetValue(Label.TextColorProperty, Color.White);
                label.SetValue(View.MarginProperty, new Thickness(4, 0));

                var checkbox = new Checkbox();
                checkbox.SetValue(Checkbox.IsCheckedProperty, true);
                // Being input-transparent lets taps pass through, so a selected entry stays ticked
                // and cannot be unticked through this template.
                checkbox.SetValue(VisualElement.InputTransparentProperty, true);
                checkbox.SetValue(ContentView.ContentProperty, label);
                return checkbox;
            });
        }
    }
}
