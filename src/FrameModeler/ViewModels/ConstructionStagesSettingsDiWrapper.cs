/*
 * Wraps one construction-stage settings record for binding, keeping the record in the base class
 * field myValue. Each setter updates the record only when the new value differs, and then calls
 * ChangedOn, so assigning the current value raises no change notification. Humidity and
 * MaxLengthZone pass through getUnit and setUnit with a unit code, so callers see converted values
 * while the record keeps its stored form. The GetID, SetID and Copy overrides let the base class
 * read and assign the record's Id and duplicate its settings, and AfterAdd calls WriteToSource
 * once the record has been added.
 */
namespace FrameModeler.ViewModels
{
    using SyneLin.Common;
    using SyneLin.WsBase;
    using Unity;

    public class ConstructionStagesSettingsDiWrapper : DiWrapper<ConstructionStagesSettingsData>
    {
        /// <summary>
        /// Unity uses this constructor when it resolves the wrapper, and the container is passed on
        /// to the base class.
        /// </summary>
        [InjectionConstructor]
        public ConstructionStagesSettingsDiWrapper(IUnityContainer unity)
            : base(unity)
        {
        }

        public MainViewModel FrameVM { get; set; }

        /// <summary>
        /// The getter passes the stored value straight through, and the setter assigns and calls
        /// ChangedOn only on a real change; the other unconverted properties below follow the same
        /// pattern.
        /// </summary>
        public double EndOfCuring
        {
            get { return myValue.EndOfCuring; }
            set
            {
                if (myValue.EndOfCuring != value)
                {
                    myValue.EndOfCuring = value;
                    ChangedOn();
                }
            }
        }

        public double Humidity
        {
            // The getter converts the stored humidity with unit code 34 before returning it.
            get { return this.getUnit(myValue.Humidity, 34); }
            set
            {
                // The incoming value is converted back with the same code before the comparison,
                // so both the inequality test and the stored field use the record's own units; a
                // displayed value that maps to the current stored value raises no ChangedOn.
                double storedValue = this.setUnit(value, 34);
                if (myValue.Humidity != storedValue)
                {
                    myValue.Humidity = storedValue;
                    ChangedOn();
                }
            }
        }

        public bool UseGammalt
        {
            get { return myValue.UseGammalt; }
            set
            {
                if (myValue.UseGammalt != value)
                {
                    myValue.UseGammalt = value;
                    ChangedOn();
                }
            }
        }

        public double MaxLengthZone
        {
            // Uses the same conversion scheme as Humidity, but with unit code 1 in both getUnit
            // and setUnit.
            get { return this.getUnit(myValue.MaxLengthZone, 1); }
            set
            {
                double storedValue = this.setUnit(value, 1);
                if (myValue.MaxLengthZone != storedValue)
                {
                    myValue.MaxLengthZone = storedValue;
                    ChangedOn();
                }
            }
        }

        public int SubintervalsPerDecade
        {
            // The integer is stored as given, with no range check, so zero or negative counts
            // reach the record unchanged.
            get { return myValue.SubintervalsPerDecade; }
            set
            {
                if (myValue.SubintervalsPerDecade != value)
                {
                    myValue.SubintervalsPerDecade = value;
                    ChangedOn();
                }
            }
        }

        public bool NonlinearCreep
        {
            get { return myValue.NonlinearCreep; }
            set
            {
                if (myValue.NonlinearCreep != value)
                {
                    myValue.NonlinearCreep = value;
                    ChangedOn();
                }
            }
        }

        public bool NoTendonExclusion
        {
            get { return myValue.NoTendonExclusion; }
            set
            {
                if (myValue.NoTendonExclusion != value)
                {
                    myValue.NoTendonExclusion = value;
                    ChangedOn();
                }
            }
        }

        public bool Fix2DRotation
        {
            get { return myValue.Fix2DRotation; }
            set
            {
                if (myValue.Fix2DRotation != value)
                {
                    myValue.Fix2DRotation = value;
                    ChangedOn();
                }
            }
        }

        public int TypeCombiULS
        {
            // All four TypeCombi settings accept any int, with no validation, and compare exactly,
            // so only a different number triggers ChangedOn.
            get { return myValue.TypeCombiULS; }
            set
            {
                if (myValue.TypeCombiULS != value)
                {
                    myValue.TypeCombiULS = value;
                    ChangedOn();
                }
            }
        }

        public int TypeCombiSLSChar
        {
            get { return myValue.TypeCombiSLSChar; }
            set
            {
                if (myValue.TypeCombiSLSChar != value)
                {
                    myValue.TypeCombiSLSChar = value;
                    ChangedOn();
                }
            }
        }

        public int TypeCombiSLSFreq
        {
            get { return myValue.TypeCombiSLSFreq; }
            set
            {
                if (myValue.TypeCombiSLSFreq != value)
                {
                    myValue.TypeCombiSLSFreq = value;
                    ChangedOn();
                }
            }
        }

