/*
 * Acts as the WPF view model for the main window, which edits a priced estimate. It holds the
 * loaded Estimate in a two-slot collection, swaps the editor, menu, tree and footer views, and
 * exposes the commands the views bind to. An estimate comes either from a PDF chosen on disk,
 * whose metadata carries the estimate XML in Base64, or from XML downloaded from URLs that an
 * agency descriptor supplies at startup. Both kinds are parsed on a BackgroundWorker, then either
 * installed as the current estimate or merged in as prices. After loading, SetOwners links
 * sections and items to their parents, and Recalculate rolls item amounts up into section,
 * VAT-group and estimate totals. Saving writes a PDF through PdfGenerator2 with a check code taken
 * from a hash of the estimate XML, and the static currentEstimate field is shared with VatData for
 * its rounding settings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;
using System.Xml.Serialization;
using System.IO;
using System.Globalization;
using System.Threading;
using Oferent.Print;
using System.Collections.ObjectModel;
using Oferent.Views;
using System.ComponentModel;
using iTextSharp.text;
using iTextSharp.text.pdf;
using Oferent.Models;
using System.Xml.Schema;
using Oferent.VIES;
using Oferent.Helpers;
using System.IO.IsolatedStorage;
using System.ComponentModel.DataAnnotations;
using Oferent.Localization;

namespace Oferent.ViewModels
{
    /// <summary>
    /// Raises change notifications through NotifyPropertyChanged from its Notyfication base. One
    /// instance is the DataContext of the main page (see Owner), of every editor that SetEditor
    /// creates and of the offerer data dialog, so all of these views bind straight to this object's
    /// properties and commands.
    /// </summary>
    public class MainVM : Notyfication
    {
        /// <summary>
        /// Static copy of the estimate last passed to SetEstimate. VatData reads its
        /// VATBidDecimalPlaces and VATRateDecimalPlaces when it formats rate names and rounds VAT,
        /// and the LoadPrices command checks it for null. Nothing in this class clears it, so it
        /// keeps pointing at the last estimate installed.
        /// </summary>
        public static Estimate currentEstimate = null;
        /// <summary>
        /// Set to false after an offer is opened or saved, and to true after prices are imported.
        /// OpenCommand reads it to decide whether to ask about saving before it replaces the offer.
        /// </summary>
        public bool IsOfferEdited = false;

        /// <summary>
        /// The running program version, compared by both DoWork handlers with each loaded
        /// estimate's MinimalExpediteVer and MaximalExpediteVer.
        /// </summary>
        decimal oferentVersion = decimal.Parse("2");
        public decimal OferentVersion { get { return oferentVersion; } }
        public static OferentLocalization localization = new OferentLocalization();
        private MainPage MainPage;
        public bool IsDebug = false;
        
        private const int busyDisplay = 1000;

        /// <summary>
        /// Format string for the agency descriptor request; the agency id given to the constructor
        /// fills its {0} slot.
        /// </summary>
        private const string MainAgencyServide = "http://agency-service.example/getAgencyUrl.php?id={0}";
        /// <summary>
        /// Both are filled from the downloaded Agency. OffersUrl is requested as it is, to get the
        /// list. OfferUrl is itself a format string whose {0} takes an offer id. If either one is
        /// empty, the online offers feature stays hidden and disabled.
        /// </summary>
        public string OffersUrl = null; 
        public string OfferUrl = null;
        /// <summary>
        /// Offer id passed in at startup. When it is set, the agency handler loads that offer at
        /// once and OnlineOffersVisibility collapses the list button.
        /// </summary>
        public string OfferId = null;
        private Boolean isBusy = false;

        #region constructor
        /// <summary>
        /// Leaves every URL null, so nothing is downloaded and the online offers command stays
        /// disabled.
        /// </summary>
        public MainVM()
        {
        }

        /// <summary>
        /// Starts the asynchronous agency lookup only when an agency id is given. The offer id is
        /// only stored here; it is loaded once the agency handler knows OfferUrl. Empty strings
        /// count as absent for both arguments.
        /// </summary>
        public MainVM(bool isDebug, string agencyId, string offerId)
        {
            IsDebug = isDebug;
            if (offerId != null && offerId.Length > 0)
                OfferId = offerId;

            if (agencyId != null && agencyId.Length > 0)
            {
                // Set before the download starts; wcAgency_DownloadStringCompleted clears it
                // again.
                IsBusy = true;

                WebClient wcAgency = new WebClient();
                wcAgency.DownloadStringCompleted += wcAgency_DownloadStringCompleted;
                wcAgency.DownloadStringAsync(new Uri(string.Format(MainAgencyServide, agencyId)));
            }
        }

        /// <summary>
        /// Turns the downloaded agency XML into the two URL templates. If the download itself
        /// fails, no message appears and the URLs stay null, so the online features stay hidden. A
        /// failure while parsing inside the try shows an error message instead.
        /// </summary>
        private void wcAgency_DownloadStringCompleted(object sender, DownloadStringCompletedEventArgs e)
        {
            // Cleared first, so that the offer requested at startup keeps it set while it loads.
            IsBusy = false;
            if (e.Error == null)
            {
                try
                {
                    string xml = e.Result;
                    // The string is written back into a stream for XmlSerializer to read.
                    // StreamWriter encodes it as UTF-8 by default, and the position is rewound to
                    // the start before deserializing.
                    MemoryStream ms = new MemoryStream();
                    StreamWriter sw = new StreamWriter(ms);
                    sw.Write(xml);
                    sw.Flush();
                    ms.Seek(0, SeekOrigin.Begin);
                    XmlSerializer ser = new XmlSerializer(typeof(Agency));
                    Agency agency = (Agency)ser.Deserialize(ms);
                    OffersUrl = agency.GetOffers;
                    OfferUrl = agency.GetOffer;
                    // Loaded only here, after OfferUrl is known, because LoadOfferFromUrl does
                    // nothing while OfferUrl is empty.
                    if (OfferId != null)
                        LoadOfferFromUrl(OfferId);
                    // Both the button visibility and the command's can-execute depend on the URLs
                    // just set, so bindings are told to query them again.
                    NotifyPropertyChanged("OnlineOffersVisibility");
                    OnlineOffers.RaiseCanExecuteChanged();
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Nie można odczytać oferty z serwera!");
                }
            }
        }

        /// <summary>
        /// Requests one offer by putting offerId into the {0} slot of the OfferUrl template. While
        /// OfferUrl is null or empty, the call is silently ignored and IsBusy keeps its current
        /// value.
        /// </summary>
        public void LoadOfferFromUrl(string offerId)
        {
            if (!String.IsNullOrEmpty(OfferUrl))
            {
                IsBusy = true;

                WebClient wcOffer = new WebClient();
                wcOffer.DownloadStringCompleted += wcOffer_DownloadStringCompleted;
                wcOffer.DownloadStringAsync(new Uri(string.Format(OfferUrl, offerId)));
            }
        }

        /// <summary>
        /// Hands the downloaded offer XML to the XML path of the background loader. On a download
        /// error or a stream failure it shows a message and clears IsBusy itself; on success the
        /// early return leaves that to the worker.
        /// </summary>
        private void wcOffer_DownloadStringCompleted(object sender, DownloadStringCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                try
                {
                    string xml = e.Result;

                    MemoryStream ms = new MemoryStream();
                    StreamWriter sw = new StreamWriter(ms);
                    sw.Write(xml);
                    sw.Flush();
                    ms.Seek(0, SeekOrigin.Begin);
                    // The offer XML opens as a new estimate (isOpen), not as a price import. The
                    // worker's completed handler clears IsBusy.
                    DeserializeAsync(ms, true, true);
                    return;
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Nie można odczytać oferty z serwera!");
                }
            }
            else
            {
                MessageBox.Show("Nie można odczytać oferty z serwera!");
            }
            IsBusy = false;
        }

        private void wc_DownloadStringCompleted(object sender, DownloadStringCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                try
                {
                    string xml = e.Result;

                    MemoryStream ms = new MemoryStream();
                    StreamWriter sw = new StreamWriter(ms);
                    sw.Write(xml);
                    sw.Flush();
                    ms.Seek(0, SeekOrigin.Begin);
                    XmlSerializer ser = new XmlSerializer(typeof(UrlOfferList));
                    UrlOfferList list = (UrlOfferList)ser.Deserialize(ms);

                    // A list whose Offers is null throws here and ends in the catch with the list
                    // error message.
                    foreach (UrlOfferList.Offer offer in list.Offers)
                    {
                        offer.MainVM = this;
                    }

                    OfferListWindow offertListWindow = new OfferListWindow();
                    OfferListWindowVM offertListWindowVM = new OfferListWindowVM();
                    offertListWindowVM.UrlOfferList = list;
                    offertListWindow.DataContext = offertListWindowVM;
                    // Show rather than ShowDialog, so the main window stays usable while the list
                    // is open.
                    offertListWindow.Show();
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Nie można odczytać listy ofert z serwera!");
                }
            }
            else
            {
                MessageBox.Show("Nie można odczytać listy ofert z serwera!");
            }
            IsBusy = false; 
        }
        #endregion

        #region Members
        /// <summary>
        /// Set to true before each long operation and back to false by the code that finishes it.
        /// For downloads and background loads, that is the completion handler, not the code that
        /// started the work.
        /// </summary>
        public Boolean IsBusy
        {
            get { return isBusy; }
            set
            {
                isBusy = (Boolean)value;
                NotifyPropertyChanged("IsBusy");
            }
        }
        /// <summary>
        /// After SetEstimate has run, this holds exactly two slots: index 0 is an OfferInfoModel
        /// wrapping the estimate, and index 1 is the Estimate itself. getEstimate and
        /// GiveMeThisEstimate read index 1, so this order must be kept.
        /// </summary>
        public ObservableCollection<Object> estimate;

        /// <summary>
        /// Replacing the whole collection also notifies CurrentEstimate, because that property is
        /// computed from slot 1. SetEstimate replaces the collection only on its first call; later
        /// calls swap the slots in place, which does not raise these notifications.
        /// </summary>
        public ObservableCollection<Object> Estimate
        {
            get
            {
                return estimate;
            }
            set
            {
                estimate = value;
                NotifyPropertyChanged("Estimate");
                NotifyPropertyChanged("CurrentEstimate");
            }
        }

        /// <summary>
        /// Installs an estimate as the current one. The first call creates the two placeholder
        /// slots; later calls overwrite them, so the collection instance stays the same. It also
        /// updates the static currentEstimate and the estimate's back reference, re-queries the
        /// commands that need an estimate, selects the offer info node and rebuilds the views.
        /// </summary>
        private void SetEstimate(Estimate estimate)
        {
            if (Estimate == null)
            {
                Estimate = new ObservableCollection<Object>();
                Estimate.Add(new Object());
                Estimate.Add(new Object());
            }
            // Slot 0 wraps the same instance that goes into slot 1, so both nodes refer to one
            // estimate object.
            Estimate[0] = new OfferInfoModel() { Estimate = estimate };
            Estimate[1] = estimate;
            currentEstimate = estimate;
            estimate.MainVM = this;
            // The CanExecute lambdas of these commands test CurrentEstimate != null, so they
            // become enabled once an estimate is present.
            Save.RaiseCanExecuteChanged();
            this.Print.RaiseCanExecuteChanged();
            this.Check.RaiseCanExecuteChanged();
            this.CheckSum.RaiseCanExecuteChanged();
            this.FillTax.RaiseCanExecuteChanged();
            // Setting SelectedNode runs SetEditor, which shows the OfferInfo editor; RefreshUI
            // then rebuilds that editor once more, along with the other views.
            this.SelectedNode = this.Estimate[0];
            RefreshUI();
        }

        /// <summary>
        /// Returns slot 1 as an Estimate. It returns null when there is no collection yet or the
        /// collection is too short, because those cases throw and are caught here. CurrentEstimate
        /// and most internal callers go through this method.
        /// </summary>
        private Estimate getEstimate()
        {
            try
            {
                return Estimate[1] as Estimate;
            }
            catch (Exception e)
            {
                return null;
            }
        }

        /// <summary>
        /// Public variant of getEstimate without the catch. Before the first SetEstimate the
        /// collection is null, so this call throws.
        /// </summary>
        public Estimate GiveMeThisEstimate()
        {
            return Estimate[1] as Estimate;
        }

        /// <summary>
        /// Reads the static estimate, so it follows SetEstimate rather than slot 1. Returns false
        /// while no estimate has been installed.
        /// </summary>
        public bool IsSettlement { get { if (currentEstimate != null) return currentEstimate.Settlement; else return false; } }
        /// <summary>
        /// Computed on every read; the private setter discards any value. Change notifications for
        /// it come from the Estimate setter and from GenerateOfferCommand.
        /// </summary>
        public Estimate CurrentEstimate
        {
            get { return getEstimate(); }
            private set { }
        }

        private Object selectedNode;
        /// <summary>
        /// Each assignment builds a fresh editor through SetEditor, even when the same node is set
        /// again. This property raises no change notification of its own.
        /// </summary>
        public Object SelectedNode
        {
            get { return selectedNode; }
            set
            {
                selectedNode = value;
                SetEditor((Object)value);
            }
        }

        //components
        public OferentLocalization LocalizationResource
        {
            get
            {
                return localization;
            }

            // Assigning a new OferentLocalization, as RefreshUI does after a culture change, makes
            // bindings on LocalizationResource read their texts again. The backing field is
            // static, so every MainVM shares the same value.
            set
            {
                localization = value;
                NotifyPropertyChanged("LocalizationResource");
            }
        }

        private UserControl menu;
        /// <summary>
        /// Each view property creates its control lazily on first read and raises a notification
        /// when assigned. RefreshUI assigns new instances so the controls are rebuilt, for example
        /// under a newly selected UI culture.
        /// </summary>
        public UserControl Menu
        {
            get
            {
                if (menu == null) menu = new Views.Menu();
                return menu;
            }
            set
            {
                menu = value;
                NotifyPropertyChanged("Menu");
            }
        }

        private UserControl tree;
        public UserControl Tree
        {
            get
            {
                if (tree == null)
                {
                    tree = new Views.TreeControll();
                }
                return tree;
            }
            set
            {
                tree = value;
                NotifyPropertyChanged("Tree");
            }
        }

        private UserControl editor;
        /// <summary>
        /// Starts as a StartEditor; after that, SetEditor replaces it with a control that fits the
        /// selected node.
        /// </summary>
        public UserControl Editor
        {
            get
            {
                if (editor == null)
                    editor = new Views.StartEditor();
                return editor;
            }
            set
            {
                editor = value;
                NotifyPropertyChanged("Editor");
            }
        }

        private UserControl footer;
        public UserControl Footer
        {
            get
            {
                if (footer == null) footer = new Views.Footer();
                return footer;
            }
            set
            {
                footer = value;
                NotifyPropertyChanged("Footer");
            }
        }

        private UserControl bussy;
        public UserControl Bussy
        {
            get
            {
                if (bussy == null) bussy = new Views.Bussy();
                return bussy;
            }
            set
            {
                bussy = value;
                NotifyPropertyChanged("Bussy");
            }
        }
        #endregion

        #region Functions

        /// <summary>
        /// Picks the editor control from the runtime type of the node: Estimate, EstimateSection or
        /// OfferInfoModel. Anything else, including null, falls back to the start screen. Every
        /// editor gets this view model as its DataContext rather than the node itself.
        /// </summary>
        protected void SetEditor(Object context)
        {
            if (context is Estimate)
            {
                EstimateEditor editor = new EstimateEditor();
                editor.DataContext = this;
                Editor = editor;
            }
            else if (context is EstimateSection)
            {
                EstimateSectionEditor editor = new EstimateSectionEditor();
                editor.DataContext = this;
                Editor = editor;
            }
            else if (context is OfferInfoModel)
            {
                OfferInfo info = new OfferInfo();
                info.DataContext = this;
                Editor = info;
            }
            else
            {
                Editor = new Views.StartEditor();
            }
        }
        #endregion

        #region Commands

        private DelegateCommand help;
        public DelegateCommand Help
        {
            get
            {
                if (help == null)
                    help = new DelegateCommand(HelpCommand, AlwaysCanExecute);

                return help;
            }
        }
        /// <summary>
        /// Opens the bundled PDF manual by a path relative to the current working directory, using
        /// the shell's default program. Any failure, such as a missing file or no program
        /// registered for PDF, is shown in a message box.
        /// </summary>
        private void HelpCommand(Object parameter)
        {
            try
            {
                System.Diagnostics.Process.Start("Resources\\InstrukcjaOferent.pdf");
            }
            catch (Exception e) { MessageBox.Show(e.Message); }
        }

        private DelegateCommand about;
        public DelegateCommand About
        {
            get
            {
                if (about == null)
                    about = new DelegateCommand(AboutCommand, AlwaysCanExecute);

                return about;
            }
        }
        /// <summary>
        /// Clearing the selection makes SetEditor fall back to the StartEditor.
        /// </summary>
        private void AboutCommand(Object parameter)
        {
            SelectedNode = null;
        }

        private DelegateCommand pl;
        public DelegateCommand PL
        {
            get
            {
                if (pl == null)
                    pl = new DelegateCommand(PLCommand, AlwaysCanExecute);

                return pl;
            }
        }
        private void PLCommand(Object parameter)
        {
            ChangeCulture("pl-PL");
        }


        private DelegateCommand en;
        public DelegateCommand EN
        {
            get
            {
                if (en == null)
                    en = new DelegateCommand(ENCommand, AlwaysCanExecute);

                return en;
            }
        }
        private void ENCommand(Object parameter)
        {
            ChangeCulture("en-GB");
        }

        /// <summary>
        /// Changes only the UI culture of the current thread, which drives resource lookup;
        /// CurrentCulture, which formats numbers and dates, is left as it is. RefreshUI then
        /// rebuilds the localized views under the new culture.
        /// </summary>
        private void ChangeCulture(string culture)
        {
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(culture);
            RefreshUI();
        }

        /// <summary>
        /// Recreates the localization object and every view control so that the bindings read
        /// current texts. SetEditor runs with the existing SelectedNode, so the kind of editor that
        /// was open is kept.
        /// </summary>
        private void RefreshUI()
        {
            this.LocalizationResource = new OferentLocalization();
            SetEditor(SelectedNode);
            Footer = new Footer();
            Menu = new Views.Menu();
            var tree = new Views.TreeControll();
            tree.Loaded += new RoutedEventHandler(tree_Loaded);
            Tree = tree;
            Bussy = new Bussy();
        }

        void tree_Loaded(object sender, RoutedEventArgs e)
        {
        }

        private DelegateCommand open;
        public DelegateCommand Open
        {
            get
            {
                if (open == null)
                    open = new DelegateCommand(OpenCommand, AlwaysCanExecute);

                return open;
            }
        }
        /// <summary>
        /// With no unsaved changes it goes straight to the file dialog. Otherwise it asks a
        /// yes/no/cancel question. No opens a file without saving. Yes only runs the save flow
        /// through SaveCommand and does not show the open dialog afterwards. No Cancel command is
        /// assigned here.
        /// </summary>
        private void OpenCommand(Object parameter)
        {
            try
            {
                if (!IsOfferEdited)
                {
                    this.OpenExecute(parameter, true);
                }
                else
                {
                    var dataContext = new QuestionWindowVM();
                    dataContext.QuestionText = OferentLocalization.OpenWhenUnsavedQuestion;
                    dataContext.No = new DelegateCommand((x) =>
                    {
                        OpenExecute(x, true);
                    }, AlwaysCanExecute);
                    dataContext.Yes = new DelegateCommand((x) =>
                    {
                        SaveCommand(x);
                    }, AlwaysCanExecute);
                    QuestionWindowYesNoCancel qw = new QuestionWindowYesNoCancel();
                    qw.DataContext = dataContext;
                    qw.ShowDialog();
                }
            }
            catch (Exception e)
            {
                MessageBox.Show("Error: " + e.Message + " Stack Trace: " + e.StackTrace, "OpenCommand error !", MessageBoxButton.OK);
            }
        }
        /// <summary>
        /// Shared by opening and price import. With isOpen true, the loaded estimate goes to
        /// loadFileWorker_RunWorkerCompleted; with false, it goes to the import handler. Only PDF
        /// files are offered, and the PDF parser of DeserializeAsync is always used. A cancelled
        /// dialog clears IsBusy.
        /// </summary>
        private void OpenExecute(Object parameter, bool isOpen)
        {
            try
            {
                var dialog = new Microsoft.Win32.OpenFileDialog()
                {
                    Filter = "Pdf (*.pdf)|*.pdf",
                    FilterIndex = 1
                };
                var result = dialog.ShowDialog();
                if (result == true)
                {
                    IsBusy = true;
                    Stream fs = dialog.OpenFile();
                    // The stream from the dialog is handed to the worker, read and closed there.
                    DeserializeAsync(fs, false, isOpen);
                }
                else
                {
                    IsBusy = false;
                }
            }
            catch (Exception e)
            {
                MessageBox.Show("Error: " + e.Message + " Stack Trace: " + e.StackTrace, "Could not load the file !", MessageBoxButton.OK);
            }
        }

        #region async
        /// <summary>
        /// Runs the parse on a BackgroundWorker. The two flags are independent: isXml picks the
        /// parser (raw Estimate XML, or a PDF with the XML embedded), and isOpen picks what happens
        /// to the result. The DoWork handlers set e.Result to either an Estimate or an anonymous
        /// object carrying an ErrorCode.
        /// </summary>
        private void DeserializeAsync(Stream stream, bool isXml, bool isOpen)
        {
            var loadFileWorker = new BackgroundWorker();
            if (isXml)
                loadFileWorker.DoWork += loadFileWorker_DoWorkXml;
            else
                loadFileWorker.DoWork += loadFileWorker_DoWork;
            if (isOpen)
                loadFileWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(loadFileWorker_RunWorkerCompleted);
            else
                loadFileWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(loadFileWorker_RunWorkerCompleted_Import);
            // The stream becomes the worker's argument and is read back as e.Argument. Started
            // from the UI thread, the worker raises RunWorkerCompleted back on that thread, so the
            // completion handlers may touch windows and bound collections.
            loadFileWorker.RunWorkerAsync(stream);
        }

        /// <summary>
        /// Installs a successfully read estimate as a fresh, unedited offer. SetOwners has to
        /// follow SetEstimate, because it reads the estimate back from slot 1, links sections and
        /// items to their parents and recalculates totals. Errors are anonymous objects, so they
        /// are read through dynamic. An ErrorCode other than the two handled leaves the info
        /// window's texts as they were.
        /// </summary>
        private void loadFileWorker_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            if (e.Result is Estimate)
            {
                Estimate e1 = e.Result as Estimate;
                SetEstimate(e1);
                IsOfferEdited = false;
                SetOwners();
                RefreshUI();
                // Shows the editor for slot 0 again after RefreshUI, without changing
                // SelectedNode, which SetEstimate already set to that node.
                SetEditor(this.Estimate[0]);
                IsBusy = false;
            }
            else
            {
                dynamic error = e.Result;
                InfoWindow info = new InfoWindow();
                switch ((OferentErrorEnum)error.ErrorCode)
                {
                    case OferentErrorEnum.VersionError:
                        info.TextLinte_1.Text = OferentLocalization.VersionError;
                        info.TextLinte_2.Text = OferentLocalization.FileNotLoaded;
                        break;
                    case OferentErrorEnum.InvalidFileFormat:
                        info.TextLinte_1.Text = OferentLocalization.FileLoadError;
                        info.TextLinte_2.Text = "";
                        break;
                }
                info.ShowDialog();
                IsBusy = false;
            }
        }

        /// <summary>
        /// Merges prices from the read estimate into the one already open, keeping the open
        /// estimate's structure. UpdateEstimate throws OferentError when the agency, project or
        /// settlement differ, or when the import has no prices at all. Each code gets its own
        /// message, and nothing is changed. On success the same estimate is installed again to
        /// refresh totals and views, and the offer is marked edited because the merged prices are
        /// not saved yet.
        /// </summary>
        private void loadFileWorker_RunWorkerCompleted_Import(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            if (e.Result is Estimate)
            {
                Estimate e1 = e.Result as Estimate;
                // Read before the merge. The LoadPrices command that leads here is enabled only
                // while the static currentEstimate is set.
                Estimate currentOffer = getEstimate();
                try
                {
                    UpdateEstimate(currentOffer, e1);
                }
                catch (OferentError err)
                {
                    InfoWindow info = new InfoWindow();
                    switch (err.Code)
                    {
                        case OferentErrorEnum.AgencyNotEqual:
                            info.TextLinte_1.Text = OferentLocalization.DifferentAgency;
                            info.TextLinte_2.Text = OferentLocalization.CouldNotImportBid;
                            break;
                        case OferentErrorEnum.ProjectNotEqual:
                            info.TextLinte_1.Text = OferentLocalization.DifferentProject;
                            info.TextLinte_2.Text = OferentLocalization.CouldNotImportBid;
                            break;
                        case OferentErrorEnum.SettlementNotEqual:
                            info.TextLinte_1.Text = OferentLocalization.DifferentSettlement;
                            info.TextLinte_2.Text = OferentLocalization.CouldNotImportBid;
                            break;
                        case OferentErrorEnum.EmptyEstimate:
                            info.TextLinte_1.Text = OferentLocalization.EmptyImportedOffer;
                            info.TextLinte_2.Text = OferentLocalization.CouldNotImportBid;
                            break;
                    }
                    info.ShowDialog();
                    IsBusy = false;
                    return;
                }
                SetEstimate(currentOffer);
                IsOfferEdited = true;
                SetOwners();
                RefreshUI();
                SetEditor(this.Estimate[0]);
                IsBusy = false;
            }
            else
            {
                dynamic error = e.Result;
                InfoWindow info = new InfoWindow();
                switch ((OferentErrorEnum)error.ErrorCode)
                {
                    case OferentErrorEnum.VersionError:
                        info.TextLinte_1.Text = OferentLocalization.VersionError;
                        info.TextLinte_2.Text = OferentLocalization.FileNotLoaded;
                        break;
                    case OferentErrorEnum.InvalidFileFormat:
                        info.TextLinte_1.Text = OferentLocalization.FileLoadError;
                        info.TextLinte_2.Text = OferentLocalization.ImportFailed;
                        break;
                }
                info.ShowDialog();
                IsBusy = false;
            }
        }

        /// <summary>
        /// Reads an estimate embedded in a PDF. The document info dictionary must hold an OfferData
        /// entry with Base64-encoded Estimate XML. A missing entry, invalid Base64, invalid XML or
        /// a file that is not a PDF all end in the catch and are reported as InvalidFileFormat.
        /// </summary>
        private void loadFileWorker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            var file = e.Argument as Stream;
            XmlSerializer serializer = new XmlSerializer(typeof(Estimate));
            Estimate estimate = null;
            try
            {
                // The file from the dialog and the reader are closed once the estimate is read.
                using (file)
                using (Document document = new Document())
                using (PdfReader reader = new PdfReader(file))
                {
                    IDictionary<string, string> info = reader.Info;
                    string codeWO = info["CodeWO"];
                    MemoryStream ms = new MemoryStream(Convert.FromBase64String(info["OfferData"]));
                    estimate = (Estimate)serializer.Deserialize(ms);
                    // Rejects the file when this program is older than MinimalExpediteVer, or
                    // newer than a MaximalExpediteVer that is not zero; zero means there is no
                    // upper limit. With OferentVersion 2: Min 1 with Max 0 passes, Min 3 fails,
                    // and Min 1 with Max 1.5 fails.
                    if (estimate.MinimalExpediteVer > OferentVersion ||
                        (estimate.MaximalExpediteVer != decimal.Zero && estimate.MaximalExpediteVer < OferentVersion))
                    {
                        // Returning from inside the using blocks still closes the reader and the
                        // file before the worker completes.
                        e.Result = new
                            {
                                ErrorCode = OferentErrorEnum.VersionError
                            };
                        return;
                    }
                }
            }
            catch (Exception error)
            {
                e.Result = new
                    {
                        ErrorCode = OferentErrorEnum.InvalidFileFormat
                    };
                return;
            }
            e.Result = estimate;
        }

        /// <summary>
        /// Applies the same version rule as the PDF path, but here the stream is the Estimate XML
        /// itself. The error objects also carry Version and ErrorMessage texts; the completion
        /// handlers read only ErrorCode.
        /// </summary>
        private void loadFileWorker_DoWorkXml(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            var file = e.Argument as Stream;
            XmlSerializer serializer = new XmlSerializer(typeof(Estimate));
            Estimate estimate = null;
            try
            {
                estimate = (Estimate)serializer.Deserialize(file);
                if (estimate.MinimalExpediteVer > OferentVersion ||
                    (estimate.MaximalExpediteVer != decimal.Zero && estimate.MaximalExpediteVer < OferentVersion))
                {
                    e.Result = new
                    {
                        ErrorCode = OferentErrorEnum.VersionError,
                        Version = OferentLocalization.VersionError,
                        ErrorMessage = OferentLocalization.FileNotLoaded
                    };
                    return;
                }
            }
            catch (Exception error)
            {
                e.Result = new
                {
                    ErrorCode = OferentErrorEnum.InvalidFileFormat,
                    Version = OferentLocalization.FileLoadError,
                    ErrorMessage = error.Message
                };
                return;
            }
            e.Result = estimate;
        }

        /// <summary>
        /// Every check runs before any change, so a rejected import leaves the current offer
        /// untouched. Agency, ProjectId and Settlement must be equal. Then at least one imported
        /// section, at any depth, must carry a VAT string or a net price; an import with no
        /// sections at all counts as empty. Only after that are prices copied, starting from the
        /// current offer's top-level sections.
        /// </summary>
        private void UpdateEstimate(Estimate currentOffer, Estimate importedOffer)
        {
            int itemCount = 0;
            if (currentOffer.Agency != importedOffer.Agency)
                throw new OferentError(OferentErrorEnum.AgencyNotEqual);
            if (currentOffer.ProjectId != importedOffer.ProjectId)
                throw new OferentError(OferentErrorEnum.ProjectNotEqual);
            if (currentOffer.Settlement != importedOffer.Settlement)
                throw new OferentError(OferentErrorEnum.SettlementNotEqual);
            bool isEmpty = true;
            foreach (EstimateSection section in importedOffer.EstimateSections)
            {
                if (!isSectionEmpty(section))
                {
                    isEmpty = false;
                    break;
                }
            }
            if (isEmpty)
                throw new OferentError(OferentErrorEnum.EmptyEstimate);

            foreach (EstimateSection section in currentOffer.EstimateSections)
            {
                itemCount += UpdateSection(section, importedOffer.EstimateSections);
            }
        }

        /// <summary>
        /// Searches the whole imported tree depth first, a parent before its subsections, for the
        /// first section with the same SectionName and Description. Returns null when none matches.
        /// Callers always pass the imported root list, so a current section may match an imported
        /// one at a different depth.
        /// </summary>
        private EstimateSection FindSection(EstimateSection section, ObservableCollection<EstimateSection> source)
        {
            EstimateSection retVal = null;
            foreach (EstimateSection s in source)
            {
                if (s.SectionName == section.SectionName && s.Description == section.Description)
                {
                    retVal = s;
                    break;
                }
                else
                {
                    retVal = FindSection(section, s.EstimateSections);
                    if (retVal != null)
                        break;
                }
            }
            return retVal;
        }

        /// <summary>
        /// Copies VATString, VATPercentage and NetUnitPrice from imported items to the current
        /// items of the matched section, and returns how many were copied, counting all
        /// subsections. An item matches only when all seven compared fields are equal, and only the
        /// first matching imported item is used. Items without a match keep their values.
        /// Subsections are processed even when this section had no match, and each one searches the
        /// full imported root list again.
        /// </summary>
        private int UpdateSection(EstimateSection section, ObservableCollection<EstimateSection> source)
        {
            int retVal = 0;
            EstimateSection importedSection = FindSection(section, source);
            if (importedSection != null)
            {
                foreach (EstimateItem item in section.EstimateItems)
                {
                    foreach (EstimateItem importedItem in importedSection.EstimateItems)
                    {
                        if (importedItem.ItemID == item.ItemID &&
                            importedItem.ItemNo == item.ItemNo &&
                            importedItem.SpecificationNo == item.SpecificationNo &&
                            importedItem.Description == item.Description &&
                            importedItem.SupplementalDescription == item.SupplementalDescription &&
                            importedItem.Quantity == item.Quantity &&
                            importedItem.Units == item.Units)
                        {
                            item.VATString = importedItem.VATString;
                            item.VATPercentage = importedItem.VATPercentage;
                            item.NetUnitPrice = importedItem.NetUnitPrice;
                            retVal++;
                            break;
                        }
                    }
                }
            }
            foreach (EstimateSection sect in section.EstimateSections)
            {
                retVal += UpdateSection(sect, source);
            }
            return retVal;
        }

        /// <summary>
        /// A section is empty only if none of its own items and none of the items below it has a
        /// non-empty VATString or a non-null NetUnitPrice. A section with no items and no
        /// subsections is empty.
        /// </summary>
        private bool isSectionEmpty(EstimateSection section)
        {
            foreach (EstimateItem item in section.EstimateItems)
            {
                if (!string.IsNullOrEmpty(item.VATString) || item.NetUnitPrice != null)
                    return false;
            }
            foreach (EstimateSection subSect in section.EstimateSections)
            {
                if (!isSectionEmpty(subSect))
                    return false;
            }
            return true;
        }
        #endregion

        private DelegateCommand save;
        public DelegateCommand Save
        {
            get
            {
                if (save == null)
                    save = new DelegateCommand(SaveCommand, (x) => { return CurrentEstimate != null; });

                return save;
            }
        }
        /// <summary>
        /// Recomputes totals and copies the current offerer data into the estimate before asking,
        /// so the check code in the question is taken from the estimate as it will be saved. The
        /// two branches differ only in their text: a warning when the offerer data or the estimate
        /// are invalid, an info message otherwise. In both, Yes continues with SaveExecute.
        /// </summary>
        private void SaveCommand(Object parameter)
        {
            Recalculate();
            UpdateOffererData();
            if (!OffererData.IsValidObject() || !getEstimate().IsValid)
            {
                var dataContext = new QuestionWindowVM();
                // The localized question receives the check code as its format argument. Each
                // GetCheckSum call also appends a line to the check-code log.
                dataContext.QuestionText = string.Format(OferentLocalization.SaveQuestion, GetCheckSum());
                dataContext.Yes = new DelegateCommand(this.SaveExecute, AlwaysCanExecute);

                QuestionWindow qw = new QuestionWindow();
                qw.DataContext = dataContext;
                qw.ShowDialog();
            }
            else
            {
                var dataContext = new QuestionWindowVM();
                dataContext.QuestionText = string.Format(OferentLocalization.SaveInfo, GetCheckSum());
                dataContext.Yes = new DelegateCommand(this.SaveExecute, AlwaysCanExecute);

                QuestionWindow qw = new QuestionWindow();
                qw.DataContext = dataContext;
                qw.ShowDialog();
            }
        }

        /// <summary>
        /// Writes the PDF to the chosen file, with IsBusy set while it works. The finally block
        /// clears IsBusy on every path, including the early return after a generator failure and a
        /// cancelled dialog. Exceptions from the dialog, the file or the generator are shown with
        /// their message.
        /// </summary>
        private void SaveExecute(Object parameter)
        {
            try
            {
                var dialog = new Microsoft.Win32.SaveFileDialog()
                {
                    DefaultExt = "ofe",
                    Filter = "PDF files (*.pdf)|*.pdf",
                    FilterIndex = 1
                };
                var result = dialog.ShowDialog();
                if (result == true)
                {
                    IsBusy = true;

                    using (Stream fs = dialog.OpenFile())
                    {
                        PdfGenerator2 gen = new PdfGenerator2();
                        // A null check code is passed here, unlike SaveGeneratedOfferExecute,
                        // which passes the computed one. PdfGenerator2 reports failure through a
                        // non-null result; the offer then stays edited.
                        if (gen.GeneratePdf(getEstimate(), null, Convert.ToBase64String(GetOffer()), this, fs) != null)
                        {
                            InfoWindow info = new InfoWindow();
                            info.TextLinte_1.Text = OferentLocalization.FileSaveError;
                            info.ShowDialog();
                            return;
                        }
                        fs.Close();
                    }
                    // The offer is marked saved only once the PDF is written.
                    IsOfferEdited = false;
                    InfoWindow end = new InfoWindow();
                    end.TextLinte_1.Text = OferentLocalization.FileSaved;
                    end.ShowDialog();
                }
            }
            catch (Exception e)
            {
                MessageBox.Show("Error: " + e.Message, "Could not save the file !", MessageBoxButton.OK);
            }
            finally
            {
                IsBusy = false;
            }
        }

        #region Save Offer
        /// <summary>
        /// Serializes CurrentEstimate with XmlSerializer and decodes the bytes as UTF-8. This
        /// serialization is separate from Estimate.toXML, which GetOffer and the check code use.
        /// </summary>
        private string GetOfferString()
        {
            using (MemoryStream ms = new MemoryStream())
            {
                XmlSerializer ser = new XmlSerializer(typeof(Estimate));
                ser.Serialize(ms, CurrentEstimate);
                string xml = Encoding.UTF8.GetString(ms.ToArray(), 0, ms.ToArray().Length);
                return xml;
            }
        }

        /// <summary>
        /// Returns the estimate XML as the estimate produces it. Both save paths Base64-encode
        /// these bytes for PdfGenerator2, and the PDF loader expects Base64 Estimate XML in the
        /// OfferData info entry.
        /// </summary>
        private byte[] GetOffer()
        {
            return CurrentEstimate.toXML();
        }
        #endregion

        private DelegateCommand generate;
        public DelegateCommand Generate
        {
            get
            {
                if (generate == null)
                    generate = new DelegateCommand(GenerateCommand, (x) => { return CurrentEstimate != null; });

                return generate;
            }
        }
        private DelegateCommand saveGeneratedOffer;
        /// <summary>
        /// Always executable; GenerateCommand hands it to the GenerateWindow as its Yes command.
        /// </summary>
        public DelegateCommand SaveGeneratedOffer
        {
            get
            {
                if (saveGeneratedOffer == null)
                    saveGeneratedOffer = new DelegateCommand(this.SaveGeneratedOfferExecute, (x) => { return true; });

                return saveGeneratedOffer;
            }
        }

        private DelegateCommand loadPrices;
        public DelegateCommand LoadPrices
        {
            get
            {
                if (loadPrices == null)
                    loadPrices = new DelegateCommand(this.LoadPricesExecute, (x) => { return currentEstimate != null; });

                return loadPrices;
            }
        }
        /// <summary>
        /// Asks before importing. Yes opens the PDF dialog in import mode, so the chosen file's
        /// prices are merged into the open offer instead of replacing it. No does nothing.
        /// </summary>
        private void LoadPricesExecute(Object parameter)
        {
            var dataContext = new QuestionWindowVM();
            dataContext.QuestionText = OferentLocalization.LoadPricesQuestion;
            dataContext.No = new DelegateCommand((x) => {
                return;
            }, AlwaysCanExecute);
            dataContext.Yes = new DelegateCommand((x) => 
            {
                OpenExecute(x, false);
            }, AlwaysCanExecute);

            QuestionWindow qw = new QuestionWindow();
            qw.DataContext = dataContext;
            qw.ShowDialog();
        }

        private DelegateCommand fillTax;

        public DelegateCommand FillTax
        {
            get
            {
                if (fillTax == null)
                    fillTax = new DelegateCommand(FillTaxExecute, (x) => { return CurrentEstimate != null; });
                return fillTax;
            }
        }
        /// <summary>
        /// Opens the tax input dialog on the current estimate. Its Ok command only rebuilds the
        /// views through RefreshUI, and its Cancel command does nothing.
        /// </summary>
        private void FillTaxExecute(Object parameter)
        {
            var dataContext = new InputTaxVM();
            dataContext.TitleText = OferentLocalization.TaxInputTitle;
            dataContext.Ok = new DelegateCommand(InputTaxExecute, AlwaysCanExecute);
            dataContext.Cancel = new DelegateCommand(CancelTaxExecute, AlwaysCanExecute);
            TaxInputDialog taxInput = new TaxInputDialog();
            taxInput.DataContext = dataContext;
            taxInput.estimate = getEstimate();
            taxInput.ShowDialog();
        }
        private void InputTaxExecute(Object parameter)
        {

            RefreshUI();
        }

        private void CancelTaxExecute(Object parameter)
        {

        }
        /// <summary>
        /// Does the same preparation and asks the same question as SaveCommand, but in a
        /// GenerateWindow that gets this view model as MainModel and the SaveGeneratedOffer command
        /// as Yes.
        /// </summary>
        private void GenerateCommand(Object parameter)
        {
            Recalculate();
            UpdateOffererData();
            if (!OffererData.IsValidObject() || !getEstimate().IsValid)
            {
                var dataContext = new QuestionWindowVM();
                dataContext.QuestionText = string.Format(OferentLocalization.SaveQuestion, GetCheckSum());
                dataContext.MainModel = this;
                dataContext.Yes = SaveGeneratedOffer;
                GenerateWindow gw = new GenerateWindow();
                gw.DataContext = dataContext;
                gw.ShowDialog();
            }
            else
            {
                var dataContext = new QuestionWindowVM();
                dataContext.QuestionText = string.Format(OferentLocalization.SaveInfo, GetCheckSum());
                dataContext.MainModel = this;
                dataContext.Yes = SaveGeneratedOffer;
                GenerateWindow gw = new GenerateWindow();
                gw.DataContext = dataContext;
                gw.ShowDialog();
            }
        }
        /// <summary>
        /// Unlike SaveExecute, this passes the computed check code to PdfGenerator2. It copies the
        /// offerer data in once more just before computing the code, so the code is taken from the
        /// data being written. With no finally block, each failure path clears IsBusy itself, and a
        /// cancelled dialog never sets it. Any exception is reported only as a general save error.
        /// </summary>
        private void SaveGeneratedOfferExecute(Object parameter)
        {
            try
            {
                var dialog = new Microsoft.Win32.SaveFileDialog()
                {
                    DefaultExt = "Pdf",
                    Filter = "Pdf files (*.pdf)|*.pdf",
                    FilterIndex = 1
                };
                var result = dialog.ShowDialog();
                if (result == true)
                {
                    IsBusy = true;
                    using (Stream fs = dialog.OpenFile())
                    {
                        PdfGenerator2 gen = new PdfGenerator2();
                        UpdateOffererData();
                        // This GetCheckSum call appends one more log line, besides the one written
                        // for the question window.
                        string checkSum = GetCheckSum();
                        if (gen.GeneratePdf(getEstimate(), checkSum, Convert.ToBase64String(GetOffer()), this, fs) != null)
                        {
                            InfoWindow info = new InfoWindow();
                            info.TextLinte_1.Text = OferentLocalization.FileSaveError;
                            info.ShowDialog();
                            IsBusy = false;
                            return;
                        }
                    }
                    // Reached only after the using block has closed the file and the generator
                    // reported no failure.
                    IsOfferEdited = false;
                    InfoWindow end = new InfoWindow();
                    end.TextLinte_1.Text = OferentLocalization.FileSaved;
                    end.ShowDialog();
                    IsBusy = false;
                }
            }
            catch (Exception e)
            {
                InfoWindow info = new InfoWindow();
                info.TextLinte_1.Text = OferentLocalization.FileSaveError;
                info.ShowDialog();
                IsBusy = false;
            }
        }

        /// <summary>
        /// Returns true as soon as any of the eleven mapped fields differs between the estimate and
        /// the stored offerer data. The two models name the fields differently, for example
        /// NipNumber against NIP and ZipCode against PostalCode.
        /// </summary>
        private bool OffererDataModified(Estimate estimate, OffererDataModel offerer)
        {
            return CompareField(estimate.CompanyName, offerer.CompanyName) ||
                CompareField(estimate.NipNumber, offerer.NIP) ||
                CompareField(estimate.AddressLine1, offerer.Address) ||
                CompareField(estimate.City, offerer.City) ||
                CompareField(estimate.ZipCode, offerer.PostalCode) ||
                CompareField(estimate.Country, offerer.Country) ||
                CompareField(estimate.Phone, offerer.Telephone) ||
                CompareField(estimate.Fax, offerer.Fax) ||
                CompareField(estimate.Email, offerer.Email) ||
                CompareField(estimate.ContactPerson, offerer.ContactPerson) ||
                CompareField(estimate.BankAccountNumber, offerer.BankAccountNumber);
        }

        /// <summary>
        /// Copies the same eleven fields that OffererDataModified compares, in the other direction;
        /// the two field lists must be kept in step.
        /// </summary>
        private void FillInOffererData(Estimate estimate, OffererDataModel offerer)
        {
            estimate.CompanyName = offerer.CompanyName;
            estimate.NipNumber = offerer.NIP;
            estimate.AddressLine1 = offerer.Address;
            estimate.City = offerer.City;
            estimate.ZipCode = offerer.PostalCode;
            estimate.Country = offerer.Country;
            estimate.Phone = offerer.Telephone;
            estimate.Fax = offerer.Fax;
            estimate.Email = offerer.Email;
            estimate.ContactPerson = offerer.ContactPerson;
            estimate.BankAccountNumber = offerer.BankAccountNumber;
        }

        /// <summary>
        /// Writes the offerer data into the estimate and stamps LastBidModification only when
        /// something actually differs, so repeated saves with unchanged data keep the earlier
        /// timestamp.
        /// </summary>
        private void UpdateOffererData()
        {
            if (OffererDataModified(CurrentEstimate, OffererData))
            {
                FillInOffererData(CurrentEstimate, OffererData);
                CurrentEstimate.LastBidModification = DateTime.Now;
            }
        }

        /// <summary>
        /// Takes the hash of the estimate's toXML bytes. Each group of four hash bytes is added up,
        /// wrapped to one byte (arithmetic is unchecked by default) and written as two hex digits;
        /// the result is lowercased. Example: 0x10, 0x20, 0x30, 0x40 sum to 0xA0 and give a0, while
        /// 0xFF, 0x01, 0x00, 0x00 sum to 0x100 and give 00. A 16-byte hash yields eight characters,
        /// and bytes beyond a multiple of four are ignored.
        /// </summary>
        private string GetCheckSum()
        {
            byte[] hashData = MD5Core.GetHash(CurrentEstimate.toXML());
            string checkSum = "";
            for (int i = 0; i < hashData.Length / 4; i++)
            {
                string sum = ((byte)(hashData[i * 4] + hashData[i * 4 + 1] + hashData[i * 4 + 2] + hashData[i * 4 + 3])).ToString("X");
                // The X format drops leading zeros, so 0x0A would read A; the padding turns it
                // into 0A, keeping two digits per group.
                if (sum.Length == 1)
                {
                    sum = sum.Insert(0, "0");
                }
                checkSum += sum;
            }
            // FileMode.Append creates the log on first use and adds to its end after that. Each
            // call writes one timestamped line.
            using (IsolatedStorageFile store = IsolatedStorageFile.GetUserStoreForAssembly())
            using (IsolatedStorageFileStream s = store.OpenFile("oferent.log", FileMode.Append))
            {
                byte[] log = GetBytes("[" + DateTime.Now.ToString() + "] " + checkSum.ToLower() + "\n");
                s.Write(log, 0, log.Length);
                s.Close();
            }
            return checkSum.ToLower();
        }

        /// <summary>
        /// Copies the raw UTF-16 code units of the string, two bytes per char in memory order, so
        /// the log holds UTF-16 text rather than UTF-8. Example: A becomes 0x41 0x00 on a
        /// little-endian machine.
        /// </summary>
        private byte[] GetBytes(string str)
        {
            byte[] bytes = new byte[str.Length * sizeof(char)];
            System.Buffer.BlockCopy(str.ToCharArray(), 0, bytes, 0, bytes.Length);
            return bytes;
        }

        /// <summary>
        /// Returns true when the two values differ. Two nulls are equal; null against a value, or a
        /// value against null, differ; otherwise ordinal string equality decides, so case and
        /// spaces count. Example: Abc and abc differ, and so do null and an empty string.
        /// </summary>
        private bool CompareField(string destignation, string source)
        {
            return (destignation == null && source != null) || (destignation != null && !destignation.Equals(source));
        }
        /// <summary>
        /// Visible only when both URLs are known and no single offer was requested at startup.
        /// </summary>
        public Visibility OnlineOffersVisibility
        {
            get
            {
                if (String.IsNullOrEmpty(OffersUrl) || String.IsNullOrEmpty(OfferUrl) || !String.IsNullOrEmpty(OfferId))
                    return Visibility.Collapsed;
                else
                    return Visibility.Visible;
            }
        }
        private DelegateCommand onlineOffers;
        /// <summary>
        /// Enabled under the same URL condition, without the startup offer rule.
        /// wcAgency_DownloadStringCompleted re-queries it once the URLs arrive.
        /// </summary>
        public DelegateCommand OnlineOffers
        {
            get
            {
                if (onlineOffers == null)
                    onlineOffers = new DelegateCommand(OnlineOffersCommand, x => { return !String.IsNullOrEmpty(OffersUrl) && !String.IsNullOrEmpty(OfferUrl); });

                return onlineOffers;
            }
        }
        /// <summary>
        /// Fetches the offer list from OffersUrl as it stands. wc_DownloadStringCompleted shows the
        /// list and clears IsBusy.
        /// </summary>
        private void OnlineOffersCommand(Object parameter)
        {
            IsBusy = true;
            WebClient wc = new WebClient();
            wc.DownloadStringCompleted += wc_DownloadStringCompleted;
            wc.DownloadStringAsync(new Uri(this.OffersUrl));

        }

        /// <summary>
        /// Shows the debug-only controls when the instance was constructed with isDebug set to
        /// true.
        /// </summary>
        public Visibility IsDebugVisibility
        {
            get
            {
                if (IsDebug)
                    return Visibility.Visible;
                else
                    return Visibility.Collapsed;
            }
        }

        private DelegateCommand checkSum;
        public DelegateCommand CheckSum
        {
            get
            {
                if (checkSum == null)
                    checkSum = new DelegateCommand(CheckSumCommand, (x) => { return CurrentEstimate != null; });

                return checkSum;
            }
        }
        /// <summary>
        /// Shows diagnostic details of the check code: besides the short code, the full hash of the
        /// XmlSerializer output in uppercase hex, that output's bytes as decimal numbers, and its
        /// text. This hash covers the XmlSerializer bytes while the short code hashes toXML, so the
        /// two need not agree. IsBusy stays set while the modal window is open.
        /// </summary>
        private void CheckSumCommand(Object parameter)
        {
            IsBusy = true;
            string checkSum = GetCheckSum();
            MemoryStream ms = new MemoryStream();
            XmlSerializer ser = new XmlSerializer(typeof(Estimate));
            ser.Serialize(ms, CurrentEstimate);
            byte[] aux = MD5Core.GetHash(ms.ToArray());
            CheckCodeWindowVM dataContext = new CheckCodeWindowVM() { Code = checkSum, MD5 = "", StringBytes = "", StringText = Encoding.UTF8.GetString(ms.ToArray(), 0, ms.ToArray().Length) };
            // Writes each byte as two uppercase hex digits, padded as in GetCheckSum; for example
            // 0x05 gives 05.
            foreach (byte d in aux)
            {
                string newMd5Byte = d.ToString("X");
                if (newMd5Byte.Length == 1)
                {
                    newMd5Byte = newMd5Byte.Insert(0, "0");
                }
                dataContext.MD5 += newMd5Byte;
            }
            foreach (byte b in ms.ToArray())
            {
                dataContext.StringBytes += b.ToString() + " ";
            }
            CheckCodeWindow ccw = new CheckCodeWindow();
            ccw.DataContext = dataContext;
            ccw.ShowDialog();
            IsBusy = false;
        }

        private DelegateCommand generateOffer;
        public DelegateCommand GenerateOffer
        {
            get
            {
                if (generateOffer == null)
                    generateOffer = new DelegateCommand(GenerateOfferCommand, (x) => { return this.CurrentEstimate == null; });

                return generateOffer;
            }
        }
        /// <summary>
        /// Installs the built-in sample estimate the same way a loaded file is installed, then
        /// links owners and recalculates. CurrentEstimate is notified explicitly, because swapping
        /// the slots of an existing collection raises no property change for it.
        /// </summary>
        private void GenerateOfferCommand(Object parameter)
        {
            SetEstimate(this.generateTestOffer());
            SetOwners();
            GenerateOffer.RaiseCanExecuteChanged();
            NotifyPropertyChanged("CurrentEstimate");
        }

        /// <summary>
        /// Builds a fixed sample estimate. It has top-level sections 1 and 2, a second top-level
        /// section named 2 with a different description, and section 3 nested inside section 2.
        /// Amounts use the decimal(lo, mid, hi, negative, scale) constructor, so new
        /// decimal(9445813, 0, 0, false, 2) is 94458.13. MinimalExpediteVer 1 with
        /// MaximalExpediteVer 0 passes the version rule for version 2. The preset totals are
        /// overwritten by Recalculate when SetOwners runs.
        /// </summary>
        private Estimate generateTestOffer()
        {
            int defaultVat = 22;
            int test1 = 3;
            int test2 = 4;
            int test3 = 5;
            int test4 = 1;
            int test5 = 23;

            Estimate estimate = new Estimate()
            {
                EstimateId = "1",
                Agency = "GMRzeszow",
                ProjectId = "prezentacja_przet",
                ProjectDescription = "Budowa drogi GI kjlhk hkj hkjh kjhkj hkjh kjh kjh kjh kjh kjh kjh kjh kjh sakjdh sakjhd kjashd kasjhd kasjhdkajshd kasjhd kasjd kjasd j",
                Location = "",
                WorkType = "",
                Settlement = false,
                ProjectType = "Drogi",
                OrganizationalUnit = "MZDiZ",
                ProjectManager = "",
                ManagingOffice = "",
                PreparationDate = Convert.ToDateTime("2010-06-24 14:49:20"),
                DateAdvertised = "2010-06-14",
                LastModification = Convert.ToDateTime("2010-06-24 17:24:08"),
                BidsDueTime = Convert.ToDateTime("2010-06-23 10:00:00"),
                AwardingEntity = "Gmina Miasto Rzeszow",
                AwardingDivision = "MZD",
                LettingNumber = "ZP. 341 - 114/10",
                LettingLocation = "",
                Currency = "zł",
                CurrencyCode = "PLN",
                AppliedAddendumCount = 0,
                CheckCode = "9MCMQXjaKWpS3Hy0",
                MinimalExpediteVer = 1,
                MaximalExpediteVer = 0,
                QuantityRoundingLevel = 4,
                QuantityDecimalPlaces = 4,
                UsageRateDecimalPlaces = 3,
                PercentDecimalPlaces = 2,
                NetPriceDecimalPlaces = 2,
                VATRateDecimalPlaces = 2,
                ExtendedNetPriceDecimalPlaces = 3,
                NetBidDecimalPlaces = 1,
                VATBidDecimalPlaces = 2,
                GrossBidDecimalPlaces = 1,
                AllowNegativePrices = false,
                AllowZeroPrice = false,
                AppiaBidderID = "Testbud",
                CompanyName = "Testbud Sp. z o.o.",
                AddressLine1 = "ul. Przykładowa 5",
                AddressLine2 = "",
                ZipCode = "35-308",
                City = "Rzeszow",
                Country = "Polska",
                Phone = "123098763",
                Fax = "6789-03-223",
                Email = "biuro@testbud.example",
                ContactPerson = "Jan Testowy",
                BankAccountNumber = "11-1234-5678-2234-2233-3322",
                NipNumber = "",
                LastBidModification = Convert.ToDateTime("2010-06-24 14:49:20"),
                NetBidTotal = new decimal(9445813, 0, 0, false, 2),
                VATBidTotal = new decimal(2078079, 0, 0, false, 2),
                GrossBidTotal = new decimal(11523892, 0, 0, false, 2),
                BidComplete = 0,
                CRC = "1a2fb34d",
                CPV = "1,2,3",
                ObjectAddress = "Rzeszow 123"
            };

            // wypenilenie danych pierwszej sekcji
            EstimateSection section1 = new EstimateSection()
            {
                EstimateSectionId = "1",
                SectionName = "1",
                Description = "BUDOWA DROGI",
                SectionNetTotal = new decimal(6665900, 0, 0, false, 2)
            };

            // Added to the top-level list, so SetOwners gives it ParentEstimate but no
            // ParentSection.
            estimate.EstimateSections.Add(section1);

            // Has no net price and no VATString. SectionCalculate still adds its preset
            // ExtendedNetAmount, because totals are summed from that field, not from quantity
            // times price.
            EstimateItem item1 = new EstimateItem()
            {
                EstimateItemId = "1",
                ItemIndex = 1,
                ItemID = "ST 01.01.01.21",
                SpecificationNo = "SST 12.34.56.78",
                ItemNo = "12.34",
                Description = "Roboty pomiarowe przy liniowych robotach ziemnych - trasa dróg w terenie równinnym",
                SupplementalDescription = "Test suplemental SupplementalDescription SupplementalDescription",
                RequireSupplementalDescriptionFlag = false,
                Units = "km",
                VATPercentage = defaultVat,
                Quantity = new decimal(4567),
                NetUnitPrice = null,
                ExtendedNetAmount = new decimal(4567)
            };
            section1.EstimateItems.Add(item1);

            EstimateItem item2 = new EstimateItem()
            {
                EstimateItemId = "2",
                ItemIndex = 2,
                ItemID = "ST 04.04.01.24",
                SpecificationNo = "SST 04.04.01.24",
                ItemNo = "04.04",
                Description = "Podbudowa z kruszywa stabilizowanego mechanicznie grubości 20 cm",
                RequireSupplementalDescriptionFlag = false,
                Units = "m2",
                VATPercentage = defaultVat,
                Quantity = new decimal(23789),
                NetUnitPrice = new decimal(20, 0, 0, false, 1),
                ExtendedNetAmount = new decimal(475780, 0, 0, false, 1),
                IsEnabled = false
            };
            section1.EstimateItems.Add(item2);

            // Quantity 4838 at the test price 3 agrees with the preset ExtendedNetAmount 14514;
            // the int test values are assigned directly as prices.
            EstimateItem item3 = new EstimateItem()
            {
                EstimateItemId = "3",
                ItemIndex = 3,
                ItemID = "ST 05.03.13.13",
                SpecificationNo = "SST 05.03.13.13",
                Description = "Nawierzchnie z mieszanek SMA, warstwa ścieralna . Warstwa gr. 4 cm",
                RequireSupplementalDescriptionFlag = false,
                Units = "m2",
                VATPercentage = defaultVat,

                Quantity = new decimal(4838),
                NetUnitPrice = test1,
                ExtendedNetAmount = new decimal(14514)
            };
            section1.EstimateItems.Add(item3);

            // wypenilenie danych  drugiej sekcji
            EstimateSection section2 = new EstimateSection()
            {
                EstimateSectionId = "2",
                SectionName = "2",
                Description = "BUDOWA CHODNIKA",
                SectionNetTotal = new decimal(2779913, 0, 0, false, 2)
            };
            estimate.EstimateSections.Add(section2);

            EstimateItem item4 = new EstimateItem()
            {
                EstimateItemId = "4",
                ItemIndex = 4,
                ItemID = "ST 01.02.04.44",
                SpecificationNo = "SST 01.02.04.44",
                Description = "Rozebranie ław pod krawężniki, ławy z betonu",
                RequireSupplementalDescriptionFlag = false,
                Units = "km",
                VATPercentage = defaultVat,
                Quantity = new decimal(432532, 0, 0, false, 3),
                NetUnitPrice = test2,
                ExtendedNetAmount = new decimal(173013, 0, 0, false, 2)
            };
            section2.EstimateItems.Add(item4);

            EstimateItem item5 = new EstimateItem()
            {
                EstimateItemId = "5",
                ItemIndex = 5,
                ItemID = "ST 08.03.01.11",
                SpecificationNo = "SST 08.03.01.11",
                Description = "Podbudowa z kruszywa stabilizowanego mechanicznie grubości 20 cm",
                RequireSupplementalDescriptionFlag = false,
                Units = "m2",
                VATPercentage = defaultVat,
                Quantity = new decimal(23789),
                NetUnitPrice = new decimal(20, 0, 0, false, 1),
                ExtendedNetAmount = new decimal(475780, 0, 0, false, 1)
            };
            section2.EstimateItems.Add(item5);

            // Shares ItemID and ItemIndex with item3 but has a different Description, so price
            // matching on import, which compares Description, keeps the two apart.
            EstimateItem item6 = new EstimateItem()
            {
                EstimateItemId = "3",
                ItemIndex = 3,
                ItemID = "ST 05.03.13.13",
                SpecificationNo = "SST 05.03.13.13",
                Description = "Obrzeża betonowe, 20x6-cm na podsypce cementowo-piaskowej z wypełnieniem spoin piaskiem",
                RequireSupplementalDescriptionFlag = false,
                Units = "m2",
                VATPercentage = defaultVat,
                Quantity = new decimal(2425),
                NetUnitPrice = test3,
                ExtendedNetAmount = new decimal(1212500, 0, 0, false, 2)
            };
            section2.EstimateItems.Add(item6);

            //testowa sekcja

            EstimateSection section3 = new EstimateSection()
            {
                EstimateSectionId = "3",
                SectionName = "3",
                Description = "TESTOWA",
                SectionNetTotal = new decimal(4567)
            };
            // Nested under section 2, so SectionCalculate counts its items in section 2's
            // SectionSum but not in its SectionNetTotal.
            section2.EstimateSections.Add(section3);

            // The items that follow, up to itemSection3_18, share their id, index, ItemID and
            // Units and differ in Quantity. Quantity is one of the fields UpdateSection compares,
            // so on import each one matches only its own counterpart.
            EstimateItem itemSection3_1 = new EstimateItem()
            {
                EstimateItemId = "1",
                ItemIndex = 1,
                ItemID = "ST 01.01.01.21",
                Description = "Roboty pomiarowe przy liniowych robotach ziemnych - trasa dróg w terenie równinnym",               
                RequireSupplementalDescriptionFlag = false,
                Units = "km",
                VATPercentage = defaultVat,
                Quantity = new decimal(4567),
                NetUnitPrice = test4,
                ExtendedNetAmount = new decimal(4567)
            };
            section3.EstimateItems.Add(itemSection3_1);
            EstimateItem itemSection3_2 = new EstimateItem()
            {
                EstimateItemId = "1",
                ItemIndex = 1,
                ItemID = "ST 01.01.01.21",
                Description = "Roboty pomiarowe przy liniowych robotach ziemnych - trasa dróg w terenie równinnym",
                RequireSupplementalDescriptionFlag = false,
                Units = "km",
                VATPercentage = defaultVat,
                Quantity = new decimal(4568),
                NetUnitPrice = test4,
                ExtendedNetAmount = new decimal(4568)
            };
            section3.EstimateItems.Add(itemSection3_2);
            EstimateItem itemSection3_3 = new EstimateItem()
            {
                EstimateItemId = "1",
                ItemIndex = 1,
                ItemID = "ST 01.01.01.21",
                Description = "Roboty pomiarowe przy liniowych robotach ziemnych - trasa dróg w terenie równinnym",
                RequireSupplementalDescriptionFlag = false,
                Units = "km",
                VATPercentage = defaultVat,
                Quantity = new decimal(4569),
                NetUnitPrice = test4,
                ExtendedNetAmount = new decimal(4569)
            };
            section3.EstimateItems.Add(itemSection3_3);
            EstimateItem itemSection3_4 = new EstimateItem()
            {
                EstimateItemId = "1",
                ItemIndex = 1,
                ItemID = "ST 01.01.01.21",
                Description = "Roboty pomiarowe przy liniowych robotach ziemnych - trasa dróg w terenie równinnym",
                RequireSupplementalDescriptionFlag = false,
                Units = "km",
                VATPercentage = defaultVat,
                Quantity = new decimal(45610),
                NetUnitPrice = test4,
                ExtendedNetAmount = new decimal(45610)
            };
            section3.EstimateItems.Add(itemSection3_4);
            EstimateItem itemSection3_5 = new EstimateItem()
            {
                EstimateItemId = "1",
                ItemIndex = 1,
                ItemID = "ST 01.01.01.21",
                Description = "Roboty pomiarowe przy liniowych robotach ziemnych - trasa dróg w terenie równinnym",
                RequireSupplementalDescriptionFlag = false,
                Units = "km",
                VATPercentage = defaultVat,
                Quantity = new decimal(45611),
                NetUnitPrice = test4,
                ExtendedNetAmount = new decimal(45611)
            };
            section3.EstimateItems.Add(itemSection3_5);
            EstimateItem itemSection3_6 = new EstimateItem()
            {
                EstimateItemId = "1",
                ItemIndex = 1,
                ItemID = "ST 01.01.01.21",
                Description = "Roboty pomiarowe przy liniowych robotach ziemnych - trasa dróg w terenie równinnym",
                RequireSupplementalDescriptionFlag = false,
                Units = "km",
                VATPercentage = defaultVat,
                Quantity = new decimal(45612),
                NetUnitPrice = test4,
                ExtendedNetAmount = new decimal(45612)
            };
            section3.EstimateItems.Add(itemSection3_6);
            EstimateItem itemSection3_7 = new EstimateItem()
            {
                EstimateItemId = "1",
                ItemIndex = 1,
                ItemID = "ST 01.01.01.21",
                Description = "Roboty pomiarowe przy liniowych robotach ziemnych - trasa dróg w terenie równinnym",
                RequireSupplementalDescriptionFlag = false,
                Units = "km",
                VATPercentage = defaultVat,
                Quantity = new decimal(45613),
                NetUnitPrice = test4,
                ExtendedNetAmount = new decimal(45613)
            };
            section3.EstimateItems.Add(itemSection3_7);
            EstimateItem itemSection3_8 = new EstimateItem()
            {
                EstimateItemId = "1",
                ItemIndex = 1,
                ItemID = "ST 01.01.01.21",
                Description = "Roboty pomiarowe przy liniowych robotach ziemnych - trasa dróg w terenie równinnym",
                RequireSupplementalDescriptionFlag = false,
                Units = "km",
                VATPercentage = defaultVat,
                Quantity = new decimal(45614),
                NetUnitPrice = test4,
                ExtendedNetAmount = new decimal(45614)
            };
            section3.EstimateItems.Add(itemSection3_8);
            EstimateItem itemSection3_9 = new EstimateItem()
            {
                EstimateItemId = "1",
                ItemIndex = 1,
                ItemID = "ST 01.01.01.21",
                Description = "Roboty pomiarowe przy liniowych robotach ziemnych - trasa dróg w terenie równinnym",
                RequireSupplementalDescriptionFlag = false,
                Units = "km",
                VATPercentage = defaultVat,
                Quantity = new decimal(45615),
                NetUnitPrice = test4,
                ExtendedNetAmount = new decimal(45615)
            };
            section3.EstimateItems.Add(itemSection3_9);
            EstimateItem itemSection3_10 = new EstimateItem()
            {
                EstimateItemId = "1",
                ItemIndex = 1,
                ItemID = "ST 01.01.01.21",
                Description = "Roboty pomiarowe przy liniowych robotach ziemnych - trasa dróg w terenie równinnym",
                RequireSupplementalDescriptionFlag = false,
                Units = "km",
                VATPercentage = defaultVat,
                Quantity = new decimal(45616),
                NetUnitPrice = test4,
                ExtendedNetAmount = new decimal(45616)
            };
            section3.EstimateItems.Add(itemSection3_10);
            EstimateItem itemSection3_11 = new EstimateItem()
            {
                EstimateItemId = "1",
                ItemIndex = 1,
                ItemID = "ST 01.01.01.21",
                Description = "Roboty pomiarowe przy liniowych robotach ziemnych - trasa dróg w terenie równinnym",
                RequireSupplementalDescriptionFlag = false,
                Units = "km",
                VATPercentage = defaultVat,
                Quantity = new decimal(45617),
                NetUnitPrice = test4,
                ExtendedNetAmount = new decimal(45617)
            };
            section3.EstimateItems.Add(itemSection3_11);
            EstimateItem itemSection3_12 = new EstimateItem()
            {
                EstimateItemId = "1",
                ItemIndex = 1,
                ItemID = "ST 01.01.01.21",
                Description = "Roboty pomiarowe przy liniowych robotach ziemnych - trasa dróg w terenie równinnym",
                RequireSupplementalDescriptionFlag = false,
                Units = "km",
                VATPercentage = defaultVat,
                Quantity = new decimal(45618),
                NetUnitPrice = test4,
                ExtendedNetAmount = new decimal(45618)
            };
            section3.EstimateItems.Add(itemSection3_12);
            EstimateItem itemSection3_13 = new EstimateItem()
            {
                EstimateItemId = "1",
                ItemIndex = 1,
                ItemID = "ST 01.01.01.21",
                Description = "Roboty pomiarowe przy liniowych robotach ziemnych - trasa dróg w terenie równinnym",
                RequireSupplementalDescriptionFlag = false,
                Units = "km",
                VATPercentage = defaultVat,
                Quantity = new decimal(45619),
                NetUnitPrice = test4,
                ExtendedNetAmount = new decimal(45619)
            };
            section3.EstimateItems.Add(itemSection3_13);
            EstimateItem itemSection3_14 = new EstimateItem()
            {
                EstimateItemId = "1",
                ItemIndex = 1,
                ItemID = "ST 01.01.01.21",
                Description = "Roboty pomiarowe przy liniowych robotach ziemnych - trasa dróg w terenie równinnym",
                RequireSupplementalDescriptionFlag = false,
                Units = "km",
                VATPercentage = defaultVat,
                Quantity = new decimal(45620),
                NetUnitPrice = test4,
                ExtendedNetAmount = new decimal(45620)
            };
            section3.EstimateItems.Add(itemSection3_14);

            EstimateItem itemSection3_18 = new EstimateItem()
            {
                EstimateItemId = "1",
                ItemIndex = 1,
                ItemID = "ST 01.01.01.21",
                Description = "Roboty pomiarowe przy liniowych robotach ziemnych - trasa dróg w terenie równinnym" +
                              " trasa dróg w terenie równinnym trasa dróg w terenie równinnym trasa dróg w terenie równinnym trasa dróg w terenie równinnym" +
                              " Roboty pomiarowe przy liniowych robotach ziemnych - trasa dróg w terenie równinnym" +
                              " trasa dróg w terenie równinnym trasa dróg w terenie równinnym trasa dróg w terenie równinnym trasa dróg w terenie równinnym" +
                              " Roboty pomiarowe przy liniowych robotach ziemnych - trasa dróg w terenie równinnym" +
                              " trasa dróg w terenie równinnym trasa dróg w terenie równinnym trasa dróg w terenie równinnym trasa dróg w terenie równinnym" +
                              " Roboty pomiarowe przy liniowych robotach ziemnych - trasa dróg w terenie równinnym" +
                              " trasa dróg w terenie równinnym trasa dróg w terenie równinnym trasa dróg w terenie równinnym trasa dróg w terenie równinnym" +
                              " Roboty pomiarowe przy liniowych robotach ziemnych - trasa dróg w terenie równinnym" +
                              " trasa dróg w terenie równinnym trasa dróg w terenie równinnym trasa dróg w terenie równinnym trasa dróg w terenie równinnym" +
                              " Roboty pomiarowe przy liniowych robotach ziemnych - trasa dróg w terenie równinnym" +
                              " trasa dróg w terenie równinnym trasa dróg w terenie równinnym trasa dróg w terenie równinnym trasa dróg w terenie równinnym" +
                              " Roboty pomiarowe przy liniowych robotach ziemnych - trasa dróg w terenie równinnym" +
                              " trasa dróg w terenie równinnym trasa dróg w terenie równinnym trasa dróg w terenie równinnym trasa dróg w terenie równinnym" +
                              " Roboty pomiarowe przy liniowych robotach ziemnych - trasa dróg w terenie równinnym" +
                              " trasa dróg w terenie równinnym trasa dróg w terenie równinnym trasa dróg w terenie równinnym trasa dróg w terenie równinnym" +
                              " Roboty pomiarowe przy liniowych robotach ziemnych - trasa dróg w terenie równinnym" +
                              " trasa dróg w terenie równinnym trasa dróg w terenie równinnym trasa dróg w terenie równinnym trasa dróg w terenie równinnym" +
                              " Roboty pomiarowe przy liniowych robotach ziemnych - trasa dróg w terenie równinnym" +
                              " trasa dróg w terenie równinnym trasa dróg w terenie równinnym trasa dróg w terenie równinnym trasa dróg w terenie równinnym",
                RequireSupplementalDescriptionFlag = false,
                Units = "km",
                VATPercentage = defaultVat,
                Quantity = new decimal(45621),
                NetUnitPrice = test4,
                ExtendedNetAmount = new decimal(45621)
            };
            section3.EstimateItems.Add(itemSection3_18);

            EstimateItem itemSection3_19 = new EstimateItem()
            {
                EstimateItemId = "1",
                ItemIndex = 1,
                ItemID = "ST 01.01.01.22",
                Description = "Roboty pomiarowe przy liniowych robotach ziemnych - trasa dróg w terenie równinnym" +
                              " trasa dróg w terenie równinnym trasa dróg w terenie równinnym trasa dróg w terenie równinnym" +
                              " trasa dróg w terenie równinnym",
                RequireSupplementalDescriptionFlag = false,
                Units = "km",
                VATPercentage = defaultVat,
                Quantity = new decimal(45622),
                NetUnitPrice = test4,
                ExtendedNetAmount = new decimal(45622)
            };
            section3.EstimateItems.Add(itemSection3_19);

            EstimateItem itemSection3_20 = new EstimateItem()
            {
                EstimateItemId = "1",
                ItemIndex = 1,
                ItemID = "ST 01.01.01.23",
                Description = "Roboty pomiarowe przy liniowych robotach ziemnych - trasa dróg w terenie równinnym" +
                              " trasa dróg w terenie równinnym trasa dróg w terenie równinnym trasa dróg w terenie równinnym" +
                              " trasa dróg w terenie równinnym",
                RequireSupplementalDescriptionFlag = false,
                Units = "km",
                VATPercentage = test5,
                Quantity = new decimal(45623),
                NetUnitPrice = test4,
                ExtendedNetAmount = new decimal(45623)
            };
            section3.EstimateItems.Add(itemSection3_20);

            // Has the same SectionName and id as section 2 but a different Description, so
            // FindSection, which compares name and description, treats the two as separate. Its
            // preset IsValid is recomputed by SectionCalculate.
            EstimateSection section4 = new EstimateSection()
            {
                EstimateSectionId = "2",
                SectionName = "2",
                Description = "BUDOWA CHODNIKA sads",
                SectionNetTotal = new decimal(2779913, 0, 0, false, 2),
                IsValid = true
            };
            estimate.EstimateSections.Add(section4);

            return estimate;
        }

        private DelegateCommand print;
        public DelegateCommand Print
        {
            get
            {
                if (print == null)
                    print = new DelegateCommand(PrintCommand, (x) => { return CurrentEstimate != null; });

                return print;
            }
        }
        /// <summary>
        /// Offers both output paths in one window by handing it the Generate and Save commands.
        /// </summary>
        private void PrintCommand(Object parameter)
        {
            var dataContext = new PrintQuestionWindowVM();
            dataContext.QuestionText = OferentLocalization.PrintQuestion;
            dataContext.Generate = Generate;
            dataContext.Save = Save;
            PrintQuestionWindow pw = new PrintQuestionWindow();
            pw.DataContext = dataContext;
            pw.ShowDialog();
        }
        private void PrintExecute(Object parameter)
        {
        }

        private DelegateCommand check;
        public DelegateCommand Check
        {
            get
            {
                if (check == null)
                    check = new DelegateCommand(CheckCommand, (x) => { return CurrentEstimate != null; });

                return check;
            }
        }
        /// <summary>
        /// Recomputes totals and reports whether the offerer data and the estimate are valid,
        /// together with the check code. Unlike the save commands, it does not copy offerer data
        /// into the estimate first, so the code is taken from the estimate as it stands.
        /// </summary>
        private void CheckCommand(Object parameter)
        {
            Recalculate();
            string message = "";
            if (!OffererData.IsValidObject() || !getEstimate().IsValid)
            {
                message = OferentLocalization.CheckOfferWarning;
            }
            else
            {
                message = OferentLocalization.CheckOfferOK;
            }
            InfoWindow info = new InfoWindow();
            info.TextLinte_1.Text = message;
            // The label is followed by the check code; computing it also writes a log line.
            info.TextLinte_2.Text = "Kod WO:" + GetCheckSum();
            info.ShowDialog();
        }

        private DelegateCommand oferent;
        public DelegateCommand Oferent
        {
            get
            {
                if (oferent == null)
                    oferent = new DelegateCommand(OferentCommand, AlwaysCanExecute);

                return oferent;
            }
        }
        /// <summary>
        /// Opens the offerer data dialog bound to this view model; SaveOffererDataCommand closes it
        /// when the data is valid.
        /// </summary>
        private void OferentCommand(Object parameter)
        {
            OfeererData offererData = new OfeererData();
            offererData.DataContext = this;
            offererData.ShowDialog();
        }

        private DelegateCommand keyDown;
        public DelegateCommand KeyDown
        {
            get
            {
                if (keyDown == null)
                    keyDown = new DelegateCommand(KeyDownCommand, AlwaysCanExecute);

                return keyDown;
            }
        }
        private void KeyDownCommand(Object parameter)
        {
        }

        private String UTF8ByteArrayToString(Byte[] characters)
        {
            UTF8Encoding encoding = new UTF8Encoding();
            String constructedString = encoding.GetString(characters, 0, characters.Length);
            return (constructedString);
        }

        #endregion 

        private Boolean AlwaysCanExecute(Object parameret)
        {
            return true;
        }

        /// <summary>
        /// Ties the view model to the main page and makes it that page's DataContext.
        /// </summary>
        public void Owner(MainPage mp)
        {
            this.MainPage = mp;
            this.MainPage.DataContext = this;
        }

        /// <summary>
        /// Gives every section and item links to its estimate and to its parent section, then
        /// recalculates. RecalculateUpTree follows item.ParentEstimate, so edits to an item roll up
        /// only after this has run for the loaded estimate. LastBidModficationEnabled is set last,
        /// after the recalculation.
        /// </summary>
        private void SetOwners()
        {
            Estimate estimate = getEstimate();
            if (estimate != null)
            {
                foreach (EstimateSection s in estimate.EstimateSections)
                {
                    s.ParentEstimate = estimate;
                    SetSectionOwner(s);
                }
                Recalculate();
            }
            estimate.LastBidModficationEnabled = true;
        }

        /// <summary>
        /// Only nested sections get a ParentSection. ParentEstimate is passed down from the given
        /// section, so the caller must set it on top-level sections first, as SetOwners does.
        /// </summary>
        private void SetSectionOwner(EstimateSection section)
        {
            foreach (EstimateItem i in section.EstimateItems)
            {
                i.ParentEstimate = section.ParentEstimate;
                i.ParentSection = section;
            }

            foreach (EstimateSection s in section.EstimateSections)
            {
                s.ParentEstimate = section.ParentEstimate;
                s.ParentSection = section;
                SetSectionOwner(s);
            }
        }

        /// <summary>
        /// Rolls the totals up for the loaded estimate and sets BidComplete to 1 when every section
        /// is valid, 0 otherwise. The commands that call this are enabled only while
        /// CurrentEstimate is non-null.
        /// </summary>
        private void Recalculate()
        {
            Estimate estimate = getEstimate();
            if (estimate != null)
            {
                MainVM.RecalculateEstimate(estimate);
            }
            estimate.BidComplete = (estimate.IsValid) ? 1 : 0;
        }

        /// <summary>
        /// Walks all sections once, collecting net sums, counts and validity, while
        /// SectionCalculate fills one VatData per VAT group. The VAT total adds up each group's
        /// VatSum, which is already rounded per group, so it can differ from rounding the sum as a
        /// whole. Example with two places: two groups of 0.125 each round to 0.12 (halves go to
        /// even), giving 0.24 instead of 0.25.
        /// </summary>
        private static void RecalculateEstimate(Estimate estimate)
        {
            SectionCalculateResult result = new SectionCalculateResult();
            List<VatData> vats = new List<VatData>();
            bool valid = true;
            foreach (EstimateSection s in estimate.EstimateSections)
            {
                SectionCalculateResult sectionResult = SectionCalculate(s, vats);
                result.sum += sectionResult.sum;
                result.itemCount += sectionResult.itemCount;
                result.sectionCount += sectionResult.sectionCount;

                if (!s.IsValid)
                {
                    valid = false;
                }
            }
            decimal totalVat = decimal.Zero;
            foreach (VatData vd in vats)
            {
                totalVat += vd.VatSum;
            }
            estimate.NetBidTotal = result.sum;
            estimate.VATBidTotal = totalVat;
            estimate.GrossBidTotal = estimate.NetBidTotal + estimate.VATBidTotal;
            estimate.SectionsCount = result.sectionCount;
            estimate.ElementCount = result.itemCount;
            estimate.IsValid = valid;

            // The total row is added only after totalVat has been summed, so it is not counted in
            // itself; its VatSumStatic carries the total into VatSum.
            vats.Add(new VatData()
            {
                IsSum = true,
                Visibility = Visibility.Collapsed,
                NetSum = estimate.NetBidTotal,
                VatSumStatic = totalVat
            });

            estimate.Vats = vats;
        }

        /// <summary>
        /// Returns totals for this section including all of its subsections, and stores three
        /// figures on the section: SectionWithoutSubsectionSum and SectionNetTotal cover only its
        /// own items, while SectionSum includes subsections. The section counts itself. Example:
        /// own items of 10 and 20 plus one subsection with an item of 5 give SectionNetTotal 30,
        /// SectionSum 35, itemCount 3 and sectionCount 2.
        /// </summary>
        private static SectionCalculateResult SectionCalculate(EstimateSection section, List<VatData> vats)
        {
            SectionCalculateResult retVal = new SectionCalculateResult();
            bool valid = true;
            decimal itemsSum = decimal.Zero;
            foreach (EstimateItem item in section.EstimateItems)
            {
                decimal sum = item.ExtendedNetAmount;
                retVal.sum += sum;
                itemsSum += sum;
                retVal.itemCount++;

                // A missing VATPercentage counts as zero when grouping.
                retVal.VatAdd(vats, item.VATPercentage.HasValue ? item.VATPercentage.Value : decimal.Zero, item.VATString, sum);

                if (!item.IsValid)
                    valid = false;
            }
            foreach (EstimateSection s in section.EstimateSections)
            {
                SectionCalculateResult result = SectionCalculate(s, vats);
                retVal.sum += result.sum;
                retVal.itemCount += result.itemCount;
                retVal.sectionCount += result.sectionCount;

                // The subsection's IsValid was just set by the recursive call above, so it
                // reflects that subsection's current items.
                if (!s.IsValid)
                    valid = false;
            }

            section.SectionWithoutSubsectionSum = itemsSum;
            section.SectionSum = retVal.sum;
            section.SectionNetTotal = itemsSum;
            section.IsValid = valid;

            retVal.sectionCount++;
            return retVal;
        }
        /// <summary>
        /// Accumulator for SectionCalculate; VatAdd groups item nets by VAT into the list shared
        /// across the whole walk.
        /// </summary>
        private class SectionCalculateResult
        {
            public decimal sum;
            public int itemCount;
            public int sectionCount;
            /// <summary>
            /// Adds net to the VatData group that matches this item's VAT, or starts a new group.
            /// Setting VatName in the initializer parses it: a numeric name marks the entry
            /// IsDecimal and sets the rate used by VatSum. Numeric groups are matched by the item's
            /// percentage, other names by their text. Example: two items named 23 with percentage
            /// 23 and nets 100 and 50 end up in one group with NetSum 150.
            /// </summary>
            public void VatAdd(List<VatData> vats, decimal vat, string vatName, decimal net)
            {
                // The name is trimmed before it is compared, so " 23 " and "23" end up in the same
                // group. An item with no VAT yet has no name and joins the unnamed group.
                vatName = (vatName ?? "").Trim();
                VatData foundVatData = null;
                VatData vd = new VatData()
                {
                    VatName = vatName,
                    VatDecimal = vat,
                    NetSum = net
                };

                if (vd.IsDecimal)
                {
                    foundVatData = vats.FirstOrDefault(x => x.VatDecimal == vat && x.IsDecimal == true);
                }
                else
                {
                    foundVatData = vats.FirstOrDefault(x => x.VatName == vatName);
                }

                if (foundVatData != null)
                {
                    foundVatData.NetSum += net;
                }
                else
                {
                    vats.Add(vd);
                }
            }
        }

        /// <summary>
        /// Public entry point for recalculating after an item changes; it does nothing for an item
        /// that SetOwners has not linked yet.
        /// </summary>
        public static void RecalculateUpTree(EstimateItem item)
        {
            Estimate estimate = item.ParentEstimate;
            if (estimate != null)
                RecalculateEstimate(estimate);
        }

        /// <summary>
        /// One row of the VAT summary: either a rate group with its net and VAT or, when IsSum is
        /// set, the total row. The rate is parsed from VatName, and formatting and rounding read
        /// the static currentEstimate.
        /// </summary>
        public class VatData
        {
            public bool IsSum = false;
            public bool IsDecimal = false;
            private string label;
            /// <summary>
            /// For the total row, the getter stores and returns the localized total text,
            /// overriding any label set earlier.
            /// </summary>
            public string Label
            {
                get
                {
                    if (IsSum)
                    {
                        return Label = OferentLocalization.Total;
                    }
                    return label;
                }
                set
                {
                    label = value;
                }
            }
            public Visibility Visibility { get; set; }
            /// <summary>
            /// Bold only for the total row.
            /// </summary>
            public FontWeight FontWeight
            {
                get
                {
                    if (IsSum)
                    {
                        return FontWeights.Bold;
                    }
                    else return FontWeights.Normal;
                }
            }
            private string vatName = "";
            /// <summary>
            /// The item's VAT percentage. VatAdd uses it only to find a matching numeric group;
            /// VatSum uses the rate parsed from the name instead.
            /// </summary>
            public decimal VatDecimal = 0;
            /// <summary>
            /// Parses the name as a decimal in the current culture. An empty name resets the rate
            /// to zero. A number sets IsDecimal, the rate, and a reformatted name in the n format:
            /// 23 with two places becomes 23.00 under a culture that uses a dot. Text that does not
            /// parse keeps the text and gets a zero rate.
            /// </summary>
            public string VatName
            {
                get
                {
                    return vatName;
                }
                set
                {
                    vatName = value;
                    //try to set number of decimal places
                    try
                    {
                        if (String.IsNullOrEmpty(value))
                        {
                            vatValue = decimal.Zero;
                            vatName = "";
                        }
                        else
                        {
                            this.vatValue = decimal.Parse(value);
                            IsDecimal = true;
                            // Changing NumberDecimalDigits on the thread's culture affects every
                            // later n format on this thread, not only this name.
                            Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalDigits = MainVM.currentEstimate.VATBidDecimalPlaces;
                            vatName = string.Format("{0:n}", Math.Round(vatValue, MainVM.currentEstimate.VATBidDecimalPlaces));
                        }
                    }
                    catch (Exception e)
                    {
                        // Also reached when parsing succeeded but currentEstimate is null:
                        // IsDecimal then stays true, the name keeps the raw text, and the rate is
                        // zero.
                        vatValue = decimal.Zero;
                    }
                }
            }
            /// <summary>
            /// Adds a percent sign only for numeric names, for example 23.00 %.
            /// </summary>
            public string VatString
            {
                get
                {
                    if (IsDecimal)
                        return vatName + " %";
                    return vatName;
                }
            }
            private decimal vatValue = 0;
            private decimal netSum = 0;
            public decimal NetSum
            {
                get
                {
                    return netSum;
                }
                set
                {
                    netSum = value;
                }
            }
            public decimal VatSumStatic = -1; //used for the total row, where VAT is summed from the rates

            /// <summary>
            /// For the total row, returns VatSumStatic rounded to VATRateDecimalPlaces. For a rate
            /// row, returns net times rate divided by 100, rounded the same way; without a current
            /// estimate the value is not rounded. Example: NetSum 150 at rate 23 gives 34.5.
            /// Math.Round sends halves to the even digit, so 0.125 becomes 0.12.
            /// </summary>
            public decimal VatSum
            {
                get
                {
                    if (VatSumStatic != -1 && MainVM.currentEstimate != null)
                    {
                        return Math.Round(VatSumStatic, MainVM.currentEstimate.VATRateDecimalPlaces);
                    }
                    if (MainVM.currentEstimate != null)
                    {
                        return Math.Round(netSum * vatValue / 100, MainVM.currentEstimate.VATRateDecimalPlaces);
                    }
                    return netSum * vatValue / 100;
                }
            }
            /// <summary>
            /// Gross for the row: the rounded VatSum plus the net, which is not rounded.
            /// </summary>
            public decimal TotalSum
            {
                get
                {
                    return VatSum + NetSum;
                }
            }
        }


        /// <summary>
        /// Plain row for a per-section summary, shown in bold when it is the total row.
        /// </summary>
        public class SectionData
        {
            public bool IsSum = false;
            private string name = "";
            private string description = "";
            private decimal netSum = 0;
            public FontWeight FontWeight
            {
                get
                {
                    if (IsSum)
                    {
                        return FontWeights.Bold;
                    }
                    else return FontWeights.Normal;
                }
            }
            public string Name
            {
                get
                {
                    return name;
                }
                set
                {
                    name = value;
                }
            }
            public string Description
            {
                get
                {
                    return description;
                }
                set
                {
                    description = value;
                }
            }
            public decimal NetSum
            {
                get
                {
                    return netSum;
                }
                set
                {
                    netSum = value;
                }
            }
        }

        #region Offerer data

        OffererDataModel offererData = null;
        /// <summary>
        /// Loaded lazily on first read from OffererData.xml in the user's isolated storage. A
        /// missing file gives an empty model, and a read error shows a message and also keeps the
        /// empty model. The deserialized instance is stored through the setter, which raises
        /// OffererData. The PropertyChanged handler goes on whichever instance ends up stored, so
        /// edits re-query SaveOffererData.
        /// </summary>
        public OffererDataModel OffererData
        {
            get
            {
                if (offererData == null)
                {
                    offererData = new OffererDataModel();
                    try
                    {
                        using (IsolatedStorageFile f = IsolatedStorageFile.GetUserStoreForAssembly())
                        {
                            if (f.FileExists("OffererData.xml"))
                            {
                                using (IsolatedStorageFileStream s = f.OpenFile("OffererData.xml", FileMode.Open))
                                {
                                    XmlSerializer ser = new XmlSerializer(typeof(OffererDataModel));
                                    OffererData = (OffererDataModel)ser.Deserialize(s);
                                }
                            }
                        }

                    }
                    catch (Exception e)
                    {
                        MessageBox.Show("Błąd odczytu danych oferenta.");
                    }
                    offererData.PropertyChanged += OffererData_PropertyChanged;
                }
                return offererData;
            }
            set
            {
                offererData = value;
                NotifyPropertyChanged("OffererData");
            }
        }

        private DelegateCommand saveOffererData;
        public DelegateCommand SaveOffererData
        {
            get
            {
                if (saveOffererData == null)
                {
                    // Always executable; validation happens inside the command.
                    saveOffererData = new DelegateCommand(SaveOffererDataCommand, x => { return true; });
                }

                return saveOffererData;
            }
        }

        void OffererData_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            SaveOffererData.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Saves only a valid model, overwriting the file through FileMode.Create, then closes the
        /// window given as the command parameter, which must therefore be the dialog Window. An
        /// invalid model shows each validation message on its own line and leaves the dialog open.
        /// When there is no error list, nothing is shown.
        /// </summary>
        private void SaveOffererDataCommand(Object parameter)
        {
            if (OffererData.IsValidObject())
            {
                XmlSerializer ser = new XmlSerializer(typeof(OffererDataModel));
                // Serialized into memory first, then written to the file in a single call.
                MemoryStream s = new MemoryStream();
                ser.Serialize(s, OffererData);
                using (IsolatedStorageFile file = IsolatedStorageFile.GetUserStoreForAssembly())
                {
                    using (IsolatedStorageFileStream f = file.OpenFile("OffererData.xml", FileMode.Create))
                    {

                        f.Write(s.ToArray(), 0, (Int32)s.Length);
                        f.Close();
                    }
                }
                ((Window)parameter).Close();
            }
            else if (OffererData.ErrorResults != null)
            {
                InfoWindow dataValidationWindow = new InfoWindow();
                dataValidationWindow.TextLinte_1.Text = OferentLocalization.OfeererDataValidationMessage;
                foreach (System.ComponentModel.DataAnnotations.ValidationResult r in OffererData.ErrorResults)
                {
                    dataValidationWindow.TextLinte_2.Text += r.ErrorMessage + "\r\n";
                }

                dataValidationWindow.ShowDialog();
            }
        }
        #endregion Offerer Data

        private DelegateCommand checkOnVies;
        public DelegateCommand CheckOnVies
        {
            get
            {
                if (checkOnVies == null)
                    checkOnVies = new DelegateCommand(CheckOnViesCommand, AlwaysCanExecute);

                return checkOnVies;
            }
        }
        /// <summary>
        /// Asks the VIES service asynchronously whether the country code and tax number are
        /// registered; the answer arrives in client_CheckCompleted.
        /// </summary>
        private void CheckOnViesCommand(Object parameter)
        {
            VIESClient client = new VIESClient();
            client.CheckCompleted += client_CheckCompleted;
            client.CheckAsync(OffererData.CountryCode, OffererData.NIP);
        }

        /// <summary>
        /// A non-null result counts as valid and is shown on the second line; a null result counts
        /// as invalid. NIPIsValid records which of the two it was. A transport error only shows a
        /// message and leaves NIPIsValid unchanged.
        /// </summary>
        void client_CheckCompleted(object sender, CheckCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                InfoWindow info = new InfoWindow();
                OffererData.NIPIsValid = e.Result != null;
                if (e.Result != null)
                {
                    info.TextLinte_1.Text = OferentLocalization.ViesValid;
                    info.TextLinte_2.Text = e.Result;
                }
                else
                {
                    info.TextLinte_1.Text = OferentLocalization.ViesInvalid;
                }
                info.ShowDialog();
            }
            else
                MessageBox.Show("Error:" + e.Error.Message);
        }

        /// <summary>
        /// Discards unsaved edits by clearing the cached model and reading OffererData again, which
        /// reloads it from isolated storage and attaches the change handler to the new instance.
        /// </summary>
        public void CancelOffererData()
        {
            offererData = null;
            OffererDataModel o = OffererData;
        }
    }
}
