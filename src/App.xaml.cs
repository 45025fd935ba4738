using Oferent.ViewModels;
using Oferent.Views;
using System.Windows;

namespace Oferent
{
    /// <summary>
    /// Start of the program. Arguments: -debug, then an agency id and an offer id, each optional.
    /// </summary>
    public partial class App : Application
    {
        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);

            int next = 0;
            bool isDebug = e.Args.Length > 0 && e.Args[0] == "-debug";
            if (isDebug)
                next++;
            string agencyId = e.Args.Length > next ? e.Args[next] : null;
            string offerId = e.Args.Length > next + 1 ? e.Args[next + 1] : null;

            MainVM vm = new MainVM(isDebug, agencyId, offerId);
            MainPage page = new MainPage();
            vm.Owner(page);
            page.Show();
        }
    }
}
