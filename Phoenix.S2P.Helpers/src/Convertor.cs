/*
 * Copies the contents of an Access database, read through OleDb, into the Phoenix database through
 * NHibernate. The constructor builds the source connection for the chosen provider and takes the
 * practice, user and doctor types from the DBInsert configuration section. Compute then opens an
 * NHibernate session, runs each Load method to turn one source table into domain objects kept in a
 * list of id and value pairs, and saves them all in one transaction. Load methods find related
 * rows by source id through the Get methods, so tables must be loaded in the order Compute uses.
 * Meetings, pictures, prescriptions and medical cards are also attached to their patient as they
 * are read.
 */
using Phoenix.Helpers.Misc;
using Phoenix.Model.Bll.Domain;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Linq;
using System.Windows.Forms;
using log4net;
using NHibernate;
using NHibernate.Cfg;
using System.Configuration;

namespace Phoenix.S2P.Helpers
{
    /// <summary>
    /// Read all values out of sharpendaII and put them in phoenix
    /// </summary>
    public class Convertor
    {

        /// <summary>
        /// Picks the OleDb provider in the constructor: ACE uses the ACE 12.0 provider and JET the
        /// Jet 4.0 one.
        /// </summary>
        public enum Type
        {
            ACE,
            JET,
        }

        private enum Speciality
        {
            Homeopath,
            Doctor,
        }

        #region FIELDS

        /// <summary>
        /// Format strings whose {0} is replaced by the database path given to the constructor; no
        /// other connection option is set.
        /// </summary>
        const string CONN_STRING_ACE = "Provider=Microsoft.ACE.OLEDB.12.0;Data Source={0};";
        const string CONN_STRING_JET = "Provider=Microsoft.Jet.OLEDB.4.0; Data Source={0};";

        /// <summary>
        /// Shared instances: every patient gets defaultPractice, every meeting meetingType and
        /// every medical card medicalCardType, so one object is shared by all rows rather than one
        /// made per row.
        /// </summary>
        Practice defaultPractice = new Practice();
        DoctorType defaultSpecialisation;
        DoctorType doctor;
        DoctorType homeopath;
        MedicalCardType medicalCardType;
        MeetingType meetingType;
        User user;

        #endregion

        #region CONSTRUCTOR

        /// <summary>
        /// Only builds the connection and the in-memory state; nothing is opened or read until
        /// Compute. A Type value other than ACE or JET, for example one cast from an integer,
        /// throws NotSupportedException.
        /// </summary>
        public Convertor(string dbPath, Type type)
        {
            string connString = string.Empty;
            switch (type)
            {
                case Type.ACE:
                    connString = string.Format(CONN_STRING_ACE, dbPath);
                    break;
                case Type.JET:
                    connString = string.Format(CONN_STRING_JET, dbPath);
                    break;
                default:
                    throw new NotSupportedException(string.Format("The enumeration value '{0}' is not supported!", type));
            }
            Connection = new OleDbConnection(connString);
            Logger = LogManager.GetLogger(typeof(Convertor));

            Logger.InfoFormat("Connection string: {0}", connString);

            doctor = new DoctorType();
            doctor.Title = "Médecin traitant";
            homeopath = new DoctorType();
            homeopath.Title = "Homéopath";
            meetingType = new MeetingType();
            meetingType.Title = "Rendez-vous médical";
            meetingType.Remark = "Done by Sharpenda2Phoenix DB translator";
            medicalCardType = new MedicalCardType();
            medicalCardType.Title = "Fiche médicale";


            // Reads the custom DBInsert section from the application configuration. The practice,
            // the default user, the default specialisation and the doctor and homeopath types all
            // come from it. If the section is missing, GetSection returns null and the next line
            // throws.
            var section = (DbInsert)ConfigurationManager.GetSection("DBInsert");

            defaultPractice = section.Practice;
            user = section.User;
            // The configured user is marked as the default one before SaveAll saves it.
            user.IsDefault = true;

            defaultSpecialisation = section.DefaultSpecialisation;

            homeopath = section.Homeopath;

            doctor = section.Doctor;

            // Lists start empty, and each Load method replaces its list wholesale, so a Get lookup
            // only finds rows of tables already loaded.
            Reputations = new List<Tuple<Reputation>>();
            Doctors = new List<Tuple<Doctor>>();
            Drugs = new List<Tuple<Drug>>();
            DrugTypes = new List<Tuple<DrugType>>();
            Insurances = new List<Tuple<Insurance>>();
            Meetings = new List<Tuple<WorkMeeting>>();
            Patients = new List<Tuple<Patient>>();
            Pictures = new List<Tuple<Picture>>();
            Prescriptions = new List<Tuple<Prescription>>();
        }

