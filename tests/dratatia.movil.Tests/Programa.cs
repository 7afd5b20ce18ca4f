using System;
using System.IO;
using System.Linq;
using dratatia.movil.Droid;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;
using AgendaApi;
using Phone;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace dratatia.movil.Tests
{
    /// <summary>
    /// Runs the program as its users do: the server stand-in (AgendaApi, fresh seed, free loopback
    /// port) and the app started through MainActivity with --api at it, on the phone's text screen.
    /// </summary>
    public sealed class Programa : IDisposable
    {
        static readonly TimeSpan Espera = TimeSpan.FromSeconds(20);

        public WebApplication Servidor { get; }
        public Store Datos { get; }
        public string Url { get; }
        public Screen Pantalla { get; private set; }

        public Programa()
        {
            Servidor = AgendaApi.Servidor.Crear(new[] { "--urls", "http://127.0.0.1:0" });
            Servidor.StartAsync().GetAwaiter().GetResult();
            Url = Servidor.Urls.First().TrimEnd('/') + "/";
            Datos = Servidor.Services.GetRequiredService<Store>();
            // A fresh phone: its place, location and network as they come.
            Xamarin.Essentials.Geolocation.Place = null;
            Xamarin.Essentials.Geolocation.IsEnabled = true;
            Xamarin.Essentials.Connectivity.NetworkAccess = Xamarin.Essentials.NetworkAccess.Internet;
            Xamarin.Essentials.Preferences.FilePath = Path.Combine(Path.GetTempPath(), "dratatia-" + Guid.NewGuid().ToString("N") + ".json");
            Iniciar();
        }

        /// <summary>Starts (or starts again) the app, as a user opening it.</summary>
        public void Iniciar()
        {
            Pantalla = Screen.Launch(MainActivity.Main, "--api", Url);
            Pantalla.CommandTimeout = Espera;
        }

        public string Hacer(string comando) => Pantalla.Execute(comando);

        public string Esperar(string texto) => Pantalla.WaitFor(texto, Espera);

        /// <summary>Signs in on the login page.</summary>
        public string Ingresar(string usuario, string clave)
        {
            Esperar("Iniciar sesión");
            Hacer("type Usuario " + usuario);
            Hacer("type Contraseña " + clave);
            return Hacer("tap Iniciar sesión");
        }

        public void Dispose()
        {
            Pantalla?.Dispose();
            Servidor.StopAsync().GetAwaiter().GetResult();
            File.Delete(Xamarin.Essentials.Preferences.FilePath);
        }
    }
}
