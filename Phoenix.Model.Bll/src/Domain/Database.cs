namespace Phoenix.Model.Bll.Domain
{
    /// <summary>
    /// A record of the database itself.
    /// </summary>
    public class Database
    {
        #region Properties

        public virtual long Id { get; set; }

        #endregion
    }
}
