/*
 * Builds the side menu from two fixed categories: an info category holding a profile entry, and a
 * configuration category holding the logout entry. It exposes them as a flat MenuItems list and as
 * GroupMenu groups headed by the upper-cased category name. The constructor runs InitMenuItems
 * once, and the grouped source, the flat list and the groups all share the same MenuItem objects.
 * A tap goes through MenuItemSelectedCommand to OnSelectMenuItem; for logout, that method first
 * runs RemoveUserCredentials and then checks the stored token before it navigates. Category
 * colours and thumbnail names come from static tables read by position.
 */
using dratatia.movil.Helpers;
using dratatia.movil.Models;
using dratatia.movil.Resx;
using dratatia.movil.Services.Authentication;
using dratatia.movil.ViewModels.Base;
using dratatia.movil.ViewModels.Logins;
using dratatia.movil.ViewModels.Redes;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Net.Http;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Essentials;
using Xamarin.Forms;


namespace dratatia.movil.ViewModels.Navigation
{
    public class MenuViewModel : ViewModelBase, IHandleViewAppearing, IHandleViewDisappearing
    {
        #region Private

        /// <summary>
        /// Static, so it is filled once by DashboardImagesList and shared by every instance.
        /// </summary>
        static List<string> _dashboardImagesList;


        ObservableCollection<MenuItem> _menuItems;
        ObservableCollection<GroupMenuItem> _menuItemsGroupedByCategory;
        ObservableCollection<GroupMenu> _groupMenu;
        
        #endregion

        #region Public

        /// <summary>
        /// Returns a fixed literal; nothing is read from AppSettings.
        /// </summary>
        public string UserName
        {
            get
            {
                return "Medico 1";
            }
        }

        public string UserAvatar
        {
            get
            {
                return "user_01.png";
            }
        }

        /// <summary>
        /// Builds the list on first read and returns the same list afterwards, so
        /// DashboardImagesList[6] in InitMenuItems resolves to "dashboard_thumbnail_6.jpg".
        /// </summary>
        public static List<string> DashboardImagesList { get
            {
                if (_dashboardImagesList == null)
                {
                    _dashboardImagesList = InitDashboardImagesList();
                }

                return _dashboardImagesList;
            }
        }

        public ObservableCollection<MenuItem> MenuItems
        {
            get { return _menuItems; }
            set
            {
                _menuItems = value;
                OnPropertyChanged(nameof(MenuItems));
            }
        }

        public ObservableCollection<GroupMenu> GroupMenu
        {
            get { return _groupMenu; }
            set
            {
                _groupMenu = value;
                OnPropertyChanged(nameof(GroupMenu));
            }
        }

