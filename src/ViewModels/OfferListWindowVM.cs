/*
 * Holds one UrlOfferList for binding. Each assignment passes the property name to
 * NotifyPropertyChanged, even when the same list is set again.
 */
using Oferent.Helpers;
using Oferent.Models;
using System.Windows;
using System.Windows.Controls;
using Oferent.Localization;
using System.Security.Cryptography.X509Certificates;

namespace Oferent.ViewModels
{
    public class OfferListWindowVM : Notyfication
    {
        private UrlOfferList urlOfferList;
        public UrlOfferList UrlOfferList
        {
            get { return urlOfferList; }
            set { urlOfferList = value; NotifyPropertyChanged("UrlOfferList"); }
        }
        /// <summary>
        /// The constructor sets nothing, so UrlOfferList stays null until it is assigned.
        /// </summary>
        public OfferListWindowVM()
        {

        }


       

    }
}
