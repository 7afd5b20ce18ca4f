using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;
using Control = Xamarin.Plugin.Calendar.Controls.Calendar;

namespace dratatia.movil.Views.Horario
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HorarioPage : ContentPage
    {
    }
}