        /// <summary>
        /// Read-only and raises no change notification, so its value is the grouped source that
        /// InitMenuItems assigns from the constructor.
        /// </summary>
        public ObservableCollection<GroupMenuItem> ItemsMenuGroupedByCategory
        {
            get { return _menuItemsGroupedByCategory; }
        }
        #endregion
        public MenuViewModel()
        {
            // InitMenuItems then replaces this collection through the field, so only this
            // assignment raises a MenuItems notification.
            MenuItems = new ObservableCollection<MenuItem>();

            // Any failure while building the menu is swallowed, and the menu keeps whatever was
            // built before the failure.
            try
            {
                InitMenuItems();
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// A new Command is created on each read of this property, and it passes the tapped
        /// MenuItem to OnSelectMenuItem.
        /// </summary>
        public ICommand MenuItemSelectedCommand => new Command<MenuItem>(OnSelectMenuItem);

        /// <summary>
        /// Both view hooks finish at once and do nothing beyond satisfying IHandleViewAppearing and
        /// IHandleViewDisappearing.
        /// </summary>
        public Task OnViewAppearingAsync(VisualElement view)
        {
		    return Task.FromResult(true);
        }
        public Task OnViewDisappearingAsync(VisualElement view)
        {
            return Task.FromResult(true);
        }

        void InitMenuItems()
        {
            _menuItemsGroupedByCategory = new ObservableCollection<GroupMenuItem>
            {
                new GroupMenuItem
                {
                    // Each category's Id matches its index into _categoriesColors, so category 0
                    // takes "#921243" and category 1 takes "#B31250".
                    Id = 0,
                    Name = AppResources.StringCategoryInfo,
                    BackgroundColor = Color.FromHex(_categoriesColors[0]),
                    ItemsList = new List<MenuItem>
                    {
                        new MenuItem {
                            Title = AppResources.PageTitlePerfil,
                            MenuItemType = MenuItemType.General,
                            ViewModelType = typeof(PaginaEnBlancoViewModel),
                            IsEnabled = true,
                            IsNew = false,
                            Icon="\xEA22",
                            BackgroundImage = DashboardImagesList[6]
                        },
                    }
                },
                new GroupMenuItem
                {
                    Id = 1,
                    Name = AppResources.StringConfiguracion,
                    BackgroundColor = Color.FromHex(_categoriesColors[1]),
                    ItemsList = new List<MenuItem>
                    {
                        new MenuItem {
                            // OnSelectMenuItem runs this entry's AfterNavigationAction,
                            // RemoveUserCredentials, before it decides whether to open
                            // LoginViewModel.
                            Title = "Salir",
                            MenuItemType =MenuItemType.Logout,
                            ViewModelType = typeof (LoginViewModel),
                            IsEnabled = true,
                            Icon="\xE916",
                            AfterNavigationAction = RemoveUserCredentials,
                        },
                    }
                }
            };

            _groupMenu = new ObservableCollection<GroupMenu>();
            _menuItems = new ObservableCollection<MenuItem>();

            // Each category becomes one GroupMenu, and its items are also appended to the flat
            // list in category order, so both hold the profile item followed by the Salir item.
            foreach (var categoria in _menuItemsGroupedByCategory)
            {
                var group = new GroupMenu(categoria.Name.ToUpper());
                foreach (var itemMenu in categoria.ItemsList)
                {
                    _menuItems.Add(itemMenu);
                    group.Add(itemMenu);
                }

                _groupMenu.Add(group);
            }

        }

        /// <summary>
        /// Runs as async void, so the command does not await it.
        /// </summary>
        async void OnSelectMenuItem(MenuItem item)
        {
            // A non-logout item navigates only when it is enabled and has a target type, and it is
            // passed along as the navigation parameter.
            if (item.MenuItemType == MenuItemType.Logout)
            {
                // The confirmation is awaited; the login opens only once the answer SI has
                // cleared the stored token.
                if (item.AfterNavigationAction != null)
                    await item.AfterNavigationAction();

                if (string.IsNullOrEmpty(AppSettings.Token))
                    await navigationService.NavigateToAsync(item.ViewModelType, item);
            }
            else if (item.IsEnabled && item.ViewModelType != null)
                await navigationService.NavigateToAsync(item.ViewModelType, item);
        }


        /// <summary>
        /// Asks for confirmation and, on SI, calls AppSettings.RemoveData. On NO, or if the dialog
        /// throws, nothing is changed and the exception is swallowed, which leaves the token check
        /// in OnSelectMenuItem to decide.
        /// </summary>
        async Task RemoveUserCredentials()
        {
            try
            {
                var confirmacion = await dialogService.ShowConfirmAsync("Salir, desea continuar?", "Info", "SI", "NO");
                if (confirmacion)
                {
                    AppSettings.RemoveData(); 
                    await Task.Delay(100);
                }
            }
            catch (Exception ex)
            {
            }
        }
        /// <summary>
        /// Nine names at indices 0 to 8; DashboardImagesList[6] in InitMenuItems needs at least
        /// seven of them.
        /// </summary>
        static List<string> InitDashboardImagesList()
        {
            return new List<string>
            {
                "dashboard_thumbnail_0.jpg",
                "dashboard_thumbnail_1.jpg",
                "dashboard_thumbnail_2.jpg",
                "dashboard_thumbnail_3.jpg",
                "dashboard_thumbnail_4.jpg",
                "dashboard_thumbnail_5.jpg",
                "dashboard_thumbnail_6.jpg",
                "dashboard_thumbnail_7.jpg",
                "dashboard_thumbnail_8.jpg",

            };
        }


        /// <summary>
        /// InitMenuItems reads entries 0 and 1 by position, and Color.FromHex parses each string.
        /// </summary>
        static string[] _categoriesColors =
        {
            "#921243",
            "#B31250","#CD195E",  "#56329A","#6A40B9",
            "#7C4ECD","#525ABB","#5F7DD4","#7B96E5",
        };
    }
}
