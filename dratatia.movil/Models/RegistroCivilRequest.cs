namespace dratatia.movil.Models
{
    /// <summary>
    /// Consulta de una cédula en el registro civil.
    /// </summary>
    public class RegistroCivilRequest
    {
        public string Cedula { get; set; }

        public RegistroCivilRequest()
        {
        }
    }
}
