namespace dratatia.movil.Models
{
    /// <summary>
    /// Resultado del registro de un bloqueo.
    /// </summary>
    public class ReqHorarioNoAtencionResponse
    {
        public string Mensaje { get; set; }
        public bool EsRegistrada { get; set; }

        public ReqHorarioNoAtencionResponse()
        {
        }
    }
}
