/*
 * A stored kind of meeting with a title and a remark; ToString returns the title alone.
 */
namespace Phoenix.Model.Bll.Domain
{
    public class MeetingType : Poco
    {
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
