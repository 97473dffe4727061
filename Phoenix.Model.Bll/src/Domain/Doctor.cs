/*
 * A person with a professional mobile number and a specialisation, shown as first and last name
 * separated by one space.
 */
namespace Phoenix.Model.Bll.Domain
{
    public class Doctor : Person
    {
        #region Properties

        public virtual string MobilePro { get; set; }

        public virtual DoctorType Specialisation { get; set; }

        #endregion

        public override string ToString()
        {
            return string.Format("{0} {1}", FirstName, LastName);
        }
    }
}
