namespace dratatia.movil
{
    /// <summary>
    /// Glifos de la fuente de iconos usados por las páginas con x:Static (HorarioPage)
    /// </summary>
    public static class IconoXF
    {
        public static readonly string popup_x = "\uE900";
        public static readonly string search_y = "\uE901";
        public static readonly string clock_a = "\uE902";
        public static readonly string arrow_d = "\uE903";
        public static readonly string arrow_u = "\uE904";
    }
}
