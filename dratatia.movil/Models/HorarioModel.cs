namespace dratatia.movil.Models
{
    /// <summary>
    /// Rango de horas de un horario.
    /// </summary>
    public class HorarioModel
    {
        public string Inicio { get; set; }
        public string Fin { get; set; }

        public HorarioModel()
        {
        }
    }
}
