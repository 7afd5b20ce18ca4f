/*
 * Checks the doctor's cita counts by delivery type against the server store. Each test starts a
 * fresh Programa, signs the seeded doctor in and reaches the indicators, either by the tab strip
 * or by the home tile. It then recounts the store's non-cancelled citas of consultorio 101 for the
 * same period and expects those counts in the rendered text.
 */
using System;
using System.Linq;
using Xunit;

namespace dratatia.movil.Tests
{
    /// <summary>J33: the doctor's citas by delivery type, on the home's Indicadores tab and DashboardSaludPage.</summary>
    public class IndicadoresTests
    {
        [Fact]
        public void J33_CitasPorTipoDelPeriodo()
        {
            using var p = new Programa();
            p.Ingresar("1709876542", "Medico23*");
            p.Esperar("Salir");
            // The tab strip's last tab.
            p.Hacer("tap " + p.Pantalla.Elements.Last(e => e.Kind == "tocable").Number);
            // Picking "Este mes" in the first selector changes the period, so the expected counts
            // filter by the current year and month.
            p.Hacer("pick " + Medico.Numero(p, (e, c) => e.Kind == "selector") + " Este mes");
            var pantalla = p.Esperar("Citas por Tipo");

            var mes = p.Datos.Citas.Where(c => c.ConsultorioId == 101 && c.Estado != "CANCELADA"
                && c.FechaHora.Year == DateTime.Today.Year && c.FechaHora.Month == DateTime.Today.Month).ToList();
            Assert.Contains("PRESENCIAL: " + mes.Count(c => c.CitaTipoEntregaId == 1), pantalla);
            Assert.Contains("DOMICILIARIA: " + mes.Count(c => c.CitaTipoEntregaId == 3), pantalla);
        }

        [Fact]
        public void J33_DashboardDesdeElMosaico()
        {
            using var p = new Programa();
            var pantalla = Medico.Abrir(p, "Indicadores");
            // With no period picked, the dashboard is expected to show today's citas, so this
            // count filters by date alone.
            var hoy = p.Datos.Citas.Count(c => c.ConsultorioId == 101 && c.Estado != "CANCELADA" && c.FechaHora.Date == DateTime.Today);
            Assert.Contains("JORGE PAREDES", pantalla);
            Assert.Contains("PRESENCIAL: " + hoy, pantalla);
        }
    }
}