        public int TypeCombiSLSQuasiP
        {
            get { return myValue.TypeCombiSLSQuasiP; }
            set
            {
                if (myValue.TypeCombiSLSQuasiP != value)
                {
                    myValue.TypeCombiSLSQuasiP = value;
                    ChangedOn();
                }
            }
        }

        public bool InvalidGlobalTimeAxis
        {
            get { return myValue.InvalidGlobalTimeAxis; }
            set
            {
                if (myValue.InvalidGlobalTimeAxis != value)
                {
                    myValue.InvalidGlobalTimeAxis = value;
                    ChangedOn();
                }
            }
        }

        public bool InvalidBeamHistory
        {
            get { return myValue.InvalidBeamHistory; }
            set
            {
                if (myValue.InvalidBeamHistory != value)
                {
                    myValue.InvalidBeamHistory = value;
                    ChangedOn();
                }
            }
        }

        public bool ExistPreTendon
        {
            get { return myValue.ExistPreTendon; }
            set
            {
                if (myValue.ExistPreTendon != value)
                {
                    myValue.ExistPreTendon = value;
                    ChangedOn();
                }
            }
        }

        public double GammaC_1
        {
            // The GammaC and AlphaCT factors are stored unconverted, and their doubles compare
            // with exact inequality, so even a change such as 1.5 to 1.5000001 counts as a change
            // and calls ChangedOn.
            get { return myValue.GammaC_1; }
            set
            {
                if (myValue.GammaC_1 != value)
                {
                    myValue.GammaC_1 = value;
                    ChangedOn();
                }
            }
        }
        public double GammaC_2
        {
            get { return myValue.GammaC_2; }
            set
            {
                if (myValue.GammaC_2 != value)
                {
                    myValue.GammaC_2 = value;
                    ChangedOn();
                }
            }
        }
        public double AlphaCT_91
        {
            get { return myValue.AlphaCT_91; }
            set
            {
                if (myValue.AlphaCT_91 != value)
                {
                    myValue.AlphaCT_91 = value;
                    ChangedOn();
                }
            }
        }
        public double AlphaCT_92
        {
            get { return myValue.AlphaCT_92; }
            set
            {
                if (myValue.AlphaCT_92 != value)
                {
                    myValue.AlphaCT_92 = value;
                    ChangedOn();
                }
            }
        }
    

        /// <summary>
        /// GetID and SetID give the base class access to the record key, which keeps Id handling
        /// out of Copy.
        /// </summary>
        public override int GetID(ConstructionStagesSettingsData from)
        {
            return from.Id;
        }

        public override void SetID(ConstructionStagesSettingsData to, int id)
        {
            to.Id = id;
        }

        /// <summary>
        /// Copy works on the data objects directly, not through the wrapper setters, so none of
        /// their ChangedOn calls run, and the raw stored values move across without unit
        /// conversion.
        /// </summary>
        public override void Copy(ConstructionStagesSettingsData from, ConstructionStagesSettingsData to)
        {
            // Every setting exposed by the properties above is copied here but Id is not, so the
            // target keeps its own key; a new property needs a matching line here or copies will
            // lose that setting.
            to.EndOfCuring = from.EndOfCuring;
            to.UseGammalt = from.UseGammalt;
            to.Humidity = from.Humidity;
            to.MaxLengthZone = from.MaxLengthZone;
            to.SubintervalsPerDecade = from.SubintervalsPerDecade;
            to.NonlinearCreep = from.NonlinearCreep;

            to.InvalidGlobalTimeAxis = from.InvalidGlobalTimeAxis;
            to.InvalidBeamHistory = from.InvalidBeamHistory;
            to.NoTendonExclusion = from.NoTendonExclusion;

            to.Fix2DRotation = from.Fix2DRotation;

            to.TypeCombiULS = from.TypeCombiULS;
            to.TypeCombiSLSChar = from.TypeCombiSLSChar;
            to.TypeCombiSLSFreq = from.TypeCombiSLSFreq;
            to.TypeCombiSLSQuasiP = from.TypeCombiSLSQuasiP;

            to.ExistPreTendon = from.ExistPreTendon;

            to.GammaC_1 = from.GammaC_1;
            to.GammaC_2 = from.GammaC_2;
            to.AlphaCT_91 = from.AlphaCT_91;
            to.AlphaCT_92 = from.AlphaCT_92;

        }

        public override void CopyFull(IDiWrapper from)
        {
        }

        /// <summary>
        /// Once the base class treats the wrapper as added, WriteToSource is called so the newly
        /// added record is written back straight away.
        /// </summary>
        public override void AfterAdd()
        {
            WriteToSource();
        }

        public override void BeforeDelete()
        {
        }

    }

}
