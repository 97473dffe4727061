/*
 * A stored insurance, identified by the store and shown by its title.
 */
namespace Phoenix.Model.Bll.Domain
{
    public class Insurance : Poco
    {
        #region Properties

        public virtual string Title { get; set; }

        #endregion 

        public override string ToString()
        {
            return Title;
        }
    }
}
