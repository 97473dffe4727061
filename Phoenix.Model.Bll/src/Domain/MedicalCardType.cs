/*
 * A stored kind of medical card, shown in lists by its title.
 */
namespace Phoenix.Model.Bll.Domain
{
    public class MedicalCardType : Poco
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
