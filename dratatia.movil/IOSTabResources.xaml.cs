using System.Diagnostics.CodeAnalysis;
using Xamarin.Forms;
#if NETSTANDARD
using Xamarin.Forms.Xaml;
#endif

namespace dratatia.movil {
    public partial class IOSTabResources : Xamarin.Forms.ResourceDictionary {
        
        public IOSTabResources() {
            InitializeComponent();
        }
    }
}
