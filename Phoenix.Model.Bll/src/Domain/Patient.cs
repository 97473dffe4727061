/*
 * A patient record built on Person that keeps doctors, meetings, pictures, prescriptions, medical
 * cards, BMI entries, pathologies and family relations in private lists. Collection properties
 * return array copies, so contents change only through the Add and Remove overloads or the Doctors
 * and Prescriptions setters. Family links are kept on both patients: adding or removing a Relation
 * also updates the member's own list with relation.UpsideDown. Equality and hashing go by ID
 * alone.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Phoenix.Helpers.Misc;

namespace Phoenix.Model.Bll.Domain
{
    public class Patient : Person
    {
        public Patient()
        {
            // Only sets the inherited IsMale flag; the lists and inscription date come from field
            // initializers.
            IsMale = false;
        }

        #region Properties

        /// <summary>
        /// Recomputed on each read from DateOfBirth through DateTimeHelper.GetAge and never stored.
        /// </summary>
        public virtual int Age
        {
            get
            {
                return DateTimeHelper.GetAge(this.DateOfBirth);
            }
        }

        public virtual BMI[] BmiHistory
        {
            get
            {
                return bmiHistory.ToArray();
            }
        }

        public virtual DateTime DateOfBirth { get; set; }

        public virtual decimal Debt { get; set; }

        public virtual Doctor[] Doctors
        {
            get
            {
                return doctors.ToArray();
            }
            set
            {
                // Copies the given array into a new list, so later edits to the caller's array
                // don't reach the patient. A null array makes the List constructor throw
                // ArgumentNullException.
                this.doctors = new List<Doctor>(value);
            }
        }

        public virtual Relation[] FamilyMembers
        {
            get
            {
                return this.familyMembers.ToArray();
            }
        }

        public virtual decimal Fee { get; set; }

        public virtual string FullName
        {
            get
            {
                // Upper-cases LastName only: "Ann" and "Dupont" give "Ann DUPONT". A null LastName
                // throws here, unlike ToString.
                return string.Format("{0} {1}", FirstName, LastName.ToUpper());
            }
        }

        public virtual int Height { get; set; }

        public virtual DateTime InscriptionDate
        {
            get
            {
                return this.inscriptionDate;
            }
            set
            {
                this.inscriptionDate = value;
            }
        }

        public virtual Insurance Insurance { get; set; }

        public virtual MedicalCard[] MedicalCards
        {
            get
            {
                // Sorts the stored list by Title and keeps that order before copying it, so reads
                // return cards ordered by title, and GetMedicalCardsOfType inherits that order.
                medicalCards = medicalCards.OrderBy(card => card.Title).ToList();
                return medicalCards.ToArray();
            }
        }

        public virtual MedicalCardType[] MedicalCardTypes
        {
            get
            {
                return this.medicalCardTypes.ToArray();
            }
        }

        public virtual WorkMeeting[] Meetings
        {
            get
            {
                return this.meetings.ToArray();
            }
        }

        public virtual string MobilePrivate { get; set; }

        public virtual PathologicEvent[] Pathologies
        {
            get
            {
                return this.pathologies.ToArray();
            }
        }

        public virtual string PhonePrivate { get; set; }

        public virtual Picture[] Pictures
        { 
            get
            {
                return pictures.ToArray();
            }
        }

        public virtual string PlaceOfBirth { get; set; }

        public virtual Practice Practice { get; set; }

        public virtual Prescription[] Prescriptions
        {
            get
            {
                return prescriptions.ToArray();
            }
            set
            {
                this.prescriptions = new List<Prescription>(value);
            }
        }

        public virtual string Profession { get; set; }

        public virtual string Reason { get; set; }

        public virtual Reputation Reputation { get; set; }

        public virtual bool ToBeDisplayed { get; set; }

        #endregion

        #region Data members

        private IList<BMI> bmiHistory = new List<BMI>();

        private IList<Doctor> doctors = new List<Doctor>();

        private IList<Relation> familyMembers = new List<Relation>();

        /// <summary>
        /// Set at construction, so a new patient's inscription date is the moment of creation until
        /// it is overwritten.
        /// </summary>
        private DateTime inscriptionDate = DateTime.Now;

        private IList<MedicalCard> medicalCards = new List<MedicalCard>();

        private IList<MedicalCardType> medicalCardTypes = new List<MedicalCardType>();

        private IList<WorkMeeting> meetings = new List<WorkMeeting>();

        private IList<PathologicEvent> pathologies = new List<PathologicEvent>();

        private IList<Picture> pictures = new List<Picture>();

        private IList<Prescription> prescriptions = new List<Prescription>();

        #endregion



        #region Public Methods

        public virtual void Add(BMI bmi)
        {
            bmiHistory.Add(bmi);
        }

        public virtual void Add(Doctor doctor)
        {
            doctors.Add(doctor);
        }

        public virtual void Add(MedicalCard medicalCard)
        {
            medicalCards.Add(medicalCard);
        }

        public virtual void Add(MedicalCardType medicalCardType)
        {
            medicalCardTypes.Add(medicalCardType);
        }

        public virtual void Add(PathologicEvent pathology)
        {
            pathologies.Add(pathology);
        }

        public virtual void Add(Picture picture)
        {
            pictures.Add(picture);
        }

        public virtual void Add(Prescription prescription)
        {
            prescriptions.Add(prescription);
        }

        public virtual void Add(WorkMeeting meeting)
        {
            // Points the meeting back at this patient before storing it, so the meeting's Patient
            // matches the patient that added it.
            meeting.Patient = this;
            meetings.Add(meeting);
        }

        public virtual void Add(Relation relation)
        {
            // Rejects a second relation to the same member ID with ArgumentException. It then
            // stores the relation and writes relation.UpsideDown straight into the member's
            // private list, which skips the member's Add and its duplicate check and mirror step.
            int count = familyMembers.Where(current => current.Member.ID == relation.Member.ID).Count();
            if (count > 0)
                throw new ArgumentException("This parent is already in the list");

            familyMembers.Add(relation);
            relation.Member.familyMembers.Add(relation.UpsideDown);
        }

        public virtual void ClearDoctors()
        {
            doctors.Clear();
        }

        public virtual void ClearFamily()
        {
            // Walks from the end because each Remove can also drop entries from this list through
            // the mirror call, and the bounds check skips indices that are gone. Example: with 3
            // relations i starts at 2; if that removal leaves 1 entry, i = 1 is skipped and i = 0
            // removes the last one.
            for (int i = familyMembers.Count - 1; i >= 0; i--)
            {
                if (i < familyMembers.Count)
                    Remove(familyMembers[i]);
            } 
        }

        public override bool Equals(object obj)
        {
            // Def.: 
            // 2 entities are the same if there have the same identity (ie same ID), not the same properties

            if (obj == null)
                return false;

            if (!(obj is Patient))
                return false;

            Patient other = obj as Patient;
            // Objects of other types give false, while subclasses of Patient still compare by ID.
            return other.ID == this.ID;
        }

        public override int GetHashCode()
        {
            // Hashes the ID alone to stay consistent with Equals, so a patient whose ID changes
            // after it is put in a hash set won't be found there.
            return this.ID.GetHashCode();
        }

        public virtual List<MedicalCard> GetMedicalCardsOfType(MedicalCardType type)
        {
            // Filters the title-sorted MedicalCards copy with == and returns a new list that the
            // caller may change.
            return MedicalCards.Where(item => item.Type == type).ToList();
        }

        public virtual void Remove(BMI bmi)
        {
            bmiHistory.Remove(bmi);
        }

        public virtual void Remove(Doctor doctor)
        {
            doctors.Remove(doctor);
        }

        public virtual void Remove(MedicalCard medicalCard)
        {
            medicalCards.Remove(medicalCard);
        }

        public virtual void Remove(MedicalCardType medicalCardType)
        {
            medicalCardTypes.Remove(medicalCardType); 
        }

        public virtual void Remove(PathologicEvent pathology)
        {
            pathologies.Remove(pathology);
        }

        public virtual void Remove(Picture picture)
        {
            pictures.Remove(picture);
        }

        public virtual void Remove(Prescription prescription)
        {
            prescriptions.Remove(prescription);
        }

        public virtual void Remove(WorkMeeting meeting)
        {
            meetings.Remove(meeting);
        }

        public virtual void Remove(Relation relation)
        {
            bool removed = familyMembers.Remove(relation);
            // Only a successful removal calls Member.Remove with the mirror relation, so the
            // back-and-forth stops once one side has nothing left to remove.
            if (removed)
                relation.Member.Remove(relation.UpsideDown);
        }

        public override string ToString()
        {
            // Returns "N.A." when either name is null. Otherwise it gives both names as stored,
            // without FullName's upper-casing.
            return (FirstName == null || LastName == null) ?  "N.A." : string.Format("{0} {1}", FirstName, LastName);
        }

        #endregion
    }
}
