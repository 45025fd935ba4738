/*
 * Holds four text values for binding. Each setter raises NotifyPropertyChanged with its property
 * name on every set, even when the value is unchanged, so bound controls refresh.
 */
using Oferent.Helpers;

namespace Oferent.ViewModels
{
    public class CheckCodeWindowVM : Notyfication
    {
        private string stringText;
        public string StringText
        {
            get
            {
                return stringText;
            }
            set
            {
                stringText = value;
                // The string passed must match the property name exactly, or bindings on that
                // property will not update.
                NotifyPropertyChanged("StringText");
            }
        }

        private string stringBytes;
        public string StringBytes
        {
            get
            {
                return stringBytes;
            }
            set
            {
                stringBytes = value;
                NotifyPropertyChanged("StringBytes");
            }
        }

        private string mD5;

        public string MD5
        {
            get { return mD5; }
            set { mD5 = value; NotifyPropertyChanged("MD5"); }
        }

        private string code;

        public string Code
        {
            get { return code; }
            set { code = value; NotifyPropertyChanged("Code"); }
        }
    }
}
