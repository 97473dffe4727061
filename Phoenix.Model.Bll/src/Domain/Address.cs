namespace Phoenix.Model.Bll.Domain
{
    /// <summary>
    /// A postal address, stored with the item that has it.
    /// </summary>
    public class Address
    {
        #region Properties

        public virtual string City { get; set; }

        public virtual string PostalCode { get; set; }

        public virtual string Street { get; set; }

        #endregion
    }
}
