/*
 * Builds the password-change screen in code: a background image, a scrolling grid with a header, a
 * four-field form and a submit button, with a busy indicator layered over them. Styles and values
 * come from GetResource, and text from translation bindings. Each field pairs an icon label, an
 * entry bound to a view-model property's Value, a trigger that recolors the entry's line when
 * IsValid changes, and an error label in the row below.
 */
using UXDivers.Grial;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using dratatia.movil.Behaviors;
using dratatia.movil.Converters;
using dratatia.movil.Effects;

namespace dratatia.movil.Views.Forms
{
    public partial class ChangePasswordPage : ContentPage
    {
        private const string IconGlyphUser = "\uEA22";
        private const string IconGlyphLock = "\uE98D";

        /// <summary>
        /// The page dictionary must be assigned first, because the converter is later read back
        /// through GetResource and exists only there.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new ResourceDictionary();
            resources.Add("FirstValidationErrorConverter", new FirstValidationErrorConverter());
            Resources = resources;

            SetBinding(Page.TitleProperty, Translate("PageTitleCambiarClave"));
            Style = (Style)GetResource("MainMenuOrModalBackgroundStyle");

            var rootGrid = new Grid();

            var backgroundImage = new Image();
            backgroundImage.Style = (Style)GetResource("MainMenuBackgroundImageStyle");
            rootGrid.Children.Add(backgroundImage);

            var scrollView = new ScrollView();
            AbsoluteLayout.SetLayoutBounds(scrollView, new Rectangle(0d, 0d, 1d, 1d));
            AbsoluteLayout.SetLayoutFlags(scrollView, AbsoluteLayoutFlags.All);
            scrollView.VerticalOptions = LayoutOptions.FillAndExpand;
            scrollView.Padding = (Thickness)GetResource("MainWrapperPadding");

            var mainGrid = new Grid
            {
                ColumnSpacing = 0d,
                RowSpacing = 0d,
                Padding = new Thickness(20d, 30d, 20d, 10d),
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            mainGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            mainGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            mainGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

            // Header
            var headerStack = new StackLayout
            {
                Spacing = 5d,
                Padding = new Thickness(0d, 20d, 0d, 0d),
                InputTransparent = true
            };
            Grid.SetRow(headerStack, 0);

            var brandContainer = new Grid
            {
                WidthRequest = 60d,
                HeightRequest = 60d,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center
            };
            Grid.SetRow(brandContainer, 1);
            brandContainer.Style = (Style)GetResource("BrandContainerStyle");

            var brandImage = new Image();
            brandImage.Source = (ImageSource)GetResource("BrandImage");
            brandImage.WidthRequest = 60d;
            brandImage.HeightRequest = 60d;
            brandImage.VerticalOptions = LayoutOptions.Center;
            brandImage.HorizontalOptions = LayoutOptions.Center;
            brandContainer.Children.Add(brandImage);
            headerStack.Children.Add(brandContainer);

            var titleLabel = new Label();
            titleLabel.SetBinding(Label.TextProperty, Translate("StringCambioClave"));
            titleLabel.HorizontalOptions = LayoutOptions.Center;
            var titleFontSize = new OnOrientationDouble
            {
                PortraitPhone = 15d,
                LandscapePhone = 15d,
                PortraitTablet = 18d,
                LandscapeTablet = 18d
            };
            titleLabel.SetBinding(Label.FontSizeProperty, ((IMarkupExtension<Binding>)titleFontSize).ProvideValue(null));
            titleLabel.TextColor = Color.White;
            headerStack.Children.Add(titleLabel);

            var separator = new BoxView
            {
                WidthRequest = 80d,
                HeightRequest = 1d,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.End
            };
            separator.SetDynamicResource(VisualElement.BackgroundColorProperty, "BaseTextColor");
            headerStack.Children.Add(separator);

            mainGrid.Children.Add(headerStack);

            // Form
            var formGrid = new Grid
            {
                RowSpacing = 0d,
                Padding = new Thickness(0d, 20d, 0d, 10d),
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetRow(formGrid, 1);
            formGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            formGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            for (int i = 0; i < 4; i++)
            {
                formGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
                formGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(15d) });
            }

            var errorConverter = (IValueConverter)GetResource("FirstValidationErrorConverter");

            // User name
            formGrid.Children.Add(CreateIconLabel(IconGlyphUser, 0));