        #endregion

        #region EVENTS

        /// <summary>
        /// Neither event carries data. A handler learns the outcome only from which one fires, and
        /// the details of a failure are in the log.
        /// </summary>
        public event EventHandler ErrorOccured;

        public event EventHandler Finished;

        #endregion

        #region PROPERTIES
        /// <summary>
        /// Each list pairs a source table id with the domain object built from its row; the Get
        /// methods search these lists by id.
        /// </summary>
        public List<Tuple<Reputation>> Reputations { get; set; }
        /// <summary>
        /// Set by ConfigureDB and disposed, along with its factory, at the end of Compute.
        /// </summary>
        public ISession Session { get; set; }
        OleDbConnection Connection { get; set; }
        List<Tuple<Doctor>> Doctors { get; set; }
        List<Tuple<Drug>> Drugs { get; set; }
        List<Tuple<DrugType>> DrugTypes { get; set; }
        List<Tuple<Insurance>> Insurances { get; set; }
        ILog Logger { get; set; }
        List<Tuple<WorkMeeting>> Meetings { get; set; }
        List<Tuple<Patient>> Patients { get; set; }
        List<Tuple<Picture>> Pictures { get; set; }
        List<Tuple<Prescription>> Prescriptions { get; set; }

        #endregion

        #region PUBLIC METHODS

        /// <summary>
        /// Runs the whole conversion: configure the target session, read every source table, then
        /// save everything. Finished is raised only when every step succeeds. Otherwise the
        /// exception is logged as fatal and ErrorOccured is raised instead. Either way the source
        /// connection and the target session are closed and the timings are logged.
        /// </summary>
        public void Compute()
        {
            // One report per phase: the whole run, reading and writing. All three are logged after
            // the run, even a failed one.
            var reportExec = Benchmark.GetReport();
            var readReport = Benchmark.GetReport();
            var writeReport = Benchmark.GetReport();

            using (var benchmarkExec = new Benchmark(reportExec))
            {
                try
                {

                    // Runs before the source connection opens. If it throws, Session stays null
                    // and the finally block skips disposing it.
                    ConfigureDB();

                    Connection.Open();

                    using (var benchmarkRead = new Benchmark(readReport))
                    {
                        // The order matters. LoadPatients looks up reputations, insurances and
                        // doctors, and LoadMeetings, LoadPictures and LoadPrescriptions look up
                        // patients. LoadDrugs looks up drug types, and LoadPrescriptions looks up
                        // drugs. Moving a call ahead of what it depends on makes its lookups run
                        // against an empty list.
                        LoadReputations();
                        LoadInsurances();
                        LoadDoctors();
                        LoadPatients();
                        LoadMeetings();
                        LoadDrugTypes();
                        LoadDrugs();
                        LoadPrescriptions();
                        LoadPictures();
                    }

                    using (var benchmarkWrite = new Benchmark(writeReport))
                    {
                        SaveAll();
                    }

                    // Reached only after SaveAll has committed.
                    Finished.Raise(this, EventArgs.Empty);
                }
                catch (Exception ex)
                {
                    // The exception is swallowed here, so callers learn of the failure only
                    // through ErrorOccured and the log.
                    Logger.Fatal(ex);
                    ErrorOccured.Raise(this, EventArgs.Empty);
                }
                finally
                {
                    // Runs after both success and failure.
                    Connection.Close();
                    // Disposing the session rolls back a transaction that a failure left open and
                    // releases its connection; its factory is closed after it.
                    if (Session != null)
                    {
                        Session.Dispose();
                        Session.SessionFactory.Dispose();
                    }
                }
            }

            Logger.InfoFormat("Execution time: {0:0.000} sec - Read time: {1:0.000} - Write time: {2:0.000}",
                reportExec.ElapsedSeconds, readReport.ElapsedSeconds, writeReport.ElapsedSeconds);
        }

