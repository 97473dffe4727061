/*
 * Tests for the patient repository, each storing patients with their linked records and reading
 * them back after Reopen() through a repository fetched again from RepositoryFactory. NewPatient
 * gives every patient the same inscription date and city, so the date filters in the searches and
 * the address readback have known values. The tests cover searching by name, birth date and
 * inscription date, adding doctors and medical cards through Update, and a full record: relations,
 * BMI, pictures, prescriptions, pathologic events and meetings. The last test also checks that the
 * relation rows are removed once the family is cleared.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Phoenix.Model.Bll.Domain;
using Phoenix.Model.Bll.Interface;
using Phoenix.Model.Dal;
using Xunit;

namespace Phoenix.Tests
{
    public class PatientRepositoryTests : DatabaseTest
    {
        /// <summary>
        /// Every patient made here has the inscription date 2020-01-02, so a search on that date
        /// matches all of them and a search on 2021-01-02 matches none.
        /// </summary>
        private static Patient NewPatient(string first, string last, DateTime birth)
        {
            return new Patient { FirstName = first, LastName = last, DateOfBirth = birth, InscriptionDate = new DateTime(2020, 1, 2), Address = new Address { City = "Namur" } };
        }

        [Fact]
        public void APatientIsCreatedWithItsDoctorsAndFoundAgain()
        {
            var repository = RepositoryFactory.Get<IPatientRepository>();
            var patient = NewPatient("Marc-Olivier", "DUMONT", new DateTime(1980, 3, 15));
            patient.Add(new Doctor { FirstName = "Ann", LastName = "HOUSE", Specialisation = new DoctorType { Title = "GP" } });
            repository.Create(patient);
            // A second patient lets the name and date searches show that they narrow the result
            // rather than return every row.
            repository.Create(NewPatient("Zoe", "ADAMS", new DateTime(1990, 5, 6)));
            Reopen();

            // The repository is fetched again after Reopen() instead of reusing the earlier one.
            repository = RepositoryFactory.Get<IPatientRepository>();
            // "du" has to match DUMONT and not ADAMS, so Single() fails if the last-name filter
            // ignores the text or matches both patients.
            var found = repository.Search(new Patient { LastName = "du", InscriptionDate = DateTime.MinValue }).Single();
            Assert.Equal("Marc-Olivier", found.FirstName);
            Assert.Equal("Namur", found.Address.City);
            Assert.Equal("GP", found.Doctors.Single().Specialisation.Title);
            Assert.Equal(found, repository.GetById(found.ID));
            // With these two patients stored, the test expects GetDebugPatient to return the same
            // patient as the search.
            Assert.Equal(found, repository.GetDebugPatient());
            Assert.Single(repository.Search(new Patient { FirstName = "Zo", InscriptionDate = DateTime.MinValue }));
            Assert.Single(repository.Search(new Patient { DateOfBirth = new DateTime(1990, 5, 6), InscriptionDate = DateTime.MinValue }));
            // Both patients share the inscription date from NewPatient, so this date returns 2
            // rows and the 2021 date on the next line returns none.
            Assert.Equal(2, repository.Search(new Patient { InscriptionDate = new DateTime(2020, 1, 2) }).Count);
            Assert.Empty(repository.Search(new Patient { InscriptionDate = new DateTime(2021, 1, 2) }));
            // "*" returns every patient, and the expected order ADAMS, DUMONT is the reverse of
            // the order in which they were created, so the results must come back sorted by last
            // name.
            Assert.Equal(new[] { "ADAMS", "DUMONT" }, repository.Search(new Patient { LastName = "*" }).Select(item => item.LastName));

            repository.ClearFromRepository(found);
            // ClearFromRepository is expected to empty the patient's in-memory Doctors collection.
            Assert.Empty(found.Doctors);
        }

        [Fact]
        public void UpdateStoresNewDoctorsAndMedicalCards()
        {
            var repository = RepositoryFactory.Get<IPatientRepository>();
            var patient = NewPatient("John", "DOE", new DateTime(1970, 1, 1));
            // The patient is stored first without children, so the doctor and card added next can
            // only reach the database through Update.
            repository.Create(patient);
            patient.Add(new Doctor { LastName = "WHO" });
            patient.Add(new MedicalCard { Title = "Card", Remark = "r", Type = new MedicalCardType { Title = "Main" } });
            repository.Update(patient);
            Reopen();

            var found = RepositoryFactory.Get<IPatientRepository>().GetById(patient.ID);
            Assert.Equal("WHO", found.Doctors.Single().LastName);
            Assert.Equal("Main", found.MedicalCards.Single().Type.Title);
        }

        [Fact]
        public void ThePatientsRecordIsSavedWithItAndReadBack()
        {
            // Each relation type points to the other through UpsideDown, and both are created in a
            // single list call after the pair is complete.
            var parent = new RelationType { Title = "Parent" };
            var child = new RelationType { Title = "Child", UpsideDown = parent };
            parent.UpsideDown = child;
            RepositoryFactory.Get<IRelationTypeRepository>().Create(new List<RelationType> { parent, child });
            var son = NewPatient("Bob", "DOE", new DateTime(2000, 1, 1));
            // The son is stored first so that the mother's relation refers to an existing patient.
            RepositoryFactory.Get<IPatientRepository>().Create(son);

            // The drug and the pathology are stored through their own repositories before the
            // mother, whose prescription and event refer to them.
            var drug = new Drug { Title = "Aspirin" };
            RepositoryFactory.Get<IDrugRepository>().Create(drug);
            var flu = new Pathology { Title = "Flu" };
            RepositoryFactory.Get<IPathologyRepository>().Create(flu);

            var mother = NewPatient("Ann", "DOE", new DateTime(1970, 1, 1));
            // Only the mother's side of the relation is added; the son gets nothing here.
            mother.Add(new Relation { Patient = mother, Member = son, Type = parent });
            mother.Add(new BMI { Date = new DateTime(2024, 1, 1), Height = 170, Weight = 60.5 });
            mother.Add(new Picture { Remark = "face", Bitmap = new byte[] { 1, 2, 3 } });
            var prescription = new Prescription { Remark = "daily" };
            prescription.Drugs.Add(drug);
            mother.Add(prescription);
            mother.Add(new PathologicEvent { StartDate = new DateTime(2023, 1, 1), Pathology = flu });
            mother.Add(new WorkMeeting { Title = "Visit", StartDate = new DateTime(2024, 2, 3, 10, 0, 0), Type = new MeetingType { Title = "Consult" } });
            RepositoryFactory.Get<IPatientRepository>().Create(mother);
            Reopen();

            var repository = RepositoryFactory.Get<IPatientRepository>();
            var found = repository.GetById(mother.ID);
            var relation = found.FamilyMembers.Single();
            Assert.Equal("Bob", relation.Member.FirstName);
            Assert.Equal("Parent", relation.Type.Title);
            // The son was saved without any relation, yet the test expects him to come back with
            // exactly one: the inverse of the mother's relation, typed Child and held as the very
            // object that relation.UpsideDown points to.
            var inverse = relation.Member.FamilyMembers.Single();
            Assert.Same(inverse, relation.UpsideDown);
            Assert.Equal("Child", inverse.Type.Title);
            Assert.Equal(60.5, found.BmiHistory.Single().Weight);
            Assert.Equal(new byte[] { 1, 2, 3 }, found.Pictures.Single().Bitmap);
            Assert.Equal("Aspirin", found.Prescriptions.Single().Drugs.Single().Title);
            Assert.Equal("Flu", found.Pathologies.Single().Pathology.Title);
            Assert.Equal("Consult", found.Meetings.Single().Type.Title);
            // The meeting's Patient must resolve to the same instance as the patient loaded by
            // GetById, not to a second copy.
            Assert.Same(found, found.Meetings.Single().Patient);

            // After the clear, both patients are saved, because the son also holds the inverse
            // relation; the last check requires that no relation rows remain in the table.
            found.ClearFamily();
            repository.CreateOrUpdate(found);
            repository.CreateOrUpdate(relation.Member);
            Reopen();
            Assert.Empty(RepositoryFactory.Get<IPatientRepository>().GetById(mother.ID).FamilyMembers);
            Assert.Empty(RepositoryFactory.Get<IRelationRepository>().GetAllRows());
        }
    }
}
