using System.ComponentModel;

namespace Oferent.Helpers
{
    /// <summary>
    /// Base of the models and view models that raise PropertyChanged for their bindings.
    /// </summary>
    public class Notyfication : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Nottifes property has been changed
        /// </summary>
        /// <param name="propertyName">Property name</param>
        protected void NotifyPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