        #endregion

        #region PRIVATE METHODS

        /// <summary>
        /// Adds a card only when the column FICHE_SUPPL_ plus suffix holds non-empty text. For
        /// suffix "3" it reads FICHE_SUPPL_3 and titles the card "Fiche médicale supplémentaire 3".
        /// The text is stored as RTF, and both dates take Derniere_MAJ, or today when that column
        /// is null.
        /// </summary>
        void AddAdditionalMedicalCard(DataRow row, Patient thisPatient, string suffix)
        {
            // The DBNull test comes first because casting DBNull to string would throw.
            if (!row["FICHE_SUPPL_" + suffix].Equals(DBNull.Value) && !String.IsNullOrEmpty((string)row["FICHE_SUPPL_" + suffix]))
            {
                var additionalCard = new MedicalCard();
                additionalCard.Title = "Fiche médicale supplémentaire " + suffix;

                additionalCard.Remark = ConvertIntoRtf((string)row["FICHE_SUPPL_" + suffix]);
                additionalCard.Type = medicalCardType;
                additionalCard.CreationDate = additionalCard.UpdateDate = !row["Derniere_MAJ"].Equals(DBNull.Value) ? (DateTime?)(row["Derniere_MAJ"]) : DateTime.Today;
                thisPatient.Add(additionalCard);
            }
        }

        /// <summary>
        /// Same rule as AddAdditionalMedicalCard, applied to the FicheMedicale column with a fixed
        /// title.
        /// </summary>
        void AddMedicalCard(DataRow row, Patient thisPatient)
        {
            if (!row["FicheMedicale"].Equals(DBNull.Value) && !String.IsNullOrEmpty((string)row["FicheMedicale"]))
            {
                var medicalCard = new MedicalCard();
                medicalCard.Title = "Fiche médicale";

                medicalCard.Remark = ConvertIntoRtf((string)row["FicheMedicale"]);
                medicalCard.Type = medicalCardType;
                medicalCard.CreationDate = medicalCard.UpdateDate = !row["Derniere_MAJ"].Equals(DBNull.Value) ? (DateTime?)(row["Derniere_MAJ"]) : DateTime.Today;
                thisPatient.Add(medicalCard);
            }
        }

        /// <summary>
        /// Configure reads NHibernate's settings from its default configuration source, and
        /// mappings are loaded from the Phoenix.Model.DAL assembly. The factory is not kept in a
        /// field; Compute reaches it again through Session.SessionFactory to dispose it.
        /// </summary>
        void ConfigureDB()
        {
            Logger.Debug("Configuring Phoenix database");
            NHibernate.Cfg.Configuration configuration = new NHibernate.Cfg.Configuration();
            configuration.Configure().AddAssembly("Phoenix.Model.DAL");

            ISessionFactory factory = configuration.BuildSessionFactory();
            Session = factory.OpenSession();
        }

        /// <summary>
        /// Converts plain text to RTF by letting a WinForms RichTextBox render it. The control is
        /// disposed as soon as its Rtf has been read.
        /// </summary>
        string ConvertIntoRtf(string text)
        {
            using (var rtb = new RichTextBox() { Text = text })
            {
                return rtb.Rtf;
            }
        }

        /// <summary>
        /// Loads the whole result of the query into a new DataSet under a table named items, which
        /// callers read as Tables[0]. Fill opens the connection itself if it is closed and leaves
        /// it in the state it found it.
        /// </summary>
        DataSet ExecuteQuery(string query)
        {
            var set = new DataSet();
            var command = new OleDbCommand(query, Connection);
            var adapter = new OleDbDataAdapter(command);
            adapter.Fill(set, "items");
            return set;
        }

