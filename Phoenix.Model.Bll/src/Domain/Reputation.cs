/*
 * A titled label with a remark; ToString returns Title alone, which is null until Title is set.
 */
namespace Phoenix.Model.Bll.Domain
{
    public class Reputation : Poco
    {
        public Reputation()
        {
        }

        #region Properties

        public virtual string Remark { get; set; }

        public virtual string Title { get; set; }

        #endregion 

        public override string ToString()
        {
            return Title;
        }
    }
}
