/*
 * Label and value pair that the appointment models build to list appointment details field by
 * field.
 */
namespace dratatia.movil.Models
{
    public class CampoValorModel
    {
        public string Campo { get; set; }
        public string Valor { get; set; }

        public CampoValorModel(string campo, string valor)
        {
            Campo = campo;
            Valor = valor;
        }
    }
}
