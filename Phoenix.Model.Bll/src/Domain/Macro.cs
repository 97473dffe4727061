/*
 * A text template whose placeholder tags Bind fills in from a patient and the clock. GetTag maps
 * each Predifined value to its tag. Bind copies Text into BindedText, replaces each tag in turn,
 * and marks the macro as configured. Writes to Text, Title and BindedText go through Set on this
 * object.
 */
using System;
using System.ComponentModel;
using Phoenix.Contracts;
using Phoenix.Helpers.Misc;

namespace Phoenix.Model.Bll.Domain
{
    public class Macro : Poco
    {
        /// <summary>
        /// These are the placeholders Bind replaces. The Description texts are for display, and
        /// GetTag gives the literal tag.
        /// </summary>
        public enum Predifined
        {
            [Description("Today's date")]
            Today,

            [Description("Current time")]
            Now,

            [Description("Age of the patient")]
            PatientAge,

            [Description("Name of the patient")]
            PatientName,

            [Description("Birthdate")]
            BirthDate
        }

        #region Properties

        public virtual string BindedText
        {
            get
            {
                // Trimmed on every read, so leading and trailing blanks of the bound text never
                // reach callers.
                return bindedText.Trim();
            }
            set
            {
                this.Set(this, "BindedText", ref bindedText, value);
            }
        }

        /// <summary>
        /// Becomes true on Bind and is not reset anywhere here.
        /// </summary>
        public virtual bool IsConfigured { get; private set; }

        public virtual string Text
        {
            get
            {
                return text;
            }
            set
            {
                this.Set(this, "Text", ref text, value);
            }
        }

        public virtual string Title
        {
            get
            {
                return title;
            }
            set
            {
                this.Set(this, "Title", ref title, value);
            }
        }

#endregion

        #region Data members

        private string bindedText = string.Empty;

        private string text = string.Empty;

        private string title = string.Empty;

#endregion

        public static string GetTag(Predifined value)
        {
            switch (value)
            {
                case Predifined.Today: 
                    return "<Today>";

                case Predifined.Now: 
                    return "<Now>";

                case Predifined.PatientAge: 
                    return "<PatientAge>";

                case Predifined.PatientName: 
                    return "<PatientName>";

                // The tag for BirthDate is "<DateOfBirth>", not the enum name, so templates must
                // use that spelling.
                case Predifined.BirthDate:
                    return "<DateOfBirth>";

                default:
                    // Any other value goes to Assert.FailsOnEnumeration, and its result is cast
                    // with as, giving null if it is not a string.
                    return Assert.FailsOnEnumeration(value) as string;
            }

        }

        public virtual void Bind(Patient patient)
        {
            var currentTime = System.DateTime.Now;
            // Each field is zero-padded to two digits: 9 h 5 min 7 s gives "09:05:07".
            string time = string.Format("{0:00}:{1:00}:{2:00}", currentTime.Hour, currentTime.Minute, currentTime.Second);

            // This runs before any state changes, so if it throws for a null patient, IsConfigured
            // and BindedText keep their old values.
            Assert.IsNotNull(patient, "patient", "Impossible to configure the macro if no patient is linked to this macro!");

            IsConfigured = true;
            // Binding restarts from Text each time, so rebinding uses fresh values rather than the
            // last result. Example: "Age: <PatientAge>" for a patient aged 42 becomes "Age: 42".
            BindedText = Text;
            BindedText = BindedText.Replace(GetTag(Predifined.Today), DateTime.Today.ToShortDateString());
            BindedText = BindedText.Replace(GetTag(Predifined.Now), time);
            BindedText = BindedText.Replace(GetTag(Predifined.PatientName), patient.ToString());
            BindedText = BindedText.Replace(GetTag(Predifined.PatientAge), DateTimeHelper.GetAge(patient.DateOfBirth).ToString());
            BindedText = BindedText.Replace(GetTag(Predifined.BirthDate), patient.DateOfBirth.ToShortDateString());
        }

        #region ToString()

        public override string ToString()
        {
            return string.Format("Macro: '{0}'", Title);
        }

        #endregion 
    }
}