        /// <summary>
        /// Each Get method returns the Value of the first pair whose ID equals the source id. The
        /// matching list must already be loaded for the id to be found.
        /// </summary>
        Doctor GetDoctor(long id)
        {
            if (Doctors == null)
                LoadDoctors();
            return Doctors.Where(doctor => doctor.ID == id).FirstOrDefault().Value;
        }

        Drug GetDrug(long id)
        {
            if (Drugs == null)
                LoadDrugs();
            return Drugs.Where(drug => drug.ID == id).FirstOrDefault().Value;
        }

        DrugType GetDrugType(long id)
        {
            if (DrugTypes == null)
                LoadDrugTypes();
            return DrugTypes.Where(type => type.ID == id).FirstOrDefault().Value;
        }

        Insurance GetInsurance(long id)
        {
            if (Insurances == null)
                LoadInsurances();
            return Insurances.Where(insurance => insurance.ID == id).FirstOrDefault().Value;
        }

        /// <summary>
        /// Used by LoadMeetings, LoadPictures and LoadPrescriptions, which then attach their object
        /// to the returned patient.
        /// </summary>
        Patient GetPatient(long id)
        {
            if (Patients == null)
                LoadPatients();
            return Patients.Where(patient => patient.ID == id).FirstOrDefault().Value;
        }

        Reputation GetReputation(long id)
        {
            if (Reputations == null)
                LoadReputations();
            return Reputations.Where(reputation => reputation.ID == id).FirstOrDefault().Value;
        }

        /// <summary>
        /// Builds one Doctor per Medecin row. Text columns are copied only when non-null, with the
        /// last name upper-cased. An Address is always set, even when every part of it is empty.
        /// </summary>
        void LoadDoctors()
        {
            var list = new List<Tuple<Doctor>>();

            var set = ExecuteQuery("SELECT * FROM Medecin;");
            Logger.InfoFormat("Loaded {0} doctors", set.Tables[0].Rows.Count);
            foreach (DataRow row in set.Tables[0].Rows)
            {
                var thisDoctor = new Doctor();
                var id = (int)row["id_medecin"];
                if (!row["Prenom"].Equals(DBNull.Value))
                    thisDoctor.FirstName = (string)row["Prenom"];
                if (!row["Nom"].Equals(DBNull.Value))
                    thisDoctor.LastName = ((string)row["Nom"]).ToUpper();
                var thisAddress = new Address();
                if (!row["Adresse"].Equals(DBNull.Value))
                    thisAddress.Street = (string)row["Adresse"];
                if (!row["Ville"].Equals(DBNull.Value))
                    thisAddress.City = (string)row["Ville"];
                if (!row["CodePostal"].Equals(DBNull.Value))
                    thisAddress.PostalCode = (string)row["CodePostal"];
                thisDoctor.Address = thisAddress;
                if (!row["Telephone"].Equals(DBNull.Value))
                    thisDoctor.PhonePro = (string)row["Telephone"];
                if (!row["Fax"].Equals(DBNull.Value))
                    thisDoctor.MobilePro = (string)row["Fax"];

                // Both flags are cast directly, so neither may be null. MedecinTraitant wins: a
                // row with both flags true becomes a doctor, one with only Homeopathe a homeopath,
                // and one with neither gets the default specialisation.
                var doc = (bool)row["MedecinTraitant"];
                var homeo = (bool)row["Homeopathe"];
                if (doc)
                    thisDoctor.Specialisation = doctor;
                else if (homeo)
                    thisDoctor.Specialisation = homeopath;
                else
                    thisDoctor.Specialisation = defaultSpecialisation;

                list.Add(new Tuple<Doctor>(id, thisDoctor));
            }
            Doctors = list;
        }

