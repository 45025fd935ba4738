/*
 * Bindable holder for a question text and two commands, Generate and Save. Each setter passes its
 * property name to NotifyPropertyChanged.
 */
using Oferent.Helpers;
using Oferent.Models;
using System.Windows;
using System.Windows.Controls;
using Oferent.Localization;
using System.Security.Cryptography.X509Certificates;

namespace Oferent.ViewModels
{
    public class PrintQuestionWindowVM : Notyfication
    {
        private string questionText;
        private DelegateCommand generate;
        private DelegateCommand save;

        public string QuestionText
        {
            get { return questionText; }
            set { questionText = value; NotifyPropertyChanged("QuestionText"); }
        }
        public DelegateCommand Generate
        {
            get { return generate; }
            set { generate = value; NotifyPropertyChanged("Generate"); }
        }
        public DelegateCommand Save
        {
            get { return save; }
            set { save = value; NotifyPropertyChanged("Save"); }
        }

        /// <summary>
        /// Both commands stay null here, so whoever shows this view model must assign Generate and
        /// Save before a bound control invokes them.
        /// </summary>
        public PrintQuestionWindowVM()
        {

        }


    }
}
