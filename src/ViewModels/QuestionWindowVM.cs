/*
 * Backs a question with yes, no and cancel answers through a bindable text and three commands.
 * Each command getter creates a DelegateCommand on first read, with an empty action and a
 * predicate that returns true. Bound buttons therefore stay enabled but do nothing until a caller
 * replaces the command through its setter. Setters notify by property name, but the getters raise
 * no notice when they build the default.
 */
using Oferent.Helpers;

namespace Oferent.ViewModels
{
    public class QuestionWindowVM : Notyfication
    {


        #region Properties

        private string questionText;
        private DelegateCommand yes;
        private DelegateCommand no;
        private DelegateCommand cancel;

        /// <summary>
        /// Question to ask
        /// </summary>
        public string QuestionText
        {
            get { return questionText; }
            set { questionText = value; NotifyPropertyChanged("QuestionText"); }
        }

        /// <summary>
        /// Main view model instance
        /// </summary>
        public MainVM MainModel { get; set; }


        /// <summary>
        /// Yes command
        /// </summary>
        public DelegateCommand Yes
        {

            get
            {
                // Built once and cached, so repeated reads return the same instance until the
                // setter replaces it.
                if (yes == null)
                {
                    yes = new DelegateCommand(
                        x => 
                        {

                        },
                        y => 
                        {
                            // Returning true keeps the command enabled at all times.
                            return true;
                        }
                    );
                }
                return yes;
            }
            set
            {
                // Assigning null here makes the next read build a fresh empty command again.
                yes = value;
                NotifyPropertyChanged("Yes");
            }           
        }

        /// <summary>
        /// No command
        /// </summary>
        public DelegateCommand No
        {

            get
            {
                if (no == null)
                {
                    // Same lazy default as Yes: an empty action that stays always enabled.
                    no = new DelegateCommand(
                        x =>
                        {

                        },
                        y =>
                        {
                            return true;
                        }
                    );
                }
                return no;
            }
            set
            {
                no = value;
                NotifyPropertyChanged("No");
            }
        }

        /// <summary>
        /// Cancel command
        /// </summary>
        public DelegateCommand Cancel
        {

            get
            {
                if (cancel == null)
                {
                    // Same lazy default as Yes and No.
                    cancel = new DelegateCommand(
                        x =>
                        {

                        },
                        y =>
                        {
                            return true;
                        }
                    );
                }
                return cancel;
            }
            set
            {
                // The change notice lets bound controls pick up the new command.
                cancel = value;
                NotifyPropertyChanged("Cancel");
            }
        }
        #endregion

    }
}