        /// <summary>
        /// Must run after LoadDrugTypes, because each drug's type is looked up by id_Type. A null
        /// id_Type leaves Type unset.
        /// </summary>
        void LoadDrugs()
        {
            var set = ExecuteQuery("SELECT * FROM Medicament");
            Logger.InfoFormat("Loaded {0} drugs", set.Tables[0].Rows.Count);

            var list = new List<Tuple<Drug>>();
            foreach (DataRow row in set.Tables[0].Rows)
            {
                var drugPrescribed = new Drug();
                var id = (int)row["id_Medicament"];
                if (!row["Nom"].Equals(DBNull.Value))
                    drugPrescribed.Title = (string)row["Nom"];
                if (!row["Rmq"].Equals(DBNull.Value))
                    drugPrescribed.Remark = (string)row["Rmq"];
                if (!row["id_Type"].Equals(DBNull.Value))
                    drugPrescribed.Type = GetDrugType((int)row["id_Type"]);

                list.Add(new Tuple<Drug>(id, drugPrescribed));
            }
            Drugs = list;
        }

        /// <summary>
        /// Type and Rmq become title and remark, each left unset when null.
        /// </summary>
        void LoadDrugTypes()
        {
            var set = ExecuteQuery("SELECT * FROM Type_Medicament");
            Logger.InfoFormat("Loaded {0} drug types", set.Tables[0].Rows.Count);

            var list = new List<Tuple<DrugType>>();
            foreach (DataRow row in set.Tables[0].Rows)
            {
                var type = new DrugType();
                var id = (int)row["id_Type"];
                if (!row["Type"].Equals(DBNull.Value))
                    type.Title = (string)row["Type"];
                if (!row["Rmq"].Equals(DBNull.Value))
                    type.Remark = (string)row["Rmq"];

                list.Add(new Tuple<DrugType>(id, type));
            }
            DrugTypes = list;
        }

        /// <summary>
        /// A null Type leaves the title unset, while an empty one becomes "N.A.".
        /// </summary>
        void LoadInsurances()
        {
            var set = ExecuteQuery("SELECT * FROM Honoraire;");
            Logger.InfoFormat("Loaded {0} insurances", set.Tables[0].Rows.Count);

            var list = new List<Tuple<Insurance>>();
            foreach (DataRow row in set.Tables[0].Rows)
            {
                var insurance = new Insurance();
                var id = (int)row["id_Honoraire"];
                if (!row["Type"].Equals(DBNull.Value))
                {
                    var title = (string)row["Type"];
                    insurance.Title = string.IsNullOrEmpty(title) ? "N.A." : title;
                }

                list.Add(new Tuple<Insurance>(id, insurance));
            }
            Insurances = list;
        }

        /// <summary>
        /// Each meeting gets the shared meeting type and is added both to its patient and to
        /// Meetings. id_Patient must be non-null and its patient already loaded.
        /// </summary>
        void LoadMeetings()
        {
            var list = new List<Tuple<WorkMeeting>>();

            var set = ExecuteQuery("SELECT * FROM RendezVous;");
            Logger.InfoFormat("Loaded {0} meetings", set.Tables[0].Rows.Count);

            foreach (DataRow row in set.Tables[0].Rows)
            {
                var thisMeeting = new WorkMeeting();
                var id = (int)row["id_Rdv"];

                thisMeeting.Type = meetingType;
                if (!row["came_to_rdv"].Equals(DBNull.Value))
                    thisMeeting.PatientCame = (bool)row["came_to_rdv"];
                if (!row["a_paye"].Equals(DBNull.Value))
                    thisMeeting.IsPayed = (bool)row["a_paye"];
                if (!row["Debut"].Equals(DBNull.Value))
                    thisMeeting.StartDate = (DateTime)row["Debut"];
                if (!row["Fin"].Equals(DBNull.Value))
                    thisMeeting.EndDate = (DateTime)row["Fin"];
                if (!row["Titre"].Equals(DBNull.Value))
                    thisMeeting.Title = (string)row["Titre"];
                if (!row["Message"].Equals(DBNull.Value))
                    thisMeeting.Remark = (string)row["Message"];

                var patient = GetPatient((int)row["id_Patient"]);
                patient.Add(thisMeeting);

                list.Add(new Tuple<WorkMeeting>(id, thisMeeting));
            }
            Meetings = list;
        }