            var userEntry = new Entry();
            Grid.SetColumn(userEntry, 1);
            Grid.SetRow(userEntry, 0);
            userEntry.SetBinding(Entry.PlaceholderProperty, Translate("StringUsername"));
            userEntry.SetDynamicResource(Entry.PlaceholderColorProperty, "OverImageTextColor");
            userEntry.Style = (Style)GetResource("SingleLineEntryStyle");
            userEntry.SetBinding(Entry.TextProperty, new Binding("Usuario.Value"));
            userEntry.IsReadOnly = true;
            userEntry.Triggers.Add(CreateInvalidTrigger("Usuario.IsValid"));
            userEntry.Behaviors.Add(new EntryLengthValidatorBehavior { MaxLength = 50 });
            formGrid.Children.Add(userEntry);

            formGrid.Children.Add(CreateErrorLabel("Usuario.Errors", 1, errorConverter));

            // Current password
            formGrid.Children.Add(CreateIconLabel(IconGlyphLock, 2));

            var currentPasswordEntry = new Entry();
            Grid.SetColumn(currentPasswordEntry, 1);
            Grid.SetRow(currentPasswordEntry, 2);
            currentPasswordEntry.HeightRequest = 40d;
            currentPasswordEntry.IsPassword = true;
            currentPasswordEntry.SetBinding(Entry.PlaceholderProperty, Translate("StringClaveActual"));
            currentPasswordEntry.SetDynamicResource(Entry.PlaceholderColorProperty, "BaseTextColor");
            currentPasswordEntry.Style = (Style)GetResource("SingleLineEntryStyle");
            currentPasswordEntry.SetBinding(Entry.TextProperty, new Binding("ActualPassword.Value"));
            currentPasswordEntry.Effects.Add(new ShowHidePassEffect());
            currentPasswordEntry.Triggers.Add(CreateInvalidTrigger("ActualPassword.IsValid"));
            currentPasswordEntry.Behaviors.Add(new EntryLengthValidatorBehavior { MaxLength = 20 });
            formGrid.Children.Add(currentPasswordEntry);

            formGrid.Children.Add(CreateErrorLabel("ActualPassword.Errors", 3, errorConverter));

            // New password
            formGrid.Children.Add(CreateIconLabel(IconGlyphLock, 4));

            var newPasswordEntry = new Entry();
            Grid.SetColumn(newPasswordEntry, 1);
            Grid.SetRow(newPasswordEntry, 4);
            newPasswordEntry.IsPassword = true;
            newPasswordEntry.SetBinding(Entry.PlaceholderProperty, Translate("StringNuevaClave"));
            newPasswordEntry.SetDynamicResource(Entry.PlaceholderColorProperty, "BaseTextColor");
            newPasswordEntry.Style = (Style)GetResource("SingleLineEntryStyle");
            newPasswordEntry.SetBinding(Entry.TextProperty, new Binding("NewPassword.Value", BindingMode.TwoWay));
            newPasswordEntry.Effects.Add(new ShowHidePassEffect());
            newPasswordEntry.Triggers.Add(CreateInvalidTrigger("NewPassword.IsValid"));
            newPasswordEntry.Behaviors.Add(new EntryLengthValidatorBehavior { MaxLength = 20 });
            formGrid.Children.Add(newPasswordEntry);

            formGrid.Children.Add(CreateErrorLabel("NewPassword.Errors", 5, errorConverter));

            // Confirm password
            formGrid.Children.Add(CreateIconLabel(IconGlyphLock, 6));

            var confirmPasswordEntry = new Entry();
            Grid.SetColumn(confirmPasswordEntry, 1);
            Grid.SetRow(confirmPasswordEntry, 6);
            confirmPasswordEntry.SetDynamicResource(Entry.PlaceholderColorProperty, "BaseTextColor");
            confirmPasswordEntry.IsPassword = true;
            confirmPasswordEntry.SetBinding(Entry.PlaceholderProperty, Translate("StringConfirmacionClave"));
            confirmPasswordEntry.Style = (Style)GetResource("SingleLineEntryStyle");
            confirmPasswordEntry.SetBinding(Entry.TextProperty, new Binding("ConfirmPassword.Value", BindingMode.TwoWay));
            confirmPasswordEntry.Effects.Add(new ShowHidePassEffect());
            confirmPasswordEntry.Triggers.Add(CreateInvalidTrigger("ConfirmPassword.IsValid"));
            confirmPasswordEntry.Behaviors.Add(new EntryLengthValidatorBehavior { MaxLength = 20 });
            formGrid.Children.Add(confirmPasswordEntry);

