/*
 * A stored pathology with a title and a pathology type, displayed by its title.
 */
namespace Phoenix.Model.Bll.Domain
{
    public class Pathology : Poco
    {
        #region Properties

        public virtual string Title { get; set; }

        public virtual PathologyType Type { get; set; }

        #endregion 

        public override string ToString()
        {
            return Title;
        }
    }
}
