/*
 * Code-behind for a page holding a map: the constructor centers the map on a fixed position, and a
 * property-change handler recenters it on the selected pin whenever that changes, both with a
 * one-mile radius.
 */
using dratatia.movil.Controls;
using dratatia.movil.Models;
using System;
using System.ComponentModel;
using Xamarin.Forms;
using Xamarin.Forms.Maps;
using Xamarin.Forms.Xaml;

namespace dratatia.movil.Views.Cita
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
  public partial class BusquedaPacientePage : ContentPage
  {
    public BusquedaPacientePage()
    {
      // Must run before MoveToRegion, since it builds MapView from the XAML.
      InitializeComponent();
      MapView.MoveToRegion(MapSpan.FromCenterAndRadius(new Position(-1.70,-78.71), Distance.FromMiles(1)));
    }

    void ListViewCitas_ItemTapped(object sender, ItemTappedEventArgs e)
    {

    }


    void SubsecuenteBtn_Clicked(object sender, EventArgs e)
    {

    }
    void InterconsultaBtn_Clicked(object sender, EventArgs e)
    {

    }
    void rdbAsistida_Clicked(object sender, EventArgs e)
    {

    }

    void rdbNoAsistida_Clicked(object sender, EventArgs e)
    {

    }
    void MapView_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      // The handler receives every map property change, so only SelectedPin changes move the view.
      if (e.PropertyName.Equals(nameof(MapView.SelectedPin)))
      {
        MapView.MoveToRegion(MapSpan.FromCenterAndRadius(MapView.SelectedPin.Position, Distance.FromMiles(1)));
      }
    }

  }
}