        /// <summary>
        /// Nom, DateNaissance and Prem_Consult are cast directly, so a null in any of them throws
        /// and aborts the whole conversion. Columns read with as become null instead.
        /// </summary>
        void LoadPatients()
        {
            var set = ExecuteQuery("SELECT * FROM PATIENT");
            Logger.InfoFormat("Loaded {0} patients", set.Tables[0].Rows.Count);

            var list = new List<Tuple<Patient>>();
            foreach (DataRow row in set.Tables[0].Rows)
            {
                var thisPatient = new Patient();
                var id = (int)row["id_patient"];
                thisPatient.LastName = (string)row["Nom"];
                // as string turns a DBNull into null rather than throwing.
                thisPatient.FirstName = row["Prenom"] as string;

                thisPatient.PlaceOfBirth = row["Lieu_Naissance"] as string;
                thisPatient.DateOfBirth = (DateTime)row["DateNaissance"];

                var address = new Address();
                address.Street = row["Adresse"] as string;
                address.City = row["Ville"] as string;
                address.PostalCode = row["Code_Postal"] as string;
                thisPatient.Address = address;

                thisPatient.PhonePrivate = row["Telephone_Prive"] as string;
                thisPatient.PhonePro = row["Telephone_Professionel"] as string;
                if (!row["Sexe"].Equals(DBNull.Value))
                    thisPatient.Sex = ((string)row["Sexe"]).ToUpper();
                thisPatient.Mail = row["Mail"] as string;
                thisPatient.InscriptionDate = (DateTime)row["Prem_Consult"];

                // The two reason columns are joined with no separator, a null one adding nothing. For
                // example, "Back" and "ache" give "Backache".
                thisPatient.Reason = (row["Motif_1"] as string) + (row["Motif_2"] as string);
                // A null id leaves the patient without a reputation or an insurance.
                // LoadReputations and LoadInsurances must have run already.
                thisPatient.Reputation = !row["id_Reputation"].Equals(DBNull.Value) ? GetReputation((int)row["id_Reputation"]) : null;

                thisPatient.Insurance = !row["id_Honoraire"].Equals(DBNull.Value) ? GetInsurance((int)row["id_Honoraire"]) : null;

                // The attending doctor and the homeopath go into the same doctor collection; with
                // both ids set, two doctors are added.
                if (!row["id_Medecin"].Equals(DBNull.Value))
                    thisPatient.Add(GetDoctor((int)row["id_Medecin"]));
                if (!row["id_Homeopathe"].Equals(DBNull.Value))
                    thisPatient.Add(GetDoctor((int)row["id_Homeopathe"]));

                // When Derniere_MAJ is null, the last update falls back to the first consultation
                // date, so a row with no update gets its Prem_Consult value.
                var lastUpdate = row["Derniere_MAJ"];
                thisPatient.LastUpdate = lastUpdate == null || lastUpdate.Equals(DBNull.Value) ?
                                                (DateTime)row["Prem_Consult"]
                                              : (DateTime)row["Derniere_MAJ"];

                thisPatient.Practice = defaultPractice;

                // The main card comes first, then the four extra ones in order 1 to 4. Each is
                // added only if its column has text.
                AddMedicalCard(row, thisPatient);
                AddAdditionalMedicalCard(row, thisPatient, "1");
                AddAdditionalMedicalCard(row, thisPatient, "2");
                AddAdditionalMedicalCard(row, thisPatient, "3");
                AddAdditionalMedicalCard(row, thisPatient, "4");

                list.Add(new Tuple<Patient>(id, thisPatient));
            }
            Patients = list;
        }

