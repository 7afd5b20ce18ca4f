using dratatia.movil.Services.Authentication;
using dratatia.movil.Services.Dialog;
using dratatia.movil.Services.Navigation;
using dratatia.movil.Services.Request;
using dratatia.movil.ViewModels.Agenda;
using dratatia.movil.ViewModels.Cita;
using dratatia.movil.ViewModels.Covid;
using dratatia.movil.ViewModels.Horario;
using dratatia.movil.ViewModels.Logins;
using dratatia.movil.ViewModels.Navigation;
using dratatia.movil.ViewModels.Redes;
using dratatia.movil.ViewModels.Triage;
using Autofac;
using System;

namespace dratatia.movil.ViewModels.Base
{
	/// <summary>
	/// Clase Localizador
	/// </summary>
	public class Locator
	{
		/// <summary>
        /// Variable que almacena el contenedor de objetos
		/// </summary>
		private IContainer _container;
        /// <summary>
        /// Variable que almacena el Builder del contenedor
        /// </summary>
		private ContainerBuilder _containerBuilder;
		/// <summary>
        /// Variable que almacena la instancia del localizador
		/// </summary>
		public static Locator Instance { get; } = new Locator();

		/// <summary>
		/// Constructor de la clase
		/// </summary>
		public Locator()
		{
			// Registrations must all be added before Build; Resolve uses the container that Build
			// creates.
			_containerBuilder = new ContainerBuilder();

			// Servicios
			_containerBuilder.RegisterType<DialogService>().As<IDialogService>();
			// No lifetime is given, so Autofac uses its default of a new instance for every
			// resolve.
			_containerBuilder.RegisterType<NavigationService>().As<INavigationService>();
			_containerBuilder.RegisterType<AuthenticationService>().As<IAuthenticationService>();
			_containerBuilder.RegisterType<RequestService>().As<IRequestService>();
			// Desktop
			_containerBuilder.RegisterType<SplashViewModel>();
			// Concrete view models are registered as themselves so that the navigation service can
			// resolve them by type.
			_containerBuilder.RegisterType<MainViewModel>();
			_containerBuilder.RegisterType<DashboardCarouselViewModel>();
			_containerBuilder.RegisterType<NavigationViewModel>();
			_containerBuilder.RegisterType<TabHomeViewModel>();
			_containerBuilder.RegisterType<TabHomeUserViewModel>();
			_containerBuilder.RegisterType<MenuViewModel>();
			// Logins
			_containerBuilder.RegisterType<LoginViewModel>();
			_containerBuilder.RegisterType<RegistroUsuarioViewModel>();
			_containerBuilder.RegisterType<RecuperarContrasenaViewModel>();
			_containerBuilder.RegisterType<ConfiguracionViewModel>();
			_containerBuilder.RegisterType<AgendaViewModel>();
			_containerBuilder.RegisterType<AgendaUserViewModel>();
			_containerBuilder.RegisterType<IESSWebViewModel>();
			_containerBuilder.RegisterType<TerminosUsoViewModel>();
			_containerBuilder.RegisterType<CovidTriageViewModel>();
			_containerBuilder.RegisterType<ChatValnevanViewModel>();
			_containerBuilder.RegisterType<LlamarViewModel>();
			_containerBuilder.RegisterType<InfoViewModel>();
			_containerBuilder.RegisterType<DialogMapViewModel>();
			_containerBuilder.RegisterType<CovidMapaUsuarioViewModel>();
			_containerBuilder.RegisterType<NotificationViewModel>();
			_containerBuilder.RegisterType<PoliticaViewModel>();
			_containerBuilder.RegisterType<ReportePageViewModel>();
			_containerBuilder.RegisterType<HistorialCitasUserViewModel>();
			_containerBuilder.RegisterType<CitasVigentesUserViewModel>();

			_containerBuilder.RegisterType<RedesViewModel>();
			_containerBuilder.RegisterType<CitaViewModel>();
			_containerBuilder.RegisterType<CitaDetailViewModel>();
			_containerBuilder.RegisterType<PaginaEnBlancoViewModel>();
			_containerBuilder.RegisterType<HorarioViewModel>();
			_containerBuilder.RegisterType<ChangePasswordViewModel>();
			_containerBuilder.RegisterType<DashboardSaludViewModel>();
			_containerBuilder.RegisterType<SubsecuenteViewModel>();
			_containerBuilder.RegisterType<CitaEspecialViewModel>();
			_containerBuilder.RegisterType<HorarioNoAtencionViewModel>();
			_containerBuilder.RegisterType<NuevoHorarioNoAtencionViewModel>();
			_containerBuilder.RegisterType<BusquedaPacienteViewModel>();
		}

        /// <summary>
        /// Método para obtener el objeto al que hace referencia el elemento
        /// </summary>
        /// <typeparam name="T">Generico de tipo Clase</typeparam>
        /// <returns>Retorna el objeto seleccionado</returns>
		public T Resolve<T>() => _container.Resolve<T>();

        /// <summary>
        /// Método para obtener el objeto al que hace referencia el elemento en base a su tipo
        /// </summary>
        /// <param name="type">Objeto de tipo Tipo, recibe los datos del objeto con el cual se desea obtener la información</param>
        /// <returns>Retorna el objeto seleccionado</returns>
        public object Resolve(Type type) => _container.Resolve(type);

        /// <summary>
        /// Método para registrar un objeto
        /// </summary>
        /// <typeparam name="TInterface">El tipo de objeto al cual hará referencia</typeparam>
        /// <typeparam name="TImplementation">El tipo de objeto que se registrará</typeparam>
		public void Register<TInterface, TImplementation>() where TImplementation : TInterface
		{
			// Adds to the builder; after Build has run, the new registration does not reach the
			// container Resolve already uses.
			_containerBuilder.RegisterType<TImplementation>().As<TInterface>();
		}

        /// <summary>
        /// Método para registrar un objeto
        /// </summary>
        /// <typeparam name="T">Generico de tipo Clase</typeparam>
		public void Register<T>() where T : class
		{
			// Like the generic overload above, this takes effect only if Build runs afterwards.
			_containerBuilder.RegisterType<T>();
		}

        /// <summary>
        /// Método para construir el contenedor
        /// </summary>
		public void Build()
		{
			// Resolve throws a NullReferenceException until this has run, because _container stays
			// null. A builder builds only once, so an App created again (the activity recreated in
			// the same process) keeps the container already built.
			_container = _container ?? _containerBuilder.Build();
		}
	}
}
