using System.ComponentModel;

namespace Phoenix.Model.Bll.Domain
{
    /// <summary>
    /// Base of the stored items: an identity given by the store, and change notification.
    /// </summary>
    public abstract class Poco : INotifyPropertyChanged
    {
        #region Events

        public virtual event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Properties

        public virtual long ID { get; set; }

        /// <summary>
        /// True while the item has never been stored, as the store gives its identity.
        /// </summary>
        public virtual bool IsEmpty
        {
            get
            {
                return ID == 0;
            }
        }

        #endregion

        /// <summary>
        /// Assigns the field, then tells of the change under the given name.
        /// </summary>
        protected void Set<T>(object sender, string name, ref T field, T value)
        {
            field = value;
            if (PropertyChanged != null)
                PropertyChanged(sender, new PropertyChangedEventArgs(name));
        }
    }
}
