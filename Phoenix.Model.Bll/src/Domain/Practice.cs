/*
 * A stored practice with an address, a phone number and a title, which ToString returns for
 * display.
 */
namespace Phoenix.Model.Bll.Domain
{
    public class Practice : Poco
    {
        #region Properties

        public virtual Address Address { get; set; }

        public virtual string Phone { get; set; }

        public virtual string Title { get; set; }

        #endregion 

        public override string ToString()
        {
            return Title;
        }
    }
}
