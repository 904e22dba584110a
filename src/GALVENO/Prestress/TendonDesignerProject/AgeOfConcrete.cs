/*
 * Keeps one age per TimeAxisAge point plus a list of load-case wrappers that each carry their own
 * Age. The indexer maps each enum value to its field. On any write it raises the "Age" change
 * notification and calls Modify. The load-case list is built from a load-case container, either
 * rebuilt from scratch or topped up with the cases not yet present, and GetLoadCases then picks
 * the entries whose Age matches a given point. The copy constructor, used by CloneTo, duplicates
 * the ages and the list itself.
 */
namespace GALVENO.Prestress.TendonDesignerProject
{
    using CI.DataModel;
    using CI.Mathematics;
    using GALVENO.Services.Prestress;
    using GALVENO.StructModel.Loading;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    [Obsolete]
    internal class AgeOfConcrete : PersistentBase, IAgeOfConcrete
    {
        /// <summary>
        /// LoadCases hands out this same list, so callers that add or remove entries through it
        /// bypass Modify and the change notification.
        /// </summary>
        private IList<ILoadCaseAge> loadCases;
        /// <summary>
        /// The five ages are held in system units, converted from days in the default constructor;
        /// the setter does not check their order, so tg1 may be set below tg0.
        /// </summary>
        private double ta;
        private double tg0;
        private double tg1;
        private double tq;
        private double tinf;

        public AgeOfConcrete()
        {
            // Defaults in days: ta 10, tg0 14, tg1 50, tq 100, tinf 36500 (100 years).
            this.ta = Conversions.DaysToSystem(10.0);
            this.tg0 = Conversions.DaysToSystem(14.0);
            this.tg1 = Conversions.DaysToSystem(50.0);
            this.tq = Conversions.DaysToSystem(100.0);
            this.tinf = Conversions.DaysToSystem(36500.0);
            this.loadCases = new List<ILoadCaseAge>();
        }

        public AgeOfConcrete(AgeOfConcrete obj)
        {
            this.ta = obj.ta;
            this.tg0 = obj.tg0;
            this.tg1 = obj.tg1;
            this.tq = obj.tq;
            this.tinf = obj.tinf;
            // The list is copied, but the ILoadCaseAge items are shared with the source.
            this.loadCases = new List<ILoadCaseAge>(obj.loadCases);
        }

        /// <summary>
        /// Returns object, so callers cast the result back.
        /// </summary>
        public object CloneTo()
        {
            return new AgeOfConcrete(this);
        }

        /// <summary>
        /// The query is deferred: it reads the list when enumerated, so later changes show up, and
        /// adding to the list while enumerating throws from the List enumerator.
        /// </summary>
        public IEnumerable<ILoadCaseAge> GetLoadCases(TimeAxisAge concreteAge) => 
            from lc in this.loadCases
                where lc.Age == concreteAge
                select lc;

        public IList<ILoadCaseAge> LoadCases =>
            this.loadCases;

        /// <summary>
        /// Replaces all entries, so ages assigned earlier are lost; UnionLoadCases keeps them.
        /// </summary>
        public void ResetLoadCases(IContainer<ILoadCase> contLoadCases)
        {
            this.loadCases.Clear();
            foreach (ILoadCase loadCase in contLoadCases.GetElements().Values)
            {
                this.loadCases.Add(new LoadCaseAge(loadCase));
            }
        }

        public void UnionLoadCases(IContainer<ILoadCase> contLoadCases)
        {
            // Load cases are matched by reference; only those not yet wrapped are added, so
            // repeated calls create no duplicates.
            foreach (ILoadCase loadCase in from lc in contLoadCases.GetElements().Values
                where this.loadCases.FirstOrDefault<ILoadCaseAge>(lca => lca.LoadCase == lc) == null
                select lc)
            {
                this.loadCases.Add(new LoadCaseAge(loadCase));
            }
        }

        /// <summary>
        /// Get and set both throw NotImplementedException for a value outside the six named points.
        /// </summary>
        public double this[TimeAxisAge concreteAge]
        {
            get
            {
                switch (concreteAge)
                {
                    // t0 is fixed at zero and has no backing field.
                    case TimeAxisAge.t0:
                        return 0.0;

                    case TimeAxisAge.ta:
                        return this.ta;

                    case TimeAxisAge.tg0:
                        return this.tg0;

                    case TimeAxisAge.tg1:
                        return this.tg1;

                    case TimeAxisAge.tq:
                        return this.tq;

                    case TimeAxisAge.tinf:
                        return this.tinf;
                }
                // Reached only for an enum value with no case above, such as an integer cast to
                // TimeAxisAge.
                throw new NotImplementedException();
            }
            set
            {
                switch (concreteAge)
                {
                    case TimeAxisAge.t0:
                        // Writing t0 is ignored but still raises the change notification and marks
                        // the object modified.
                        break;

                    case TimeAxisAge.ta:
                        this.ta = value;
                        break;

                    case TimeAxisAge.tg0:
                        this.tg0 = value;
                        break;

                    case TimeAxisAge.tg1:
                        this.tg1 = value;
                        break;

                    case TimeAxisAge.tq:
                        this.tq = value;
                        break;

                    case TimeAxisAge.tinf:
                        this.tinf = value;
                        break;

                    // Throwing here happens before the notification, so an unknown age leaves the
                    // object unmodified and raises no event.
                    default:
                        throw new NotImplementedException();
                }
                // The same property name is used for every point, so listeners cannot tell which
                // age changed and must re-read the ones they need.
                this.OnPropertyChanged("Age");
                base.Modify();
            }
        }
    }
}
