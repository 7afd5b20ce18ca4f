namespace dratatia.movil.Views.Horario
{
    using Logica.Entidades;
    using Logica.Logica.Horario;
    using Syncfusion.SfSchedule.XForms;
    using System;
    using System.Linq;
    using Xamarin.Forms;
    using Xamarin.Forms.Markup;
    using Xamarin.Forms.Xaml;

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HorarioNoAtencionPage : ContentPage
    {
        #region members
        /// <summary>
        /// Holds the appointment shown in the detail fields; only the Appointment setter assigns
        /// it.
        /// </summary>
        ScheduleAppointment _appointment;
        /// <summary>
        /// Starts as an empty entity so the month cell bindings have a source before the load
        /// finishes.
        /// </summary>
        ScheduleEntidad _scheduleEntidad = new ScheduleEntidad();
        #endregion

        #region templates
        /// <summary>
        /// Seven equal-width columns, Monday in column 0 through Sunday in column 6, one read-only
        /// checkbox per weekday flag.
        /// </summary>
        static readonly DataTemplate _diasAtencionTemplate = new DataTemplate(() =>
        {
            return new Grid
            {
                ColumnSpacing = 5,
                RowSpacing = 0,
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) } ,
                    new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) } ,
                    new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) } ,
                    new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) } ,
                    new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) } ,
                    new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) } ,
                    new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) } ,
                },

                Children =
                {
                    DiaAtencionCheckbox(0, "DiasAtencion.Lunes"),
                    DiaAtencionCheckbox(1, "DiasAtencion.Martes"),
                    DiaAtencionCheckbox(2, "DiasAtencion.Miercoles"),
                    DiaAtencionCheckbox(3, "DiasAtencion.Jueves"),
                    DiaAtencionCheckbox(4, "DiasAtencion.Viernes"),
                    DiaAtencionCheckbox(5, "DiasAtencion.Sabado"),
                    DiaAtencionCheckbox(6, "DiasAtencion.Domingo")
                }
            };
        });

        /// <summary>
        /// Binds Name and Description on the item's binding context; the second label wraps long
        /// descriptions.
        /// </summary>
        static readonly DataTemplate _nombreDescripcionTemplate = new DataTemplate(() =>
        {
            return new StackLayout
            {
                Padding = new Thickness(15, 0, 0, 0),
                Children =
                {
                    new Label { FontAttributes = FontAttributes.Bold, FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label)) }.Bind(Label.TextProperty , path : "Name" ),
                    new Label { FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label)), LineBreakMode = LineBreakMode.WordWrap }.Bind(Label.TextProperty , path : "Description" )
                }
            };
        });

        /// <summary>
        /// Disabled, so the checkbox only shows the bound value and the user cannot toggle it.
        /// </summary>
        static UXDivers.Grial.Checkbox DiaAtencionCheckbox(int column, string path)
        {
            UXDivers.Grial.Checkbox checkbox = new UXDivers.Grial.Checkbox { VerticalOptions = LayoutOptions.Start, IsEnabled = false }.Bind(UXDivers.Grial.Checkbox.IsCheckedProperty , path : path );
            Grid.SetColumn(checkbox, column);
            return checkbox;
        }
        #endregion

		#region public methods
        public ScheduleEntidad scheduleEntidad
        {
            get => _scheduleEntidad;
            set
            {
                _scheduleEntidad = value;
            }
        }

        public ScheduleAppointment Appointment
        {
            set
            {
                // Assigning the same appointment again does nothing, so the fields and the
                // notification state are not reset.
                if (_appointment != value)
                {
                    // The field must be set first, because the lines below read it back through
                    // the getter.
                    _appointment = value;
                    callSchedule.DeselectAppointment();
                    // The value must not be null, because its members are read without a check.
                    Subject.Text = Appointment.Subject;
                    // Notes is an object, so a null note becomes a null string here, while
                    // richView below gets an empty string instead.
                    notes.Text = (string)Appointment.Notes;
                    startTime.Date = Appointment.StartTime;
                    startTime.Time = Appointment.StartTime.TimeOfDay;
                    endTime.Date = Appointment.EndTime;
                    endTime.Time = Appointment.EndTime.TimeOfDay;

                    // Each new appointment starts with the notification switched off and the
                    // 30-minute default text.
                    notificationLblDataContent.Text = "30 min antes";
                    notificationUpdate.IsVisible = false;
                    changeNotificationUpdate.IsVisible = true;
                    notificationLlb.Text = "Habilitar notificación";
                    habilitarNotificacion.IsChecked = false;
                    richView.Text = Appointment.Notes != null ? (string)Appointment.Notes : "";
                }
            }

            get
            {
                return _appointment;
            }
        }
        #endregion

        #region constructor
        public HorarioNoAtencionPage()
        {
            InitializeComponent();
            // Async void, so it returns at its first await and the rest of the constructor runs
            // before the data arrives.
            GetNoAtencionDisponibilidad();
            Subject.Completed += Subject_Completed;
            startTime.DateSelected += StartTime_DateSelected;
            startTime.TimeSelected += StartTime_TimeSelected;
            endTime.DateSelected += EndTime_DateSelected;
            endTime.TimeSelected += EndTime_TimeSelected;
            notes.Completed += Notes_Completed;
            habilitarNotificacion.CheckChanged += HabilitarNotificacion_CheckChanged;
            callSchedule.ScheduleView = ScheduleView.MonthView;
            callSchedule.MonthViewSettings.DayHeaderTextStyle.TextColor = Xamarin.Forms.Color.Black;
            callSchedule.BackgroundColor = Xamarin.Forms.Color.White;
            // Day headers take the default Label font, so they match other labels on the platform.
            callSchedule.MonthViewSettings.DayHeaderTextStyle.FontSize = TryConvertTo<double>(Label.FontSizeProperty.DefaultValue);
            callSchedule.MonthViewSettings.DayHeaderTextStyle.FontFamily = (string)Label.FontFamilyProperty.DefaultValue;
            callSchedule.MonthViewSettings.DayHeaderTextStyle.LineBreakMode = (LineBreakMode)Label.LineBreakModeProperty.DefaultValue;
            callSchedule.MonthViewSettings.DayHeaderTextStyle.FontAttributes = (FontAttributes)Label.FontAttributesProperty.DefaultValue;
            callSchedule.MonthViewSettings.DataTemplate = new DataTemplate(() =>
            {
                return new Grid
                {
                    Children =
                    {
                        new UXDivers.Grial.Checkbox{ VerticalOptions = LayoutOptions.Start, IsEnabled = false }.Bind(UXDivers.Grial.Checkbox.IsCheckedProperty , path : "DiasAtencion.Lunes" , source: scheduleEntidad )
                    }
                };
            });
        }
        #endregion

        #region events
        private void HabilitarNotificacion_CheckChanged(object sender, UXDivers.Grial.CheckChangedEventArgs e)
        {
            // notificationUpdate and changeNotificationUpdate are always visible opposite to each
            // other.
            notificationUpdate.IsVisible = !e.Checked;
            if(notificationUpdate.IsVisible)
                notificationLblDataContent.Text = "30 min antes";
            changeNotificationUpdate.IsVisible = e.Checked;
            notificationLlb.Text = e.Checked ? "Habilitar notificacion" : "Deshabilitar notificacion";
        }
        #endregion

        #region private methods
        private async void GetNoAtencionDisponibilidad()
        {
            Excepcion response = await ScheduleLogica.Instance.GetScheduleDisponibilidadNoAtencion();
            // A failed state, null data or an empty list leaves the calendar empty and keeps the
            // initial entity.
            if (response.estado)
            {
                if (response.data != null)
                {
                    if (response.data.Count > 0)
                    {
                        scheduleEntidad = response.data.First();
                        // Only the first entity and its first availability entry are shown; an
                        // empty Disponibilidad list makes First throw.
                        callSchedule.ScheduleAppoinmentCollection.Add(ConvertToAppointment(response.data.First().Disponibilidad.First()));
                    }
                }
            }
        }

        private ScheduleAppointment ConvertToAppointment(ScheduleDisponibilidadEntidad _data)
        {
            ScheduleAppointment Appointment = new ScheduleAppointment();
            // Start and end are both Fecha, so the appointment has zero length.
            Appointment.StartTime = _data.Fecha;
            Appointment.EndTime = _data.Fecha;
            Appointment.Subject = _data.Titulo;
            Appointment.Notes = _data.Descripcion;
            return Appointment;
        }
        #endregion
    }
}