            formGrid.Children.Add(CreateErrorLabel("ConfirmPassword.Errors", 7, errorConverter));

            mainGrid.Children.Add(formGrid);

            // Actions
            var buttonStack = new StackLayout
            {
                Spacing = 10d,
                Padding = new Thickness(0d, 20d, 0d, 0d),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.End
            };
            Grid.SetRow(buttonStack, 2);

            var changePasswordButton = new Xamarin.Forms.Button();
            changePasswordButton.Style = (Style)GetResource("TranslucidButtonStyle");
            changePasswordButton.VerticalOptions = LayoutOptions.End;
            changePasswordButton.SetBinding(Xamarin.Forms.Button.TextProperty, Translate("StringCambiarPassword"));
            var buttonWidth = new OnOrientationDouble
            {
                LandscapePhone = 200d,
                LandscapeTablet = 400d
            };
            changePasswordButton.SetBinding(VisualElement.WidthRequestProperty, ((IMarkupExtension<Binding>)buttonWidth).ProvideValue(null));
            var buttonHorizontalOptions = new OnOrientationLayoutOptions
            {
                PortraitPhone = LayoutOptions.Fill,
                LandscapePhone = LayoutOptions.Center,
                PortraitTablet = LayoutOptions.Fill,
                LandscapeTablet = LayoutOptions.Center
            };
            changePasswordButton.SetBinding(View.HorizontalOptionsProperty, ((IMarkupExtension<Binding>)buttonHorizontalOptions).ProvideValue(null));
            changePasswordButton.SetBinding(Xamarin.Forms.Button.CommandProperty, new Binding("ChangePasswordCommand"));
            changePasswordButton.SetBinding(VisualElement.IsEnabledProperty, new Binding("IsEnabled"));
            buttonStack.Children.Add(changePasswordButton);

            mainGrid.Children.Add(buttonStack);

            scrollView.Content = mainGrid;
            rootGrid.Children.Add(scrollView);

            var busyIndicator = new ActivityIndicator
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.CenterAndExpand
            };
            busyIndicator.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsBusy"));
            busyIndicator.SetBinding(ActivityIndicator.IsRunningProperty, new Binding("IsBusy"));
            rootGrid.Children.Add(busyIndicator);

            Content = rootGrid;
        }

        private object GetResource(string key)
        {
            object value;
            // Page resources win over application resources; a key found in neither returns null.
            if (Resources != null && Resources.TryGetValue(key, out value))
                return value;
            if (Application.Current != null && Application.Current.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
                return value;
            return null;
        }

        private static BindingBase Translate(string key)
        {
            return ((IMarkupExtension<Binding>)new TranslateExtension { Key = key }).ProvideValue(null);
        }

        private Label CreateIconLabel(string glyph, int row)
        {
            var label = new Label();
            Grid.SetColumn(label, 0);
            Grid.SetRow(label, row);
            label.FontSize = 24d;
            label.Text = glyph;
            label.Style = (Style)GetResource("FontIcon");
            label.HorizontalTextAlignment = TextAlignment.Center;
            label.TextColor = Color.White;
            label.VerticalOptions = LayoutOptions.Center;
            label.HorizontalOptions = LayoutOptions.Center;
            return label;
        }

        /// <summary>
        /// Form rows alternate: entries sit in even rows and their errors in the 15-unit odd row
        /// beneath, for example row 4 then row 5.
        /// </summary>
        private Label CreateErrorLabel(string errorsPath, int row, IValueConverter converter)
        {
            var label = new Label();
            Grid.SetColumn(label, 1);
            Grid.SetRow(label, row);
            label.Margin = new Thickness(0d);
            label.SetBinding(Label.TextProperty, new Binding(errorsPath, converter: converter));
            label.Style = (Style)GetResource("ValidationErrorLabelStyle");
            return label;
        }

        private DataTrigger CreateInvalidTrigger(string isValidPath)
        {
            // The setter applies only while the bound IsValid matches Value, and is undone when it
            // stops matching.
            var trigger = new DataTrigger(typeof(Entry))
            {
                Binding = new Binding(isValidPath),
                Value = "False"
            };
            trigger.Setters.Add(new Setter
            {
                Property = LineColorBehavior.LineColorProperty,
                Value = GetResource("ErrorColor")
            });
            return trigger;
        }
    }
}
