namespace dratatia.movil.Models
{
    /// <summary>
    /// Resultado del registro; cada identificador es mayor que cero cuando se creó.
    /// </summary>
    public class RegistroUsuarioResponse
    {
        public long m_Item1 { get; set; }
        public long m_Item2 { get; set; }
        public long m_Item3 { get; set; }

        public RegistroUsuarioResponse()
        {
        }
    }
}
