namespace dratatia.movil.ViewModels.Navigation
{
    /// <summary>
    /// Tipos de opción del menú lateral
    /// </summary>
    public enum MenuItemType
    {
        General,
        Logout
    }
}
