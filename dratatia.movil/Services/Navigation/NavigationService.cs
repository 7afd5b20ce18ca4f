using dratatia.movil.Services.Authentication;
using dratatia.movil.ViewModels.Base;
using dratatia.movil.ViewModels.Logins;
using dratatia.movil.ViewModels.Navigation;
using dratatia.movil.Views.Navigation;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace dratatia.movil.Services.Navigation
{
    /// <summary>
    /// Clase NavigationService, crea la página de cada ViewModel y la muestra
    /// </summary>
    public class NavigationService : INavigationService
    {
        /// <summary>
        /// ViewModels cuya página no se llama como el ViewModel terminado en Page o View
        /// </summary>
        private static readonly Dictionary<string, string> PaginasPorViewModel = new Dictionary<string, string>
        {
            { "LoginViewModel", "FullBackgroundSignupPage" },
            { "TabHomeViewModel", "TabHomeControlPage" },
            { "TabHomeUserViewModel", "TabHomeUserPage" },
            { "LlamarViewModel", "RichAboutPage" },
            { "DialogMapViewModel", "DialogMapEdit" },
            { "ChatValnevanViewModel", "ChatValnevanWebPage" },
            { "IESSWebViewModel", "IESSWebPage" },
            { "HistorialCitasUserViewModel", "HistorialCitaUserPage" },
            { "PaginaEnBlancoViewModel", "EnBlancoPage" },
            { "MenuViewModel", "MainMenuPage" },
            { "ReportePageViewModel", "ReportePage" },
            { "NavigationViewModel", "NavigationCardsListPage" },
            { "SplashViewModel", "SplashView" }
        };

        /// <summary>
        /// ViewModels de las páginas de inicio por rol, que se muestran como Detail de MainPage
        /// </summary>
        private static readonly string[] ViewModelsInicio = { "TabHomeViewModel", "TabHomeUserViewModel" };

        /// <summary>
        /// Método que muestra la primera página: el login si no hay sesión, si no la principal
        /// </summary>
        /// <returns>Devuelve una operación de Task</returns>
        public Task InitializeAsync()
        {
            if (Locator.Instance.Resolve<IAuthenticationService>().IsAuthenticated)
            {
                return NavigateToAsync<MainViewModel>();
            }

            return NavigateToAsync<LoginViewModel>();
        }

        /// <summary>
        /// Método para navegar a la página del ViewModel indicado
        /// </summary>
        /// <typeparam name="TViewModel">Tipo del ViewModel destino</typeparam>
        /// <returns>Devuelve una operación de Task</returns>
        public Task NavigateToAsync<TViewModel>() where TViewModel : ViewModelBase
        {
            return NavigateToAsync(typeof(TViewModel), null);
        }

        /// <summary>
        /// Método para navegar a la página del ViewModel indicado con un parámetro
        /// </summary>
        /// <typeparam name="TViewModel">Tipo del ViewModel destino</typeparam>
        /// <param name="parameter">Objeto que recibe el InitializeAsync del ViewModel</param>
        /// <returns>Devuelve una operación de Task</returns>
        public Task NavigateToAsync<TViewModel>(object parameter) where TViewModel : ViewModelBase
        {
            return NavigateToAsync(typeof(TViewModel), parameter);
        }

        /// <summary>
        /// Método para navegar a la página de un tipo de ViewModel con un parámetro
        /// </summary>
        /// <param name="viewModelType">Tipo del ViewModel destino</param>
        /// <param name="parameter">Objeto que recibe el InitializeAsync del ViewModel</param>
        /// <returns>Devuelve una operación de Task</returns>
        public async Task NavigateToAsync(Type viewModelType, object parameter)
        {
            Page page = (Page)Activator.CreateInstance(ObtenerTipoPagina(viewModelType));

            // Una página que crea su propio ViewModel en el constructor lo conserva.
            ViewModelBase viewModel = page.BindingContext as ViewModelBase;
            if (viewModel == null)
            {
                viewModel = (ViewModelBase)Locator.Instance.Resolve(viewModelType);
                page.BindingContext = viewModel;
            }

            await MostrarPaginaAsync(viewModelType.Name, page);
            await viewModel.InitializeAsync(parameter);
        }

        /// <summary>
        /// Método para regresar a la página anterior
        /// </summary>
        /// <returns>Devuelve una operación de Task</returns>
        public Task NavigateBackAsync()
        {
            return NavegacionActual().PopAsync();
        }

        #region Private METHODS

        /// <summary>
        /// Método que muestra la página: el login (dentro de un NavigationPage), la principal y la
        /// de bienvenida pasan a ser la raíz; las de inicio por rol pasan a ser el Detail de
        /// MainPage; el resto se apila en la navegación actual
        /// </summary>
        /// <param name="nombreViewModel">Nombre del tipo de ViewModel</param>
        /// <param name="page">Página a mostrar</param>
        /// <returns>Devuelve una operación de Task</returns>
        private static async Task MostrarPaginaAsync(string nombreViewModel, Page page)
        {
            Application app = Application.Current;

            if (nombreViewModel == nameof(LoginViewModel))
            {
                app.MainPage = new NavigationPage(page);
            }
            else if (page is MainPage || app.MainPage == null || nombreViewModel == "SplashViewModel")
            {
                app.MainPage = page;
            }
            else if (ViewModelsInicio.Contains(nombreViewModel))
            {
                MainPage principal = app.MainPage as MainPage;
                if (principal == null)
                {
                    principal = new MainPage();
                    app.MainPage = principal;
                }
                principal.Detail = new NavigationPage(page);
                principal.IsPresented = false;
            }
            else
            {
                await NavegacionActual().PushAsync(page);
                if (app.MainPage is MasterDetailPage masterDetail)
                {
                    masterDetail.IsPresented = false;
                }
            }
        }

        /// <summary>
        /// Método que obtiene la navegación visible: la del Detail de MainPage o la de la raíz
        /// </summary>
        /// <returns>Devuelve la navegación visible</returns>
        private static INavigation NavegacionActual()
        {
            Page pagina = Application.Current.MainPage;
            if (pagina is MasterDetailPage masterDetail)
            {
                pagina = masterDetail.Detail;
            }
            return pagina.Navigation;
        }

        /// <summary>
        /// Método que busca en la aplicación la página de un ViewModel: XViewModel corresponde a
        /// XPage o XView en cualquier espacio de nombres, salvo las excepciones de
        /// PaginasPorViewModel
        /// </summary>
        /// <param name="viewModelType">Tipo del ViewModel</param>
        /// <returns>Devuelve el tipo de la página</returns>
        private static Type ObtenerTipoPagina(Type viewModelType)
        {
            string nombre = viewModelType.Name;
            string baseNombre = nombre.EndsWith("ViewModel") ? nombre.Substring(0, nombre.Length - "ViewModel".Length) : nombre;
            string[] candidatos = PaginasPorViewModel.TryGetValue(nombre, out string pagina)
                ? new[] { pagina }
                : new[] { baseNombre + "Page", baseNombre + "View" };

            Type[] paginas = typeof(NavigationService).Assembly.GetTypes()
                .Where(t => typeof(Page).IsAssignableFrom(t) && !t.IsAbstract)
                .ToArray();

            foreach (string candidato in candidatos)
            {
                Type tipo = paginas.FirstOrDefault(t => t.Name == candidato);
                if (tipo != null)
                {
                    return tipo;
                }
            }

            throw new InvalidOperationException($"No existe una página para {nombre}");
        }
        #endregion
    }
}
