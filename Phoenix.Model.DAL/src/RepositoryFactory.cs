/*
 * Resolves repository interfaces to concrete repositories through StructureMap's static
 * ObjectFactory. Get<T> first makes sure the container is configured by running Load under a
 * shared lock, then asks the container for an instance of T. Load maps each repository interface
 * to one implementation. The IsLoaded flag is the only state the two methods share. A failure in
 * either loading or resolving reaches the caller as an InvalidOperationException naming the
 * requested type.
 */
using System;
using System.Diagnostics;
using Phoenix.Model.Bll.Interface;
using Phoenix.Model.Dal.Repositories;
using StructureMap;

namespace Phoenix.Model.Dal
{
    public static class RepositoryFactory
    {
        /// <summary>
        /// Read in Get and set in Load, both only while loadLock is held.
        /// </summary>
        static bool IsLoaded { get; set; }

        static readonly object loadLock = new object();

        /// <summary>
        /// Registrations are made lazily on the first call and only once, guarded by IsLoaded.
        /// </summary>
        [DebuggerStepThrough]
        public static T Get<T>()
        {
            try
            {
                // The flag is checked under a lock, so two first calls at once run Load only once.
                lock (loadLock)
                {
                    if (!IsLoaded)
                        Load();
                }
                 // Resolution runs after the lock is released, but every call still takes the lock
                 // briefly to read the flag.
                 return ObjectFactory.GetInstance<T>();
            }
            catch (Exception ex)
            {
                string message = String.Format("Impossible to find an instance for this interface '{0}'", typeof(T));
                // The caught exception is kept as InnerException, so the container's own reason
                // for the failure stays visible.
                throw new InvalidOperationException(message, ex);
            }
        }

        static void Load()
        {
            ObjectFactory.Configure(e =>
                {
                    e.For<IPatientRepository>().Use<PatientRepository>();
                    e.For<IInsuranceRepository>().Use<InsuranceRepository>();
                    e.For<IDoctorTypeRepository>().Use<DoctorTypeRepository>();
                    e.For<IDoctorRepository>().Use<DoctorRepository>();
                    e.For<IPracticeRepository>().Use<PracticeRepository>();
                    e.For<IReputationRepository>().Use<ReputationRepository>();
                    e.For<IBmiRepository>().Use<BmiRepository>();
                    e.For<IRelationTypeRepository>().Use<RelationTypeRepository>();                    
                    e.For<IKeywordGroupRepository>().Use<KeywordGroupRepository>();
                    e.For<IMacroRepository>().Use<MacroRepository>();                    
                    e.For<IMedicalCardRepository>().Use<MedicalCardRepository>();
                    e.For<IMedicalCardTypeRepository>().Use<MedicalCardTypeRepository>();                    
                    e.For<IRelationRepository>().Use<RelationRepository>();

                    // NB : Please register new repositories here
                    e.For<IWorkMeetingRepository>().Add<WorkMeetingRepository>();
                    // These registrations, like the WorkMeeting one above, use Add rather than
                    // Use. In StructureMap, Use sets the default instance and Add adds a further
                    // instance. With only one registration per interface, GetInstance returns that
                    // one either way.
                    e.For<IDrugRepository>().Add<DrugRepository>();
                    e.For<IDrugTypeRepository>().Add<DrugTypeRepository>();
                    e.For<IPrescriptionRepository>().Add<PrescriptionRepository>();
                    e.For<IUserRepository>().Add<UserRepository>();
                    e.For<IPathologicEventRepository>().Add<PathologicEventRepository>();
                    e.For<IPathologyRepository>().Add<PathologyRepository>();
                    e.For<IPathologyTypeRepository>().Add<PathologyTypeRepository>();
                    e.For<IMeetingRepository>().Add<MeetingRepository>();
                    e.For<IPictureRepository>().Add<PictureRepository>();
                    e.For<IDatabaseRepository>().Add<DatabaseRepository>();
                } );
            // Set only after Configure succeeds, so a failed configuration is retried on the next
            // call.
            IsLoaded = true;
        }
    }
}
