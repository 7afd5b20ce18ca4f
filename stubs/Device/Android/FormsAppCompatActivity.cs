// Stands in for Xamarin.Forms.Platform.Android.FormsAppCompatActivity: the Android activity that
// hosts a Xamarin.Forms Application. Here the text screen (Phone.Screen) is the window: it calls
// OnCreate on its main thread and shows the application that LoadApplication hands it.
using Android.OS;

namespace Xamarin.Forms.Platform.Android
{
    public class FormsAppCompatActivity
    {
        internal Application Application { get; private set; }

        protected virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        protected void LoadApplication(Application application)
        {
            Application = application ?? throw new System.ArgumentNullException(nameof(application));
            Application.SetCurrentApplication(application);
        }

        internal void Create(Bundle savedInstanceState) => OnCreate(savedInstanceState);
    }
}
