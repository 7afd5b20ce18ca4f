/*
 * Declares HistoriaPopup, a Rg.Plugins popup page built from a Historia model, two integer ids, a
 * Formato and a header string.
 */
using System;
using dratatia.movil.Models;
using dratatia.movil.ViewModels.Core;
using dratatia.movil.Views.HistoriaClinica.Consulta;
using dratatia.movil.Views.HistoriaClinica.Informe;
using dratatia.movil.Views.HistoriaClinica.Pserial;
using dratatia.movil.Views.PacienteHistoria;
using dratatia.movil.Views.Sis;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Syncfusion.XForms.ComboBox;
using Xamarin.Forms;

namespace dratatia.movil.Views.HistoriaClinica.Popups
{
    public partial class HistoriaPopup : PopupPage
    {
        /// <summary>
        /// Both Int32 arguments share a type, so callers swapping officeId and personalSeguro still
        /// compile.
        /// </summary>
        public HistoriaPopup(Models.Historia model, Int32 officeId, Int32 personalSeguro, Formato formato,String headerHcu)
        {
            

        }

    }
}
