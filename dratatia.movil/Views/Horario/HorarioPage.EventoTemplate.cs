/*
 * Builds the view for one event item: a left-padded vertical stack with a bold, medium-size label
 * bound to Name above a small, word-wrapping label bound to Description.
 */
using Xamarin.Forms;

namespace dratatia.movil.Views.Horario
{
	public partial class HorarioPage : ContentPage
	{
		private sealed partial class EventoTemplate
		{
			internal object LoadDataTemplate()
			{
				var stackLayout = new StackLayout
				{
					Padding = new Thickness(15, 0, 0, 0)
				};

				var nameLabel = new Label
				{
					FontAttributes = FontAttributes.Bold,
					FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label))
				};
				// The path resolves against whatever BindingContext the returned stack receives,
				// so each item needs a Name property.
				nameLabel.SetBinding(Label.TextProperty, "Name");
				stackLayout.Children.Add(nameLabel);

				var descriptionLabel = new Label
				{
					FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label)),
					LineBreakMode = LineBreakMode.WordWrap
				};
				descriptionLabel.SetBinding(Label.TextProperty, "Description");
				stackLayout.Children.Add(descriptionLabel);

				return stackLayout;
			}
		}
	}
}
