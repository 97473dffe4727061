/*
 * An application user account with names, a practice, a fee, header text and an encrypted
 * password. Each settable property writes its backing field through Set on this object. The
 * password field is filled only by Encrypt, which stores the output of Encryptor, and
 * DecryptPassword reads it back. A new instance is marked as the default user and gets a
 * placeholder practice titled "N.A.".
 */
using System;
using Phoenix.Helpers.Misc;

namespace Phoenix.Model.Bll.Domain
{
    public class User : Poco
    {
        public User()
        {
            // Gives MainPractice an empty Address and Phone, so code that reads them on a new user
            // doesn't meet null.
            MainPractice = new Practice { Address = new Address(), Phone = string.Empty, Title = "N.A."};
        }

        #region Properties

        public virtual DateTime ActivationDate 
        {
            get
            {
                return activationDate;
            }
            set
            {
                this.Set(this, "ActivationDate", ref activationDate, value);
            }
        }

        public virtual decimal Fee
        {
            get
            {
                return fee;
            }
            set
            {
                this.Set(this, "Fee", ref fee, value);
            }
        }

        public virtual string FirstName
        {
            get
            {
                return firstName;
            }
            set
            {
                this.Set(this, "FirstName", ref firstName, value);
            }
        }

        public virtual string FullName
        {
            get
            {
                // lastName starts empty, so this works on a new user; setting LastName to null
                // makes ToUpper throw.
                return string.Format("{0} {1}", FirstName, LastName.ToUpper());
            }
        }

        public virtual string Header
        {
            get
            {
                return header;
            }
            set
            {
                this.Set(this, "Header", ref header, value);
            }
        }

        public virtual bool IsDefault
        {
            get
            {
                return isDefault;
            }
            set
            {
                this.Set(this, "IsDefault", ref isDefault, value);
            }
        }

        public virtual bool IsInPhoneBook
        {
            get
            {
                return isInPhoneBook;
            }
            set
            {
                this.Set(this, "IsInPhoneBook", ref isInPhoneBook, value);
            }
        }

        public virtual string LastName
        {
            get
            {
                return lastName;
            }
            set
            {
                this.Set(this, "LastName", ref lastName, value);
            }
        }

        public virtual Practice MainPractice
        {
            get
            {
                return mainPractice;
            }
            set
            {
                this.Set(this, "MainPractice", ref mainPractice, value);
            }
        }

        /// <summary>
        /// Read-only. It holds the output of Encryptor.Encrypt rather than the typed text; call
        /// Encrypt to change it.
        /// </summary>
        public virtual string Password { get { return password; } }

        public virtual Guid UniqueId
        {
            get
            {
                return uniqueId;
            }
            set
            {
                this.Set(this, "UniqueId", ref uniqueId, value);
            }
        }

        #endregion 

        #region Data members

        private DateTime activationDate;

        private bool isInPhoneBook;

        private Practice mainPractice;

        private Guid uniqueId;

        private decimal fee = 0m; //0 euro by default

        private string firstName = string.Empty;

        private string header = "This is the default user. Please configure one";

        /// <summary>
        /// New users start as the default one, which matches the placeholder header above.
        /// </summary>
        private bool isDefault = true;

        private string lastName = string.Empty;

        private string password = string.Empty;

        #endregion

        #region Method override

        public override string ToString()
        {
            // First and last name joined by a space, without the upper-casing that FullName
            // applies.
            return FirstName + " " + LastName;
        }
        #endregion

        #region Public methods

        public virtual string DecryptPassword()
        {
            // Passes the stored value to Encryptor.Decrypt on every call; nothing is cached.
            return Encryptor.Decrypt(password);
        }

        public virtual void Encrypt(string password)
        {
            // The parameter hides the field, so this.password is needed to store the encrypted
            // result.
            this.password = Encryptor.Encrypt(password);
        }
        #endregion
    }
}
