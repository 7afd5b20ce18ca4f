/*
 * Sizes five horizontal card lists on this page so that each one fits its cards. Each SizeChanged
 * handler takes the card that changed size. It adds the heights of the card's avatar and labels to
 * its vertical margins, and sets that row container's HeightRequest to the sum. It multiplies the
 * card width by the row's column count to set the list's WidthRequest. The handlers share only the
 * named elements created by InitializeComponent, and differ in column count and in whether a
 * relation label is counted.
 */
using dratatia.movil.ViewModels.Navigation;
using System;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace dratatia.movil
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TabPage : ContentPage
    {
        public TabPage()
        {
            // InitializeComponent must run first, because it creates the named containers and
            // lists that every handler below writes to.
            InitializeComponent();        
        }

        /// <summary>
        /// Row zero counts only the avatar and the full name label, with one column.
        /// </summary>
        private void FilaCero_SizeChanged(object sender, EventArgs e)
        {
            int CantidadColumnasFilaCero = 1;

            // The cast throws InvalidCastException if this handler is attached to anything other
            // than a StackLayout.
            StackLayout tarjeta = (StackLayout)sender;

            // FindByName searches the card's name scope; if no element has this name it returns
            // null, and reading Height then throws.
            double ImageAvatarSizeHeight = tarjeta.FindByName<FFImageLoading.Svg.Forms.SvgCachedImage>("ImgAvatar").Height;
            double NombreCompletoSizeHeight = tarjeta.FindByName<Label>("LbNombreCompleto").Height;
            // The fixed 10 is extra room on top of the top and bottom margins; for example margins
            // of 5 and 5 give 20.
            double marginHeight = tarjeta.Margin.Top + tarjeta.Margin.Bottom + 10;

            double frameSizeHeightRequest = ImageAvatarSizeHeight + NombreCompletoSizeHeight + marginHeight;
            // With one column the width is one card plus its left and right margins, e.g. 150 + 5
            // + 5 = 160.
            double frameSizeWidthRequest = ((tarjeta.Width * CantidadColumnasFilaCero) + tarjeta.Margin.Left + tarjeta.Margin.Right);
            
            // Only the row container's height and the list's width are set; the card itself keeps
            // its measured size.
            ContenedorFilaCero.HeightRequest = frameSizeHeightRequest;
            LstFilaCero.WidthRequest = frameSizeWidthRequest;
        }

        /// <summary>
        /// Same sum as row zero plus the relation label, still with one column.
        /// </summary>
        private void PrimeraFila_SizeChanged(object sender, EventArgs e)
        {
            int CantidadColumnasPrimeraFila = 1;

            StackLayout tarjeta = (StackLayout)sender;

            double ImageAvatarSizeHeight = tarjeta.FindByName<FFImageLoading.Svg.Forms.SvgCachedImage>("ImgAvatar").Height;
            double RelacionFamiliarSizeHeight = tarjeta.FindByName<Label>("LbRelacionFamiliar").Height;
            double NombreCompletoSizeHeight = tarjeta.FindByName<Label>("LbNombreCompleto").Height;
            
            double marginHeight = tarjeta.Margin.Top + tarjeta.Margin.Bottom + 10;
            // Example: avatar 60, relation 18, name 22 and margins 5 and 5 give 60 + 18 + 22 + 20
            // = 120.
            double frameSizeHeightRequest = ImageAvatarSizeHeight + RelacionFamiliarSizeHeight + NombreCompletoSizeHeight + marginHeight;
            
            double frameSizeWidthRequest = ((tarjeta.Width * CantidadColumnasPrimeraFila) + tarjeta.Margin.Left + tarjeta.Margin.Right);

            ContenedorPrimeraFila.HeightRequest= frameSizeHeightRequest;
            LstPrimeraFila.WidthRequest = frameSizeWidthRequest;
        }

        private void SegundaFila_SizeChanged(object sender, EventArgs e)
        {
            // Two columns: one card's width is doubled and its margins are added once, e.g. 100 *
            // 2 + 5 + 5 = 210.
            int CantidadColumnasSegundaFila = 2;

            StackLayout tarjeta = (StackLayout)sender;

            double ImageAvatarSizeHeight = tarjeta.FindByName<FFImageLoading.Svg.Forms.SvgCachedImage>("ImgAvatar").Height;
            double RelacionFamiliarSizeHeight = tarjeta.FindByName<Label>("LbRelacionFamiliar").Height;
            double NombreCompletoSizeHeight = tarjeta.FindByName<Label>("LbNombreCompleto").Height;

            double marginHeight = tarjeta.Margin.Top + tarjeta.Margin.Bottom + 10;
            double frameSizeHeightRequest = ImageAvatarSizeHeight + RelacionFamiliarSizeHeight + NombreCompletoSizeHeight + marginHeight;

            double frameSizeWidthRequest = ((tarjeta.Width * CantidadColumnasSegundaFila) + tarjeta.Margin.Left + tarjeta.Margin.Right);
            
            ContenedorSegundaFila.HeightRequest = frameSizeHeightRequest;
            LstSegundaFila.WidthRequest = frameSizeWidthRequest;
        }

        /// <summary>
        /// Same calculation as the second row, also with two columns.
        /// </summary>
        private void TerceraFila_SizeChanged(object sender, EventArgs e)
        {
            int CantidadColumnasTerceraFila = 2;

            StackLayout tarjeta = (StackLayout)sender;

            double ImageAvatarSizeHeight = tarjeta.FindByName<FFImageLoading.Svg.Forms.SvgCachedImage>("ImgAvatar").Height;
            double RelacionFamiliarSizeHeight = tarjeta.FindByName<Label>("LbRelacionFamiliar").Height;
            double NombreCompletoSizeHeight = tarjeta.FindByName<Label>("LbNombreCompleto").Height;

            double marginHeight = tarjeta.Margin.Top + tarjeta.Margin.Bottom + 10;
            double frameSizeHeightRequest = ImageAvatarSizeHeight + RelacionFamiliarSizeHeight + NombreCompletoSizeHeight + marginHeight;

            double frameSizeWidthRequest = ((tarjeta.Width * CantidadColumnasTerceraFila) + tarjeta.Margin.Left + tarjeta.Margin.Right);

            ContenedorTerceraFila.HeightRequest = frameSizeHeightRequest;
            LstTerceraFila.WidthRequest = frameSizeWidthRequest;
        }

        private void CuartaFila_SizeChanged(object sender, EventArgs e)
        {
            // Three columns, e.g. a 100-wide card with margins of 5 and 5 gives 100 * 3 + 10 =
            // 310.
            int CantidadColumnasCuartaFila = 3;

            StackLayout tarjeta = (StackLayout)sender;

            double ImageAvatarSizeHeight = tarjeta.FindByName<FFImageLoading.Svg.Forms.SvgCachedImage>("ImgAvatar").Height;
            double RelacionFamiliarSizeHeight = tarjeta.FindByName<Label>("LbRelacionFamiliar").Height;
            double NombreCompletoSizeHeight = tarjeta.FindByName<Label>("LbNombreCompleto").Height;

            double marginHeight = tarjeta.Margin.Top + tarjeta.Margin.Bottom + 10;
            double frameSizeHeightRequest = ImageAvatarSizeHeight + RelacionFamiliarSizeHeight + NombreCompletoSizeHeight + marginHeight;

            // As in the other rows, the horizontal margins are added once, not once per column.
            double frameSizeWidthRequest = ((tarjeta.Width * CantidadColumnasCuartaFila) + tarjeta.Margin.Left + tarjeta.Margin.Right);

            ContenedorCuartaFila.HeightRequest = frameSizeHeightRequest;
            LstCuartaFila.WidthRequest = frameSizeWidthRequest;
        }
    }
}
