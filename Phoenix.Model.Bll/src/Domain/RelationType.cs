/*
 * A titled relation kind with a remark that links to another RelationType through UpsideDown;
 * ToString returns just Title.
 */
namespace Phoenix.Model.Bll.Domain
{
    public class RelationType : Poco
    {
        public RelationType()
        {
        }

        #region Properties

        public virtual string Remark { get; set; }

        public virtual string Title { get; set; }

        public virtual RelationType UpsideDown { get; set; }

        #endregion 

        public override string ToString()
        {
            return Title;
        }
    }
}