        /// <summary>
        /// BinPic is preferred and Thumb is used only when BinPic is null. With both null the
        /// picture has no bitmap.
        /// </summary>
        void LoadPictures()
        {
            var list = new List<Tuple<Picture>>();
            var set = ExecuteQuery("SELECT * FROM Photo;");
            Logger.InfoFormat("Loaded {0} pictures", set.Tables[0].Rows.Count);

            foreach (DataRow row in set.Tables[0].Rows)
            {
                var thisPicture = new Picture();
                var id = (int)row["id_Photo"];
                if (!row["Remarques"].Equals(DBNull.Value))
                    thisPicture.Remark = (string)row["Remarques"];
                if (!row["BinPic"].Equals(DBNull.Value))
                    thisPicture.Bitmap = (byte[])row["BinPic"];
                else if (!row["Thumb"].Equals(DBNull.Value))
                    thisPicture.Bitmap = (byte[])row["Thumb"];

                var patient = GetPatient((int)row["id_Patient"]);
                patient.Add(thisPicture);

                list.Add(new Tuple<Picture>(id, thisPicture));
            }
            Pictures = list;
        }

        /// <summary>
        /// Each row yields one prescription holding exactly one drug, looked up by id_Medicament,
        /// so LoadDrugs must run first. The prescription is then attached to its patient.
        /// </summary>
        void LoadPrescriptions()
        {
            var set = ExecuteQuery("SELECT * FROM Prescription");
            Logger.InfoFormat("Loaded {0} prescriptions", set.Tables[0].Rows.Count);

            var list = new List<Tuple<Prescription>>();
            foreach (DataRow row in set.Tables[0].Rows)
            {
                var thisPrescription = new Prescription();
                var id = (int)row["id_Prescription"];
                if (!row["Date_P"].Equals(DBNull.Value))
                    thisPrescription.CreationDate = (DateTime)row["Date_P"];
                if (!row["Rmq"].Equals(DBNull.Value))
                    thisPrescription.Remark = (string)row["Rmq"];
                thisPrescription.Drugs.Add(GetDrug((int)row["id_Medicament"]));

                var patient = GetPatient((int)row["id_Patient"]);
                patient.Add(thisPrescription);

                list.Add(new Tuple<Prescription>(id, thisPrescription));
            }
            Prescriptions = list;
        }

        /// <summary>
        /// Label is cast directly and must not be null; an empty label becomes "N.A.".
        /// </summary>
        void LoadReputations()
        {
            var list = new List<Tuple<Reputation>>();
            var set = ExecuteQuery("SELECT * FROM REPUTATION");
            Logger.InfoFormat("Loaded {0} reputations", set.Tables[0].Rows.Count);

            Connection.Close();
            foreach (DataRow row in set.Tables[0].Rows)
            {
                var thisReputation = new Reputation();
                var id = (int)row["id_Reputation"];
                var title = (string)row["Label"];
                thisReputation.Title = string.IsNullOrEmpty(title) ? "N.A." : title;

                list.Add(new Tuple<Reputation>(id, thisReputation));
            }
            Reputations = list;
        }

        /// <summary>
        /// Saves the user and every list in one transaction, in the order shown. Nothing is
        /// committed unless every save succeeds, and any exception propagates to Compute.
        /// </summary>
        void SaveAll()
        {
            Logger.Debug("Start saving transaction...");
            Session.Transaction.Begin();

            Session.Save(user);

            foreach (var doctor in Doctors)
                Session.Save(doctor.Value);
            Logger.Info("Doctors done...");
            foreach (var insurance in Insurances)
                Session.Save(insurance.Value);
            Logger.Info("Insurances done...");
            foreach (var reputation in Reputations)
                Session.Save(reputation.Value);
            Logger.Info("Reputations done...");
            foreach (var type in DrugTypes)
                Session.Save(type.Value);
            Logger.Info("DrugTypes done...");
            foreach (var drug in Drugs)
                Session.Save(drug.Value);
            Logger.Info("Drugs done...");
            foreach (var prescription in Prescriptions)
                Session.Save(prescription.Value);
            Logger.Info("Prescriptions done...");
            foreach (var meeting in Meetings)
                Session.Save(meeting.Value);
            Logger.Info("Meetings done...");
            foreach (var patient in Patients)
                Session.Save(patient.Value);
            Logger.Info("Patients done...");

            // Commit flushes the saved objects to the database. If it throws, Compute reports the
            // failure through ErrorOccured.
            Session.Transaction.Commit();
            Logger.Debug("Transaction commited");
        }

        #endregion
    }
}
