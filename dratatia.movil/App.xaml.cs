/*
 * Starts the app and also defines a code-built checkbox template. The constructor loads App.xaml,
 * merges the dialog styles, builds the service container, shows the splash view and then queues
 * the splash view model's initialization on the main thread. The nested template class builds a
 * two-column grid. Column 0 stacks an "Unchecked" circle under a "Checked" circle that has a fill
 * and an icon. Column 1 holds a content presenter. Colors and icon size come from the templated
 * control through template bindings.
 */
using System.Diagnostics.CodeAnalysis;
using dratatia.movil.ViewModels;
using dratatia.movil.ViewModels.Base;
using dratatia.movil.Views;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace dratatia.movil {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class App : global::Xamarin.Forms.Application {

        /// <summary>
        /// Carga los recursos de la aplicación y muestra el splash, cuyo view model pide al
        /// servicio de navegación la primera página (login sin token guardado, si no el inicio).
        /// </summary>
        public App() {
            InitializeComponent();
            // DialogsResources builds its dialog styles from keys of App.xaml (AppBoldFontFamily,
            // the button styles) that it reads from the application's resources, so it is merged
            // only after App.xaml has been loaded.
            Resources.MergedDictionaries.Add(new DialogsResources());

            // The view models resolve their services in their constructors, so the container is
            // built before any of them exists.
            Locator.Instance.Build();

            // Resolved from the container, which was built on the line before. Resolving it
            // earlier would find no registrations.
            var splashViewModel = Locator.Instance.Resolve<SplashViewModel>();
            // The splash view gets its view model as its binding context.
            MainPage = new SplashView { BindingContext = splashViewModel };
            // Queued, so the splash is on screen before the first page replaces it.
            Device.BeginInvokeOnMainThread(async () => await splashViewModel.InitializeAsync(null));
        }

        private sealed class CheckBoxTemplate {

            /// <summary>
            /// Each call builds a new visual tree and returns its root grid.
            /// </summary>
            internal object LoadDataTemplate() {
                var root = new Grid();
                // A name scope on the root lets the two state grids be found by the names
                // "Unchecked" and "Checked" inside this template.
                var nameScope = new NameScope();
                NameScope.SetNameScope(root, nameScope);

                var uncheckedGrid = new Grid();
                var checkedGrid = new Grid();

                ((INameScope)nameScope).RegisterName("Unchecked", uncheckedGrid);
                // StyleId takes the registered name only when it is unset, so a value that is
                // already there is kept.
                if (uncheckedGrid.StyleId == null) {
                    uncheckedGrid.StyleId = "Unchecked";
                }
                ((INameScope)nameScope).RegisterName("Checked", checkedGrid);
                if (checkedGrid.StyleId == null) {
                    checkedGrid.StyleId = "Checked";
                }

                // There are two auto-sized columns: the first holds the round indicator and the
                // second holds the content.
                root.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                root.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

                Grid.SetColumn(uncheckedGrid, 0);
                var uncheckedFrame = new Frame {
                    Padding = new Thickness(0),
                    CornerRadius = 13f,
                    HasShadow = false,
                    HeightRequest = 26,
                    HorizontalOptions = LayoutOptions.Center,
                    VerticalOptions = LayoutOptions.Center,
                    WidthRequest = 26
                };
                uncheckedFrame.SetBinding(VisualElement.BackgroundColorProperty, new TemplateBinding("UncheckedBackgroundColor"));
                uncheckedFrame.SetBinding(Frame.OutlineColorProperty, new TemplateBinding("UncheckedBorderColor"));
                uncheckedGrid.Children.Add(uncheckedFrame);
                root.Children.Add(uncheckedGrid);

                // The checked grid also sits in column 0, so it overlaps the unchecked grid. It is
                // added later, so it is drawn on top.
                Grid.SetColumn(checkedGrid, 0);
                // A corner radius of 13 on a 26 by 26 frame, which is half its size, draws a
                // circle. Only the outline is colored here.
                var checkedFrame = new Frame {
                    Padding = new Thickness(0),
                    BackgroundColor = Color.Transparent,
                    CornerRadius = 13f,
                    HasShadow = false,
                    HeightRequest = 26,
                    HorizontalOptions = LayoutOptions.Center,
                    VerticalOptions = LayoutOptions.Center,
                    WidthRequest = 26
                };
                checkedFrame.SetBinding(Frame.OutlineColorProperty, new TemplateBinding("CheckedBorderColor"));

                // The margin of 3 on each side inside the 26 frame leaves 26 − 2·3 = 20, which
                // matches this fill's size. A radius of 10 keeps it round.
                var checkedFill = new Frame {
                    Margin = new Thickness(3),
                    CornerRadius = 10f,
                    HasShadow = false,
                    HeightRequest = 20,
                    HorizontalOptions = LayoutOptions.Center,
                    OutlineColor = Color.Transparent,
                    VerticalOptions = LayoutOptions.Center,
                    WidthRequest = 20
                };
                checkedFill.SetBinding(VisualElement.BackgroundColorProperty, new TemplateBinding("CheckedBackgroundColor"));
                checkedFrame.Content = checkedFill;
                checkedGrid.Children.Add(checkedFrame);

                var iconLabel = new Label {
                    HorizontalOptions = LayoutOptions.Center,
                    Text = "\uE93A",
                    VerticalOptions = LayoutOptions.Center
                };
                iconLabel.SetBinding(Label.FontSizeProperty, new TemplateBinding("IconFontSize"));
                // A dynamic resource, so the label follows any later replacement of the
                // "FontIconFill" style in the resources.
                iconLabel.SetDynamicResource(VisualElement.StyleProperty, "FontIconFill");
                iconLabel.SetBinding(Label.TextColorProperty, new TemplateBinding("IconColor"));
                checkedGrid.Children.Add(iconLabel);
                root.Children.Add(checkedGrid);

                // Shows the templated control's own content next to the indicator.
                var presenter = new ContentPresenter {
                    VerticalOptions = LayoutOptions.Center
                };
                Grid.SetColumn(presenter, 1);
                root.Children.Add(presenter);

                return root;
            }
        }
    }
}
