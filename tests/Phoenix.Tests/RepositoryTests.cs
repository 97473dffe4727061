/*
 * Runs the create, update, list, order, delete and reference checks against every repository the
 * factory hands out, then checks the searches of the repositories that have their own. Exercise
 * drives one repository through every shared member. It uses four new items and compares row
 * counts with the count taken before it starts, so rows left by earlier calls do not matter. The
 * counter field gives each made item a distinct number across all Exercise calls of one test. The
 * other tests cover writing objects from an earlier session, rolling back a failed batch,
 * IsReferenced, and the doctor, drug, meeting, prescription, pathology, picture, user, keyword
 * group and BMI searches.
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
    public class RepositoryTests : DatabaseTest
    {
        /// <summary>
        /// Kept across the Exercise calls of one test, so the names or dates made from it differ
        /// between calls; xUnit builds a new class instance for each test, so it restarts at 0 per
        /// test.
        /// </summary>
        private int counter;

        /// <summary>
        /// Every call of the common repository members, on four new items.
        /// </summary>
        private void Exercise<T>(IRepository<T> repository, Func<int, T> make, Func<T, long> id)
        {
            // Counts are compared with this baseline rather than with zero. Example: a baseline of
            // 2 must become 6 after the four writes and 4 after the two deletes.
            int before = repository.GetAllRows().Count;
            // The prefix increment makes the first item get 1. Each call to make gets the next
            // number, so one call of Exercise consumes four numbers.
            T a = make(++counter), b = make(++counter), c = make(++counter), d = make(++counter);
            repository.Create(a);
            // Every item is written exactly once through one of the four create paths (single
            // Create, single CreateOrUpdate, list Create, list CreateOrUpdate), so each of these
            // paths must add a row.
            repository.CreateOrUpdate(b);
            repository.Create(new List<T> { c });
            repository.CreateOrUpdate(new List<T> { d });
            // a and b are already stored, so these updates must not add rows; the count check
            // below would catch a duplicate.
            repository.Update(a);
            repository.Update(new List<T> { b });
            Assert.Equal(before + 4, repository.GetAllRows().Count);
            Assert.Equal(before + 4, repository.GetAllRows(OrderBy.ASC).Count);

            var descending = repository.GetAllRows(OrderBy.DESC);
            // The property name passed to Order has to match the one the id selector reads:
            // Database exposes Id, every other type here exposes ID.
            repository.Order(descending, typeof(T) == typeof(Database) ? "Id" : "ID");
            // The list itself is compared with its own ids sorted ascending, so Order must reorder
            // the given list in place, ascending, turning around the DESC order it was read in.
            Assert.Equal(descending.Select(id).OrderBy(value => value), descending.Select(id));

            // Only a and b are deleted, so every call leaves c and d behind, which is why the next
            // call on the same table needs its own baseline.
            repository.Delete(a);
            repository.Delete(new List<T> { b });
            Assert.Equal(before + 2, repository.GetAllRows().Count);
        }

        [Fact]
        public void EveryRepositoryCreatesUpdatesListsOrdersAndDeletes()
        {
            var day = new DateTime(2024, 1, 1);
            Exercise(RepositoryFactory.Get<IPatientRepository>(), i => new Patient { LastName = "P" + i }, item => item.ID);
            Exercise(RepositoryFactory.Get<IInsuranceRepository>(), i => new Insurance { Title = "I" + i }, item => item.ID);
            Exercise(RepositoryFactory.Get<IDoctorTypeRepository>(), i => new DoctorType { Title = "T" + i }, item => item.ID);
            Exercise(RepositoryFactory.Get<IDoctorRepository>(), i => new Doctor { LastName = "D" + i }, item => item.ID);
            Exercise(RepositoryFactory.Get<IPracticeRepository>(), i => new Practice { Title = "P" + i }, item => item.ID);
            Exercise(RepositoryFactory.Get<IReputationRepository>(), i => new Reputation { Title = "R" + i }, item => item.ID);
            Exercise(RepositoryFactory.Get<IBmiRepository>(), i => new BMI { Date = day.AddDays(i) }, item => item.ID);
            Exercise(RepositoryFactory.Get<IRelationTypeRepository>(), i => new RelationType { Title = "R" + i }, item => item.ID);
            Exercise(RepositoryFactory.Get<IKeywordGroupRepository>(), i => new KeywordGroup { Title = "K" + i }, item => item.ID);
            Exercise(RepositoryFactory.Get<IMacroRepository>(), i => new Macro { Title = "M" + i }, item => item.ID);
            Exercise(RepositoryFactory.Get<IMedicalCardRepository>(), i => new MedicalCard { Title = "C" + i }, item => item.ID);
            Exercise(RepositoryFactory.Get<IMedicalCardTypeRepository>(), i => new MedicalCardType { Title = "T" + i }, item => item.ID);
            // A Relation with no patient, member or type still has to go through every step.
            Exercise(RepositoryFactory.Get<IRelationRepository>(), i => new Relation(), item => item.ID);
            Exercise(RepositoryFactory.Get<IWorkMeetingRepository>(), i => new WorkMeeting { StartDate = day.AddDays(i) }, item => item.ID);
            Exercise(RepositoryFactory.Get<IDrugRepository>(), i => new Drug { Title = "D" + i }, item => item.ID);
            Exercise(RepositoryFactory.Get<IDrugTypeRepository>(), i => new DrugType { Title = "T" + i }, item => item.ID);
            Exercise(RepositoryFactory.Get<IPrescriptionRepository>(), i => new Prescription { CreationDate = day.AddDays(i) }, item => item.ID);
            Exercise(RepositoryFactory.Get<IUserRepository>(), i => new User { LastName = "U" + i }, item => item.ID);
            Exercise(RepositoryFactory.Get<IPathologicEventRepository>(), i => new PathologicEvent { StartDate = day.AddDays(i) }, item => item.ID);
            Exercise(RepositoryFactory.Get<IPathologyRepository>(), i => new Pathology { Title = "P" + i }, item => item.ID);
            Exercise(RepositoryFactory.Get<IPathologyTypeRepository>(), i => new PathologyType { Title = "T" + i }, item => item.ID);
            Exercise(RepositoryFactory.Get<IMeetingRepository>(), i => new Meeting { StartDate = day.AddDays(i) }, item => item.ID);
            Exercise(RepositoryFactory.Get<IPictureRepository>(), i => new Picture { InsertDate = day.AddDays(i) }, item => item.ID);
            // Database items are told apart by Id, matching the "Id" name passed to Order above.
            Exercise(RepositoryFactory.Get<IDatabaseRepository>(), i => new Database(), item => item.Id);
        }

        [Fact]
        public void ItemsOfAnEarlierSessionAreUpdated()
        {
            var one = new DoctorType { Title = "one" };
            var two = new DoctorType { Title = "two" };
            // Both types are created in one list call before Reopen(), and the same objects are
            // then changed and written afterwards.
            RepositoryFactory.Get<IDoctorTypeRepository>().Create(new List<DoctorType> { one, two });
            Reopen();

            one.Title = "first";
            two.Title = "second";
            // One object goes through the single Update and the other through the list Update, so
            // both paths must write an object kept from before Reopen().
            RepositoryFactory.Get<IDoctorTypeRepository>().Update(one);
            RepositoryFactory.Get<IDoctorTypeRepository>().Update(new List<DoctorType> { two });
            Reopen();
            // The titles are sorted here, so the check does not depend on the order GetAllRows
            // returns, and it also requires that no third doctor type exists.
            Assert.Equal(new[] { "first", "second" }, RepositoryFactory.Get<IDoctorTypeRepository>().GetAllRows().Select(type => type.Title).OrderBy(title => title));
        }

        [Fact]
        public void AFailedBatchIsRolledBackAndLaterWritesAreKept()
        {
            var types = RepositoryFactory.Get<IDoctorTypeRepository>();
            // The null second element makes the list Create throw; the final check requires that
            // the valid "lost" item written before it is not kept either.
            Assert.ThrowsAny<Exception>(() => types.Create(new List<DoctorType> { new DoctorType { Title = "lost" }, null }));
            // A write after the failure must still succeed and survive Reopen().
            types.Create(new DoctorType { Title = "kept" });
            Reopen();
            Assert.Equal("kept", RepositoryFactory.Get<IDoctorTypeRepository>().GetAllRows().Single().Title);
        }

        /// <summary>
        /// The unused item is stored here so that IsReferenced is asked about a real row that
        /// nothing points to, while used must be one that another stored item refers to.
        /// </summary>
        private static void Referenced<T>(IRepository<T> repository, T used, T unused)
        {
            repository.Create(unused);
            Assert.True(repository.IsReferenced(used));
            Assert.False(repository.IsReferenced(unused));
        }

        [Fact]
        public void IsReferencedFindsTheItemsInUse()
        {
            // One patient holds every kind of link, so a single graph makes each referenced item
            // in use.
            var patient = new Patient { LastName = "DOE", Insurance = new Insurance(), Reputation = new Reputation(), Practice = new Practice() };
            var doctor = new Doctor { Specialisation = new DoctorType() };
            var card = new MedicalCard { Type = new MedicalCardType() };
            var pathology = new PathologicEvent { Pathology = new Pathology { Type = new PathologyType() } };
            var drug = new Drug { Type = new DrugType() };
            var prescription = new Prescription();
            prescription.Drugs.Add(drug);
            var bmi = new BMI();
            var meeting = new WorkMeeting();
            var relation = new Relation { Patient = patient, Member = new Patient(), Type = new RelationType() };
            patient.Add(doctor);
            patient.Add(card);
            patient.Add(pathology);
            patient.Add(prescription);
            patient.Add(bmi);
            patient.Add(meeting);
            patient.Add(relation);
            // The insurance, reputation, relation type, pathology type, pathology, drug type and
            // drug are created through their own repositories before the patient that refers to
            // them.
            RepositoryFactory.Get<IInsuranceRepository>().Create(patient.Insurance);
            RepositoryFactory.Get<IReputationRepository>().Create(patient.Reputation);
            RepositoryFactory.Get<IRelationTypeRepository>().Create(relation.Type);
            RepositoryFactory.Get<IPathologyTypeRepository>().Create(pathology.Pathology.Type);
            RepositoryFactory.Get<IPathologyRepository>().Create(pathology.Pathology);
            RepositoryFactory.Get<IDrugTypeRepository>().Create(drug.Type);
            RepositoryFactory.Get<IDrugRepository>().Create(drug);
            RepositoryFactory.Get<IPatientRepository>().Create(patient);
            // The user shares the patient's practice as its MainPractice and is created after the
            // patient.
            var user = new User { MainPractice = patient.Practice };
            RepositoryFactory.Get<IUserRepository>().Create(user);

            Referenced(RepositoryFactory.Get<IInsuranceRepository>(), patient.Insurance, new Insurance());
            Referenced(RepositoryFactory.Get<IReputationRepository>(), patient.Reputation, new Reputation());
            Referenced(RepositoryFactory.Get<IPracticeRepository>(), patient.Practice, new Practice());
            Referenced(RepositoryFactory.Get<IDoctorRepository>(), doctor, new Doctor());
            Referenced(RepositoryFactory.Get<IDoctorTypeRepository>(), doctor.Specialisation, new DoctorType());
            Referenced(RepositoryFactory.Get<IMedicalCardRepository>(), card, new MedicalCard());
            Referenced(RepositoryFactory.Get<IMedicalCardTypeRepository>(), card.Type, new MedicalCardType());
            Referenced(RepositoryFactory.Get<IPathologicEventRepository>(), pathology, new PathologicEvent());
            Referenced(RepositoryFactory.Get<IPathologyRepository>(), pathology.Pathology, new Pathology());
            Referenced(RepositoryFactory.Get<IPathologyTypeRepository>(), pathology.Pathology.Type, new PathologyType());
            Referenced(RepositoryFactory.Get<IDrugRepository>(), drug, new Drug());
            Referenced(RepositoryFactory.Get<IDrugTypeRepository>(), drug.Type, new DrugType());
            Referenced(RepositoryFactory.Get<IPrescriptionRepository>(), prescription, new Prescription());
            Referenced(RepositoryFactory.Get<IBmiRepository>(), bmi, new BMI());
            Referenced(RepositoryFactory.Get<IWorkMeetingRepository>(), meeting, new WorkMeeting());
            Referenced(RepositoryFactory.Get<IRelationTypeRepository>(), relation.Type, new RelationType());
            // The test expects IsReferenced to be true even for a new Picture that was never
            // stored.
            Assert.True(RepositoryFactory.Get<IPictureRepository>().IsReferenced(new Picture()));
        }

        [Fact]
        public void DoctorsAreFoundByNameAndSpeciality()
        {
            var gp = new DoctorType { Title = "GP" };
            var homeopath = new DoctorType { Title = "Homeopath" };
            var doctors = RepositoryFactory.Get<IDoctorRepository>();
            doctors.Create(new Doctor { FirstName = "Ann", LastName = "HOUSE", Specialisation = gp });
            doctors.Create(new Doctor { FirstName = "Bob", LastName = "HAHNEMANN", Specialisation = homeopath });
            // Cid ADAMS is created last but is expected first in the results below, so the doctor
            // searches return rows sorted by last name.
            doctors.Create(new Doctor { FirstName = "Cid", LastName = "ADAMS", Specialisation = gp });

            // "ho" must match HOUSE only; HAHNEMANN and ADAMS do not contain it.
            Assert.Equal("HOUSE", doctors.Search(new Doctor { LastName = "ho" }).Single().LastName);
            Assert.Equal("Bob", doctors.Search(new Doctor { FirstName = "B" }).Single().FirstName);
            // Searching by specialisation gp leaves out the homeopath and returns the two GP
            // doctors in last-name order.
            Assert.Equal(new[] { "ADAMS", "HOUSE" }, doctors.Search(new Doctor { Specialisation = gp }).Select(item => item.LastName));
            Assert.Equal(new[] { "ADAMS", "HAHNEMANN", "HOUSE" }, doctors.Search(new Doctor { LastName = "*" }).Select(item => item.LastName));

            var types = RepositoryFactory.Get<IDoctorTypeRepository>();
            // The type search must return the very instance created through the doctor, not a
            // copy.
            Assert.Same(gp, types.Search(gp).Single());
            Assert.True(types.IsReferenced(homeopath));
            // The doctor is fetched by search and then deleted. HAHNEMANN was the only doctor
            // using homeopath, so the type must no longer count as referenced.
            doctors.Delete(doctors.Search(new Doctor { LastName = "HAH" }).Single());
            Assert.False(types.IsReferenced(homeopath));
        }

        [Fact]
        public void DrugSearches()
        {
            var pill = new DrugType { Title = "Pill" };
            var granule = new DrugType { Title = "Granule" };
            RepositoryFactory.Get<IDrugTypeRepository>().Create(new List<DrugType> { pill, granule });
            var drugs = RepositoryFactory.Get<IDrugRepository>();
            drugs.Create(new Drug { Title = "Aspirin", Type = pill });
            drugs.Create(new Drug { Title = "Arnica", Type = granule });

            // "*" lists every drug, while the empty string on the next line lists none.
            Assert.Equal(2, drugs.Search("*").Count);
            Assert.Empty(drugs.Search(""));
            // "spir" lies inside "Aspirin" rather than at its start, so the title search matches
            // substrings.
            Assert.Equal("Aspirin", drugs.Search("spir").Single().Title);
            Assert.Equal("Aspirin", drugs.Search("Aspirin", pill).Single().Title);
            // With both a title and a type given, both must match: Arnica is a granule, so the
            // search is empty.
            Assert.Empty(drugs.Search("Arnica", pill));
            Assert.Empty(drugs.Search(null, pill));
            Assert.Equal("Aspirin", drugs.Search(pill).Single().Title);
            Assert.Empty(drugs.Search((DrugType)null));
        }

        [Fact]
        public void MeetingSearches()
        {
            // day is 2024-03-05 at midnight. The meetings are: the patient's own at 09:00 that
            // day, a work meeting at 09:00 the next day, one at midnight three days later, and two
            // personal meetings at 12:00 on day and on day+1.
            var day = new DateTime(2024, 3, 5);
            var patient = new Patient { LastName = "DOE" };
            var own = new WorkMeeting { StartDate = day.AddHours(9) };
            patient.Add(own);
            RepositoryFactory.Get<IPatientRepository>().Create(patient);
            var work = RepositoryFactory.Get<IWorkMeetingRepository>();
            work.Create(new WorkMeeting { StartDate = day.AddDays(1).AddHours(9) });
            work.Create(new WorkMeeting { StartDate = day.AddDays(3) });
            var meetings = RepositoryFactory.Get<IMeetingRepository>();
            meetings.Create(new Meeting { StartDate = day.AddHours(12), IsPersonal = true });
            meetings.Create(new Meeting { StartDate = day.AddDays(1).AddHours(12), IsPersonal = true });

            // The test expects GetMeetings(patient) to return the 2 work meetings not tied to the
            // patient and to leave out the patient's own meeting.
            Assert.Equal(2, work.GetMeetings(patient).Count);
            Assert.DoesNotContain(own, work.GetMeetings(patient));
            // A single date at 15:00 still finds the 09:00 meeting of that day. The personal 12:00
            // meeting is not in the result, because it is a Meeting and not a WorkMeeting.
            Assert.Same(own, work.GetMeetings(day.AddHours(15)).Single());
            // The end date is taken whole; a meeting at the next midnight is left out.
            Assert.Equal(2, work.GetMeetings(day, day.AddDays(1)).Count);
            // Widening the end by a day adds nothing, because the third work meeting starts at
            // midnight of day+3.
            Assert.Equal(2, work.GetMeetings(day, day.AddDays(2)).Count);
            // The Meeting repository returns only the personal 12:00 meeting, not the 09:00 work
            // meeting on the same day.
            Assert.Equal(day.AddHours(12), meetings.GetMeetings(day).Single().StartDate);
            Assert.Equal(2, meetings.GetMeetings(day, day.AddDays(1)).Count);
        }

        [Fact]
        public void OtherSearches()
        {
            var patient = new Patient { LastName = "DOE" };
            patient.Add(new Prescription { CreationDate = new DateTime(2024, 1, 1) });
            patient.Add(new Prescription { CreationDate = new DateTime(2024, 2, 1) });
            var picture = new Picture { Remark = "face" };
            patient.Add(picture);
            var type = new PathologyType { Title = "Viral" };
            var flu = new Pathology { Title = "Flu", Type = type };
            RepositoryFactory.Get<IPathologyTypeRepository>().Create(type);
            RepositoryFactory.Get<IPathologyRepository>().Create(new List<Pathology> { flu, new Pathology { Title = "Cut" } });
            RepositoryFactory.Get<IPatientRepository>().Create(patient);

            // Only the January 1 prescription falls between January 1 and January 31; the February
            // one is outside.
            var prescriptions = RepositoryFactory.Get<IPrescriptionRepository>().Search(patient, new DateTime(2024, 1, 1), new DateTime(2024, 1, 31));
            Assert.Equal(new DateTime(2024, 1, 1), prescriptions.Single().CreationDate);
            Assert.Same(flu, RepositoryFactory.Get<IPathologyRepository>().Search(type).Single());
            // A new, unsaved type matches no pathology.
            Assert.Empty(RepositoryFactory.Get<IPathologyRepository>().Search(new PathologyType()));
            // The test expects FindByType to return the flu pathology instance itself, with no
            // pathologic event stored in this test.
            Assert.Same(flu, RepositoryFactory.Get<IPathologicEventRepository>().FindByType(type).Single());
            Assert.Equal("face", RepositoryFactory.Get<IPictureRepository>().GetById(picture.ID).Remark);
            // No row has the next ID, so GetById is expected to return null rather than throw.
            Assert.Null(RepositoryFactory.Get<IPictureRepository>().GetById(picture.ID + 1));

            var users = RepositoryFactory.Get<IUserRepository>();
            users.Create(new User { LastName = "Other", IsDefault = false });
            // This user leaves IsDefault unset, and it is the one GetDefaultUser is expected to
            // return, while the user explicitly marked false is not.
            users.Create(new User { LastName = "Default" });
            Assert.Equal("Default", users.GetDefaultUser().LastName);

            var groups = RepositoryFactory.Get<IKeywordGroupRepository>();
            groups.Create(new KeywordGroup { Title = "Cold" });
            // The check after Reopen() requires that RemoveAll leaves no group.
            groups.RemoveAll();
            Reopen();
            Assert.Empty(RepositoryFactory.Get<IKeywordGroupRepository>().GetAllRows());

            var bmis = RepositoryFactory.Get<IBmiRepository>();
            bmis.Create(new BMI { Date = new DateTime(2024, 1, 1), Height = 170, Weight = 60 });
            bmis.Create(new BMI { Date = new DateTime(2024, 1, 1), Height = 180, Weight = 80 });
            // Height and Weight are left at their defaults in this probe, so only the date filters
            // and both rows match; setting Height or Weight on the next lines narrows it to one.
            Assert.Equal(2, bmis.Search(new BMI { Date = new DateTime(2024, 1, 1) }).Count);
            Assert.Equal(180, bmis.Search(new BMI { Date = new DateTime(2024, 1, 1), Height = 180 }).Single().Height);
            Assert.Equal(60, bmis.Search(new BMI { Date = new DateTime(2024, 1, 1), Weight = 60 }).Single().Weight);
        }
    }
}
