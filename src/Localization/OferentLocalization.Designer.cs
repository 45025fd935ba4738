namespace Oferent.Localization {
    using System;
    
    
    /// <summary>
    ///   Klasa zasobu fortemowanego typu przeznaczona między innymi do wyszukiwania zlokalizowanych ciągów itd.
    /// </summary>
    // Ta klasa została automatycznie wygenerowana za pomocą narzędzia StronglyTypedResourceBuilder
    // klasa za pomocą narzędzia takiego jak ResGen lub Visual Studio.
    // Aby dodać lub usunąć element należy edytować plik ResX, a następnie ponownie uruchomić narzędzie ResGen
    // z opcją /str lub ponownie skompilować projekt programu VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class OferentLocalization {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public OferentLocalization() {
        }

        /// <summary>
        ///   Zwraca buforowane wystąpienie klasy ResourceManager używane przez tę klasę.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Oferent.Localization.OferentLocalization", typeof(OferentLocalization).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Zastępuje bieżącą właściwość CurrentUICulture bieżącego wątku dla wszystkich
        ///   przypadków wyszukiwania zasobów przy użyciu tej silnie typizowanej klasy zasobów.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        public static string About {
            get {
                return ResourceManager.GetString("About", resourceCulture);
            }
        }
        
        public static string AboutToolTip {
            get {
                return ResourceManager.GetString("AboutToolTip", resourceCulture);
            }
        }
        
        public static string Address {
            get {
                return ResourceManager.GetString("Address", resourceCulture);
            }
        }
        
        public static string Agency {
            get {
                return ResourceManager.GetString("Agency", resourceCulture);
            }
        }
        
        public static string AllowNegativePriceError {
            get {
                return ResourceManager.GetString("AllowNegativePriceError", resourceCulture);
            }
        }
        
        public static string AllowNegativeVATError {
            get {
                return ResourceManager.GetString("AllowNegativeVATError", resourceCulture);
            }
        }
        
        public static string AllowZeroPriceError {
            get {
                return ResourceManager.GetString("AllowZeroPriceError", resourceCulture);
            }
        }
        
        public static string ElterixBidderID {
            get {
                return ResourceManager.GetString("ElterixBidderID", resourceCulture);
            }
        }
        
        public static string AppliedAddendumCount {
            get {
                return ResourceManager.GetString("AppliedAddendumCount", resourceCulture);
            }
        }
        
        public static string AppUpdate {
            get {
                return ResourceManager.GetString("AppUpdate", resourceCulture);
            }
        }
        
        public static string BankAccountNumber {
            get {
                return ResourceManager.GetString("BankAccountNumber", resourceCulture);
            }
        }
        
        public static string BidsDueTime {
            get {
                return ResourceManager.GetString("BidsDueTime", resourceCulture);
            }
        }
        
        public static string Cancel {
            get {
                return ResourceManager.GetString("Cancel", resourceCulture);
            }
        }
        
        public static string Check {
            get {
                return ResourceManager.GetString("Check", resourceCulture);
            }
        }
        
        public static string CheckOfferOK {
            get {
                return ResourceManager.GetString("CheckOfferOK", resourceCulture);
            }
        }
        
        public static string CheckOfferWarning {
            get {
                return ResourceManager.GetString("CheckOfferWarning", resourceCulture);
            }
        }
        
        public static string CheckOnVies {
            get {
                return ResourceManager.GetString("CheckOnVies", resourceCulture);
            }
        }
        
        public static string CheckToolTip {
            get {
                return ResourceManager.GetString("CheckToolTip", resourceCulture);
            }
        }
        
        public static string City {
            get {
                return ResourceManager.GetString("City", resourceCulture);
            }
        }
        
        public static string CollatedSectionTable {
            get {
                return ResourceManager.GetString("CollatedSectionTable", resourceCulture);
            }
        }
        
        public static string CompanyName {
            get {
                return ResourceManager.GetString("CompanyName", resourceCulture);
            }
        }
        
        public static string ContactPerson {
            get {
                return ResourceManager.GetString("ContactPerson", resourceCulture);
            }
        }
        
        public static string ContarctorName {
            get {
                return ResourceManager.GetString("ContarctorName", resourceCulture);
            }
        }
        
        public static string ContractorVat {
            get {
                return ResourceManager.GetString("ContractorVat", resourceCulture);
            }
        }
        
        public static string Copy {
            get {
                return ResourceManager.GetString("Copy", resourceCulture);
            }
        }
        
        public static string CouldNotImportBid {
            get {
                return ResourceManager.GetString("CouldNotImportBid", resourceCulture);
            }
        }
        
        public static string Count {
            get {
                return ResourceManager.GetString("Count", resourceCulture);
            }
        }
        
        public static string Country {
            get {
                return ResourceManager.GetString("Country", resourceCulture);
            }
        }
        
        public static string CPVCodes {
            get {
                return ResourceManager.GetString("CPVCodes", resourceCulture);
            }
        }
        
        public static string Cut {
            get {
                return ResourceManager.GetString("Cut", resourceCulture);
            }
        }
        
        public static string DateAdvertised {
            get {
                return ResourceManager.GetString("DateAdvertised", resourceCulture);
            }
        }
        
        public static string Delete {
            get {
                return ResourceManager.GetString("Delete", resourceCulture);
            }
        }
        
        public static string DifferentAgency {
            get {
                return ResourceManager.GetString("DifferentAgency", resourceCulture);
            }
        }
        
        public static string DifferentProject {
            get {
                return ResourceManager.GetString("DifferentProject", resourceCulture);
            }
        }
        
        public static string DifferentSettlement {
            get {
                return ResourceManager.GetString("DifferentSettlement", resourceCulture);
            }
        }
        
        public static string Email {
            get {
                return ResourceManager.GetString("Email", resourceCulture);
            }
        }
        
        public static string EmptyImportedOffer {
            get {
                return ResourceManager.GetString("EmptyImportedOffer", resourceCulture);
            }
        }
        
        public static string ENToolTip {
            get {
                return ResourceManager.GetString("ENToolTip", resourceCulture);
            }
        }
        
        public static string EstimateSum {
            get {
                return ResourceManager.GetString("EstimateSum", resourceCulture);
            }
        }
        
        public static string EstimateSumWithSubsection {
            get {
                return ResourceManager.GetString("EstimateSumWithSubsection", resourceCulture);
            }
        }
        
        public static string Fax {
            get {
                return ResourceManager.GetString("Fax", resourceCulture);
            }
        }
        
        public static string FileLoaded {
            get {
                return ResourceManager.GetString("FileLoaded", resourceCulture);
            }
        }
        
        public static string FileLoadError {
            get {
                return ResourceManager.GetString("FileLoadError", resourceCulture);
            }
        }
        
        public static string FileNotLoaded {
            get {
                return ResourceManager.GetString("FileNotLoaded", resourceCulture);
            }
        }
        
        public static string FileSaved {
            get {
                return ResourceManager.GetString("FileSaved", resourceCulture);
            }
        }
        
        public static string FileSaveError {
            get {
                return ResourceManager.GetString("FileSaveError", resourceCulture);
            }
        }
        
        public static string Generate {
            get {
                return ResourceManager.GetString("Generate", resourceCulture);
            }
        }
        
        public static string GenerateTooltip {
            get {
                return ResourceManager.GetString("GenerateTooltip", resourceCulture);
            }
        }
        
        public static string GrossAmount {
            get {
                return ResourceManager.GetString("GrossAmount", resourceCulture);
            }
        }
        
        public static string GrossBidTotal {
            get {
                return ResourceManager.GetString("GrossBidTotal", resourceCulture);
            }
        }
        
        public static string Help {
            get {
                return ResourceManager.GetString("Help", resourceCulture);
            }
        }
        
        public static string HelpToolTip {
            get {
                return ResourceManager.GetString("HelpToolTip", resourceCulture);
            }
        }
        
        public static string ImportFailed {
            get {
                return ResourceManager.GetString("ImportFailed", resourceCulture);
            }
        }
        
        public static string Index {
            get {
                return ResourceManager.GetString("Index", resourceCulture);
            }
        }
        
        public static string ItemCode {
            get {
                return ResourceManager.GetString("ItemCode", resourceCulture);
            }
        }
        
        public static string ItemCount {
            get {
                return ResourceManager.GetString("ItemCount", resourceCulture);
            }
        }
        
        public static string LastModification {
            get {
                return ResourceManager.GetString("LastModification", resourceCulture);
            }
        }
        
        public static string LettingDate {
            get {
                return ResourceManager.GetString("LettingDate", resourceCulture);
            }
        }
        
        public static string LoadPrices {
            get {
                return ResourceManager.GetString("LoadPrices", resourceCulture);
            }
        }
        
        public static string LoadPricesQuestion {
            get {
                return ResourceManager.GetString("LoadPricesQuestion", resourceCulture);
            }
        }
        
        public static string Location {
            get {
                return ResourceManager.GetString("Location", resourceCulture);
            }
        }
        
        public static string Net {
            get {
                return ResourceManager.GetString("Net", resourceCulture);
            }
        }
        
        public static string NetAmount {
            get {
                return ResourceManager.GetString("NetAmount", resourceCulture);
            }
        }
        
        public static string NetBidTotal {
            get {
                return ResourceManager.GetString("NetBidTotal", resourceCulture);
            }
        }
        
        public static string NetPrice {
            get {
                return ResourceManager.GetString("NetPrice", resourceCulture);
            }
        }
        
        public static string NetPriceHeader {
            get {
                return ResourceManager.GetString("NetPriceHeader", resourceCulture);
            }
        }
        
        public static string NetTotal {
            get {
                return ResourceManager.GetString("NetTotal", resourceCulture);
            }
        }
        
        public static string NetTotalHeader {
            get {
                return ResourceManager.GetString("NetTotalHeader", resourceCulture);
            }
        }
        
        public static string NIP {
            get {
                return ResourceManager.GetString("NIP", resourceCulture);
            }
        }
        
        public static string No {
            get {
                return ResourceManager.GetString("No", resourceCulture);
            }
        }
        
        public static string ObjectAddress {
            get {
                return ResourceManager.GetString("ObjectAddress", resourceCulture);
            }
        }
        
        public static string OfeererDataValidationMessage {
            get {
                return ResourceManager.GetString("OfeererDataValidationMessage", resourceCulture);
            }
        }
        
        public static string Oferer {
            get {
                return ResourceManager.GetString("Oferer", resourceCulture);
            }
        }
        
        public static string OfererToolTip {
            get {
                return ResourceManager.GetString("OfererToolTip", resourceCulture);
            }
        }
        
        public static string OfferData {
            get {
                return ResourceManager.GetString("OfferData", resourceCulture);
            }
        }
        
        public static string OfferDetail {
            get {
                return ResourceManager.GetString("OfferDetail", resourceCulture);
            }
        }
        
        public static string OffererData {
            get {
                return ResourceManager.GetString("OffererData", resourceCulture);
            }
        }
        
        public static string OfferForm {
            get {
                return ResourceManager.GetString("OfferForm", resourceCulture);
            }
        }
        
        public static string OfferInfo {
            get {
                return ResourceManager.GetString("OfferInfo", resourceCulture);
            }
        }
        
        public static string OfferReview {
            get {
                return ResourceManager.GetString("OfferReview", resourceCulture);
            }
        }
        
        public static string OfferSaveError {
            get {
                return ResourceManager.GetString("OfferSaveError", resourceCulture);
            }
        }
        
        public static string OK {
            get {
                return ResourceManager.GetString("OK", resourceCulture);
            }
        }
        
        public static string OnlineOffers {
            get {
                return ResourceManager.GetString("OnlineOffers", resourceCulture);
            }
        }
        
        public static string Open {
            get {
                return ResourceManager.GetString("Open", resourceCulture);
            }
        }
        
        public static string OpenToolTip {
            get {
                return ResourceManager.GetString("OpenToolTip", resourceCulture);
            }
        }
        
        public static string OpenWhenUnsavedQuestion {
            get {
                return ResourceManager.GetString("OpenWhenUnsavedQuestion", resourceCulture);
            }
        }
        
        public static string OrganizationalUnit {
            get {
                return ResourceManager.GetString("OrganizationalUnit", resourceCulture);
            }
        }
        
        public static string Paste {
            get {
                return ResourceManager.GetString("Paste", resourceCulture);
            }
        }
        
        public static string PleaseWait {
            get {
                return ResourceManager.GetString("PleaseWait", resourceCulture);
            }
        }
        
        public static string PLToolTip {
            get {
                return ResourceManager.GetString("PLToolTip", resourceCulture);
            }
        }
        
        public static string PostalCode {
            get {
                return ResourceManager.GetString("PostalCode", resourceCulture);
            }
        }
        
        public static string PreparationDate {
            get {
                return ResourceManager.GetString("PreparationDate", resourceCulture);
            }
        }
        
        public static string Print {
            get {
                return ResourceManager.GetString("Print", resourceCulture);
            }
        }
        
        public static string PrintQuestion {
            get {
                return ResourceManager.GetString("PrintQuestion", resourceCulture);
            }
        }
        
        public static string PrintToolTip {
            get {
                return ResourceManager.GetString("PrintToolTip", resourceCulture);
            }
        }
        
        public static string ProjectData {
            get {
                return ResourceManager.GetString("ProjectData", resourceCulture);
            }
        }
        
        public static string ProjectDescription {
            get {
                return ResourceManager.GetString("ProjectDescription", resourceCulture);
            }
        }
        
        public static string ProjectId {
            get {
                return ResourceManager.GetString("ProjectId", resourceCulture);
            }
        }
        
        public static string ProjectNetTotal {
            get {
                return ResourceManager.GetString("ProjectNetTotal", resourceCulture);
            }
        }
        
        public static string RequiredAddress {
            get {
                return ResourceManager.GetString("RequiredAddress", resourceCulture);
            }
        }
        
        public static string RequiredCity {
            get {
                return ResourceManager.GetString("RequiredCity", resourceCulture);
            }
        }
        
        public static string RequiredCompanyName {
            get {
                return ResourceManager.GetString("RequiredCompanyName", resourceCulture);
            }
        }
        
        public static string RequiredCountry {
            get {
                return ResourceManager.GetString("RequiredCountry", resourceCulture);
            }
        }
        
        public static string RequiredNIP {
            get {
                return ResourceManager.GetString("RequiredNIP", resourceCulture);
            }
        }
        
        public static string RequiredPostalCode {
            get {
                return ResourceManager.GetString("RequiredPostalCode", resourceCulture);
            }
        }
        
        public static string RequiredTelephone {
            get {
                return ResourceManager.GetString("RequiredTelephone", resourceCulture);
            }
        }
        
        public static string Save {
            get {
                return ResourceManager.GetString("Save", resourceCulture);
            }
        }
        
        public static string SaveInfo {
            get {
                return ResourceManager.GetString("SaveInfo", resourceCulture);
            }
        }
        
        public static string SaveQuestion {
            get {
                return ResourceManager.GetString("SaveQuestion", resourceCulture);
            }
        }
        
        public static string SaveToolTip {
            get {
                return ResourceManager.GetString("SaveToolTip", resourceCulture);
            }
        }
        
        public static string SectionCount {
            get {
                return ResourceManager.GetString("SectionCount", resourceCulture);
            }
        }
        
        public static string SectionHasNoElements {
            get {
                return ResourceManager.GetString("SectionHasNoElements", resourceCulture);
            }
        }
        
        public static string SectionNumber {
            get {
                return ResourceManager.GetString("SectionNumber", resourceCulture);
            }
        }
        
        public static string SetTax {
            get {
                return ResourceManager.GetString("SetTax", resourceCulture);
            }
        }
        
        public static string SpecyficationNumber {
            get {
                return ResourceManager.GetString("SpecyficationNumber", resourceCulture);
            }
        }
        
        public static string StartEditorInfo {
            get {
                return ResourceManager.GetString("StartEditorInfo", resourceCulture);
            }
        }
        
        public static string StartEditorSupport {
            get {
                return ResourceManager.GetString("StartEditorSupport", resourceCulture);
            }
        }
        
        public static string StartEditorTradeMarkInfo {
            get {
                return ResourceManager.GetString("StartEditorTradeMarkInfo", resourceCulture);
            }
        }
        
        public static string TaxInputInfo {
            get {
                return ResourceManager.GetString("TaxInputInfo", resourceCulture);
            }
        }
        
        public static string TaxInputPrompt {
            get {
                return ResourceManager.GetString("TaxInputPrompt", resourceCulture);
            }
        }
        
        public static string TaxInputTitle {
            get {
                return ResourceManager.GetString("TaxInputTitle", resourceCulture);
            }
        }
        
        public static string Telephone {
            get {
                return ResourceManager.GetString("Telephone", resourceCulture);
            }
        }
        
        public static string Total {
            get {
                return ResourceManager.GetString("Total", resourceCulture);
            }
        }
        
        public static string TotalGross {
            get {
                return ResourceManager.GetString("TotalGross", resourceCulture);
            }
        }
        
        public static string TotalNet {
            get {
                return ResourceManager.GetString("TotalNet", resourceCulture);
            }
        }
        
        public static string Unit {
            get {
                return ResourceManager.GetString("Unit", resourceCulture);
            }
        }
        
        public static string ValueIncorect {
            get {
                return ResourceManager.GetString("ValueIncorect", resourceCulture);
            }
        }
        
        public static string VAT {
            get {
                return ResourceManager.GetString("VAT", resourceCulture);
            }
        }
        
        public static string VatAmount {
            get {
                return ResourceManager.GetString("VatAmount", resourceCulture);
            }
        }
        
        public static string VATBidTotal {
            get {
                return ResourceManager.GetString("VATBidTotal", resourceCulture);
            }
        }
        
        public static string VatRate {
            get {
                return ResourceManager.GetString("VatRate", resourceCulture);
            }
        }
        
        public static string VatTax {
            get {
                return ResourceManager.GetString("VatTax", resourceCulture);
            }
        }
        
        public static string Version {
            get {
                return ResourceManager.GetString("Version", resourceCulture);
            }
        }
        
        public static string VersionError {
            get {
                return ResourceManager.GetString("VersionError", resourceCulture);
            }
        }
        
        public static string ViesInvalid {
            get {
                return ResourceManager.GetString("ViesInvalid", resourceCulture);
            }
        }
        
        public static string ViesValid {
            get {
                return ResourceManager.GetString("ViesValid", resourceCulture);
            }
        }
        
        public static string WorkDescription {
            get {
                return ResourceManager.GetString("WorkDescription", resourceCulture);
            }
        }
        
        public static string Yes {
            get {
                return ResourceManager.GetString("Yes", resourceCulture);
            }
        }
    }
}
