/*
 * Reads the DBInsert configuration section into domain objects for seeding a new database. The
 * static constructor registers its seven attributes as strings that default to empty, and each
 * property builds an object from them. Practice is created once and cached, while User,
 * DefaultSpecialisation, Homeopath and Doctor return a new object on every read. Each new User
 * gets the cached Practice as its main practice, so all users share one practice instance.
 */
using System.Configuration;
using Phoenix.Model.Bll.Domain;

namespace Phoenix.S2P.Helpers
{
    /// <summary>
    /// The "DBInsert" section of the calling program's .config: what the conversion adds to the new
    /// database. The default user works in the practice.
    /// <code>&lt;DBInsert practice="..." practicePhone="..." userFirstName="..." userLastName="..."
    /// defaultSpecialisation="..." homeopath="..." doctor="..." /&gt;</code>
    /// </summary>
    public class DbInsert : ConfigurationSection
    {
        private Practice practice;


        public Practice Practice
        {
            get
            {
                if (practice == null)
                    practice = new Practice { Title = (string)this["practice"], Phone = (string)this["practicePhone"], Address = new Address() };
                return practice;
            }
        }

        public User User
        {
            get
            {
                // Returns a new User on each read, so two reads give different objects; keep the
                // one you insert.
                return new User { FirstName = (string)this["userFirstName"], LastName = (string)this["userLastName"], MainPractice = Practice };
            }
        }

        public DoctorType DefaultSpecialisation
        {
            get
            {
                return new DoctorType { Title = (string)this["defaultSpecialisation"] };
            }
        }

        public DoctorType Homeopath
        {
            get
            {
                return new DoctorType { Title = (string)this["homeopath"] };
            }
        }

        public DoctorType Doctor
        {
            get
            {
                return new DoctorType { Title = (string)this["doctor"] };
            }
        }

        private static readonly ConfigurationPropertyCollection properties = new ConfigurationPropertyCollection();

        static DbInsert()
        {
            // A missing attribute reads as an empty string rather than null, so the string casts
            // in the properties never receive null.
            foreach (var name in new[] { "practice", "practicePhone", "userFirstName", "userLastName", "defaultSpecialisation", "homeopath", "doctor" })
                properties.Add(new ConfigurationProperty(name, typeof(string), string.Empty));
        }

        protected override ConfigurationPropertyCollection Properties
        {
            get
            {
                return properties;
            }
        }
    }
}
