/*
 * Holds a title, an input string, a MainVM reference and two commands. The two text properties
 * notify on every set.
 */
using Oferent.Helpers;

namespace Oferent.ViewModels
{
    public class InputTaxVM : Notyfication
	{
		private string titleText;
		public string TitleText
		{
			get
			{
				return titleText;
			}
			set
			{
				titleText = value;
				NotifyPropertyChanged("TitleText");
			}
		}


		private string inputText;
		public string InputText
		{
			get
			{
				return inputText;
			}
			set
			{
				inputText = value;
				NotifyPropertyChanged("InputText");
			}
		}

		/// <summary>
		/// Auto-property without change notification, so bindings do not see when it is reassigned.
		/// </summary>
		public MainVM MainModel
		{
			get;
			set;
		}

        private DelegateCommand ok;

        /// <summary>
        /// Created on first read with an empty action and a predicate that always returns true. The
        /// command therefore does nothing until the setter replaces it, and the setter notifies
        /// bindings.
        /// </summary>
        public DelegateCommand Ok
        {
            get
            {
                if (ok == null)
                {
                    ok = new DelegateCommand(x =>
                    {
                    },
                    y =>
                    {
                        return true;
                    });
                }
                return ok;
            }
            set
            {
                ok = value;
                NotifyPropertyChanged("Ok");
            }
        }

        private DelegateCommand cancel;
        /// <summary>
        /// Same pattern as Ok: a command that does nothing and can always execute, until a new one
        /// is assigned.
        /// </summary>
        public DelegateCommand Cancel
        {
            get
            {
                if (cancel == null)
                {
                    cancel = new DelegateCommand(x =>
                    {

                    },
                    y =>
                    {
                        return true;
                    });
                }
                return cancel;
            }
            set
            {
                cancel = value;
                NotifyPropertyChanged("Cancel");
            }
        }
    }
}
