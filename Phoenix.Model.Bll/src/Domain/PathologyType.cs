/*
 * A titled pathology category with a remark; the constructor sets both to empty, so ToString gives
 * "Title: " instead of null text.
 */
namespace Phoenix.Model.Bll.Domain
{
    public class PathologyType : Poco
    {
        public PathologyType()
        {
            Remark = string.Empty;
            Title = string.Empty;
        }

        #region Properties

        public virtual string Remark { get; set; }

        public virtual string Title { get; set; }

        #endregion 

        public override string ToString()
        {
            return "Title: " + Title;
        }
    }
}
