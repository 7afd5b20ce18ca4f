using System;
using System.Globalization;
using System.Linq;
using Xunit;

namespace dratatia.movil.Tests
{
    /// <summary>J22-J26: the doctor's citas list, attendance, detail, follow-up and referral.</summary>
    public class CitasMedicoTests
    {
        static Programa Citas(string periodo)
        {
            var p = new Programa();
            Medico.Abrir(p, "Citas");
            p.Hacer("pick " + Medico.Numero(p, (e, c) => e.Kind == "selector") + " " + periodo);
            p.Esperar(p.Datos.Citas.First(c => c.CitaId == 1005).FechaHora.ToString("MM/dd/yyyy", CultureInfo.InvariantCulture));
            return p;
        }

        [Fact]
        public void J22_PeriodoYCedulaFiltranLasCitas()
        {
            using var p = Citas("Último mes");
            Assert.Contains("CARLOS ANDRÉS MENA TORRES", p.Pantalla.Render());

            p.Hacer("tap Cedula");
            var busqueda = Medico.Numero(p, (e, c) => e.Kind == "búsqueda");
            p.Hacer("type " + busqueda + " 1712345675");
            var pantalla = p.Hacer("tap " + busqueda);

            Assert.DoesNotContain("CARLOS", pantalla);
            Assert.Contains("MARÍA FERNANDA LÓPEZ ANDRADE", pantalla);
        }

        [Fact]
        public void J22_SinCriterioLaBusquedaNoFiltra()
        {
            using var p = Citas("Último mes");
            var busqueda = Medico.Numero(p, (e, c) => e.Kind == "búsqueda");
            p.Hacer("type " + busqueda + " 1712345675");
            var pantalla = p.Hacer("tap " + busqueda);
            Assert.Contains("CARLOS ANDRÉS MENA TORRES", pantalla);
        }

        [Fact]
        public void J23_MarcaAsistenciaEnLaFila()
        {
            using var p = Citas("Último mes");
            Medico.TocarCita(p, 1006);
            p.Hacer("tap " + Medico.Numero(p, (e, c) => e.Text == "( ) Asistida"));
            Assert.Contains("La cita #1006 fue marcada como ASISTIDA", p.Esperar("marcada"));
            var pantalla = p.Hacer("answer Ok");

            Assert.Contains("(•) Asistida", pantalla);
            Assert.Equal("ASISTIDA", p.Datos.Citas.First(c => c.CitaId == 1006).Estado);
        }

        [Fact]
        public void J23_MarcaDeUnDiaFuturoSeRechazaYLaFilaVuelve()
        {
            using var p = Citas("Este mes");
            var futura = p.Datos.Citas.First(c => c.ConsultorioId == 101 && c.Estado == "ASIGNADA"
                && c.FechaHora.Date > DateTime.Today && c.FechaHora.Month == DateTime.Today.Month);
            Medico.TocarCita(p, futura.CitaId);
            p.Hacer("tap " + Medico.Numero(p, (e, c) => e.Text == "( ) No Asistida"));
            p.Esperar("Solo se pueden marcar citas del día");
            var pantalla = p.Hacer("answer Ok");

            Assert.Contains("( ) No Asistida", pantalla);
            Assert.Equal("ASIGNADA", p.Datos.Citas.First(c => c.CitaId == futura.CitaId).Estado);
        }

        [Fact]
        public void J24_DetalleDesdeLaListaYSuSelectorDeMarcacion()
        {
            using var p = Citas("Último mes");
            var pantalla = Medico.TocarCita(p, 1006, "tocable");
            Assert.Contains("[x] · NO ASISTIÓ", pantalla);
            Assert.Contains("Establecimiento Salud · CENTRO DE SALUD LA MAGDALENA", pantalla);

            pantalla = p.Hacer("tap ASISTIDA");

            Assert.Contains("[x] · ASISTIDA", pantalla);
            Assert.Equal("ASISTIDA", p.Datos.Citas.First(c => c.CitaId == 1006).Estado);
        }

        [Fact]
        public void J25_SubsecuenteReservaConCitaPadre()
        {
            using var p = Citas("Último mes");
            Medico.TocarCita(p, 1005);
            Assert.Contains("Cita Subsecuente", p.Hacer("tap Sub"));
            var dia = Medico.ProximoDia(DayOfWeek.Monday, DayOfWeek.Tuesday, DayOfWeek.Wednesday, DayOfWeek.Thursday, DayOfWeek.Friday);
            p.Hacer("pick " + Medico.Numero(p, (e, c) => e.Kind == "fecha") + " " + dia.ToString("yyyy-MM-dd"));
            p.Hacer("tap Buscar Disponbilidad");
            p.Hacer("tap " + Medico.Numero(p, (e, c) => e.Kind == "fila" && e.Text.Contains("CONSULTORIO 1")));
            p.Hacer("answer Si");

            Assert.Contains("agendada", p.Esperar("Cita #"));
            var nueva = p.Datos.Citas.Last();
            Assert.Equal(1005, nueva.CitaPadreId);
            Assert.Equal(dia, nueva.FechaHora.Date);
        }

        [Fact]
        public void J25_SubSoloParaUnaCitaAsistida()
        {
            using var p = Citas("Último mes");
            Medico.TocarCita(p, 1006);
            var pantalla = p.Hacer("tap Sub");
            Assert.DoesNotContain("Cita Subsecuente", pantalla);
        }

        [Fact]
        public void J26_InterconsultaConServicioYMotivo()
        {
            using var p = Citas("Último mes");
            Medico.TocarCita(p, 1005);
            Assert.Contains("Cita Interconsulta", p.Hacer("tap Int"));
            Assert.Contains("Seleccione un servicio", p.Hacer("tap Buscar Disponbilidad"));
            p.Hacer("answer Ok");

            var dia = Medico.ProximoDia(DayOfWeek.Monday, DayOfWeek.Wednesday, DayOfWeek.Friday);
            p.Hacer("pick " + Medico.Numero(p, (e, c) => e.Kind == "fecha") + " " + dia.ToString("yyyy-MM-dd"));
            p.Hacer("pick " + Medico.Numero(p, (e, c) => e.Kind == "selector") + " OBSTETRICIA");
            p.Esperar("EMBARAZO DE RIESGO");
            p.Hacer("answer EMBARAZO DE RIESGO");
            p.Hacer("tap Buscar Disponbilidad");
            p.Hacer("tap " + Medico.Numero(p, (e, c) => e.Kind == "fila" && e.Text.Contains("CONSULTORIO OBSTETRICIA")));
            p.Hacer("answer Si");

            Assert.Contains("agendada", p.Esperar("Cita #"));
            var nueva = p.Datos.Citas.Last();
            Assert.Equal(1005, nueva.CitaPadreId);
            Assert.Equal(4, nueva.ServicioId);
            Assert.Equal(dia, nueva.FechaHora.Date);
        }
    }
}
