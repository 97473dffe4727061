/*
 * A stored drug with a title, a free remark and a drug type; it displays as its title.
 */
namespace Phoenix.Model.Bll.Domain
{
    public class Drug : Poco
    {
        #region Properties

        public virtual string Remark { get; set; }

        public virtual string Title { get; set; }

        public virtual DrugType Type { get; set; }

        #endregion 

        public override string ToString()
        {
            return Title;
        }
    }
}
