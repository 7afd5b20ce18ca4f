/*
 * Builds item display templates, each showing one bound text property as a medium-size grey label
 * vertically centred in a StackLayout.
 */
using dratatia.movil.Views.Agenda;
using Syncfusion.SfSchedule.XForms;
using dratatia.movil.ViewModels;
using Syncfusion.XForms.ComboBox;
using dratatia.movil.Models;
using Xamarin.Essentials;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Syncfusion.ListView.XForms;
using Xamarin.Forms.Xaml;

namespace dratatia.movil
{
	public partial class AgendaUserPage : ContentPage
	{
		private static readonly Color ColorTextoItem = Color.FromHex("#5A5A5A");

		/// <summary>
		/// Expression-bodied, so every read builds a new DataTemplate rather than reusing one.
		/// </summary>
		private DataTemplate PlantillaServicios => CrearPlantillaItem("Nombre");

		private DataTemplate PlantillaServiciosCalificacion => CrearPlantillaItem("Nombre");

		private DataTemplate PlantillaMotivos => CrearPlantillaItem("Nombre");

		private DataTemplate PlantillaEstablecimientoSalud => CrearPlantillaItem("NombreEstablecimiento");

		private static DataTemplate CrearPlantillaItem(string ruta)
		{
			// The factory runs once per displayed item, so each item gets its own Label and
			// StackLayout.
			return new DataTemplate(() =>
			{
				var etiqueta = new Label
				{
					FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label)),
					TextColor = ColorTextoItem
				};
				// The path resolves against the item's BindingContext, for example its Nombre
				// property.
				etiqueta.SetBinding(Label.TextProperty, ruta);

				return new StackLayout
				{
					VerticalOptions = LayoutOptions.Center,
					Children = { etiqueta }
				};
			});
		}
	}
}
