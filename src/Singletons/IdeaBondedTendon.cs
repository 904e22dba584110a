using System;
using System.Collections.Generic;

namespace Singletons
{
    /// <summary>
    /// Tendon adapter from TendonInternal to  CI.StructModel.Structure.ITendon, CI.DataModel.IModelItem, System.IComparable,CI.StructModel.Structure.IBondedTendon 
    /// </summary>
    class IdeaBondedTendon : GALVENO.StructModel.Structure.ITendon, CI.DataModel.IModelItem, System.IComparable, GALVENO.Services.Prestress.ITendonCalculationData, GALVENO.StructModel.Structure.IBondedTendon
    {
        /// <summary>
        /// Internal Tendon data
        /// </summary>
        private readonly SyneLin.DRDesign.ITendon2D tendonData;

        /// <summary>
        /// Prestressing data of tendon
        /// </summary>
        private readonly SyneLin.DRDesign.IPrestressingTendonDataParam prestressingData;

        /// <summary>
        /// Tendon 3D geometry
        /// </summary>
        private readonly GALVENO.StructModel.Structure.ITendonGeometry geometry;

        /// <summary>
        /// Gets of sets the material for tendon, must be CI.StructModel.Libraries.Material.IMatPrestressSteel
        /// </summary>
        public GALVENO.StructModel.Libraries.Material.IMatPrestressSteel Material
        {
            get
            {
                // The material is read from the tendon data each time it is requested.
                return SingletonHolder14.Get(tendonData);
            }
            set
            {
                // The adapter is read-only, so every setter throws instead of writing back to the
                // tendon data.
                throw FalconTag.Create();
            }
        }

        /// <summary>
        /// Gets number of strands
        /// </summary>
        public long NumberOfStrand
        {
            get
            {
                // The strand count comes from the tendon data for this one tendon.
                return SingletonHolder0266.Get(tendonData);
            }
            set
            {
                throw FalconTag.Create();
            }
        }

        /// <summary>
        /// Gets number of tendons in group
        /// </summary>
        public long NumberTendonInGroup
        {
            // Always one, since each adapter stands for a single tendon and never a group.
            get
            {
                // We don't support group of tendons
                return 1;
            }
            set
            {
                throw FalconTag.Create();
            }
        }

        /// <summary>
        /// Gets or sets the load case of prestressing in 
        /// </summary>
        public GALVENO.StructModel.Loading.ILoadCase LoadCase
        {
            get
            {
                // The tendon data holds no load case, so reading it fails as well as writing it.
                throw FalconTag.Create();
            }
            set
            {
                throw FalconTag.Create();
            }
        }

        /// <summary>
        /// Gets tendon 3D geometry 
        /// </summary>
        public GALVENO.StructModel.Structure.ITendonGeometry Geometry
        {
            get
            {
                return geometry;
            }
            set
            {
                throw FalconTag.Create();
            }
        }

        /// <summary>
        /// Gets cross section area of all tendons in group
        /// </summary>
        public double Area
        {
            get
            {
                // Area is read from the tendon data as a whole; it is not derived here from the
                // strand count and diameter.
                return TendonAreaHolder.Get(tendonData);
            }
        }

        /// <summary>
        /// Gets tendon diameter
        /// </summary>
        public double Diameter
        {
            get
            {
                double result = SlotHolder35.Get(tendonData);
                return result;
            }
        }

        /// <summary>
        /// Gets or sets whether tendon is locked
        /// </summary>
        public int Locked
        {
            get
            {
                // Always reports the tendon as not locked.
                return 0;
            }
            set
            {
                throw FalconTag.Create();
            }
        }

        /// <summary>
        /// Gets unique id of tendon
        /// </summary>
        public int TendonUniqueId
        {
            get
            {
                // The unique id is read from the tendon data and is distinct from Id.
                return SingletonHolder1028.Get(tendonData);
            }
        }

        /// <summary>
        /// Gets or set the friction coefficient of tendon
        /// </summary>
        public double FrictionCoefficient
        {
            get
            {
                // Friction comes from the prestressing data, not from the tendon geometry.
                return StaticHolder123.Get(prestressingData);
            }
            set
            {
                throw FalconTag.Create();
            }
        }

        /// <summary>
        /// Gets or set the unintended angular change per unit of the length of a tendon
        /// </summary>
        public double UnintendedAngularChangePerUnit
        {
            get
            {
                // Read from the prestressing data together with the friction coefficient.
                return Sentinel013.Get(prestressingData);
            }
            set
            {
                throw FalconTag.Create();
            }
        }

        /// <summary>
        /// Gets wherestressing The indication Of The possibilities of stressing the tendon
        /// </summary>
        public GALVENO.StructModel.Libraries.Prestress.TendonIndication Indication
        {
            get
            {
                switch (SingletonHolder435.Get(prestressingData))
                {
                    case SyneLin.DRDesign.PrestressingFromType.Beginning:
                        return GALVENO.StructModel.Libraries.Prestress.TendonIndication.Beginning;
                    case SyneLin.DRDesign.PrestressingFromType.End:
                        return GALVENO.StructModel.Libraries.Prestress.TendonIndication.End;
                    case SyneLin.DRDesign.PrestressingFromType.BothEndsFirstAnchoringFromBeginning:
                        return GALVENO.StructModel.Libraries.Prestress.TendonIndication.BothEndsFirstAnchoringFromBeginning;
                    case SyneLin.DRDesign.PrestressingFromType.BothEndsFirstAnchoringFromEnd:
                        return GALVENO.StructModel.Libraries.Prestress.TendonIndication.BothEndsFirstAnchoringFromEnd;
                    default:
                        // Any stressing side outside the four mapped cases fails here rather than
                        // being given a default indication.
                        throw FalconTag.Create();
                }
            }
            set
            {
                throw FalconTag.Create();
            }
        }

        /// <summary>
        /// Gets the procedure of stressing the tendon
        /// </summary>
        public GALVENO.StructModel.Libraries.Prestress.IStressingProcedureType StressingProcedure
        {
            get
            {
                switch (SingletonHolder16.Get(prestressingData))
                {
                    case SyneLin.DRDesign.StressingProcesureType.Standard:
                        return SingletonHolder1145.Create(GALVENO.StructModel.Libraries.Prestress.ProcedureType.Standard);
                    case SyneLin.DRDesign.StressingProcesureType.CorrectionOfRelaxation:
                        return SingletonHolder1145.Create(GALVENO.StructModel.Libraries.Prestress.ProcedureType.CorrectionOfRelaxation);
                    default:
                        // Only the standard and relaxation-correction procedures are mapped; any
                        // other procedure type fails instead of falling back to standard.
                        throw FalconTag.Create();
                }
            }
            set
            {
                throw FalconTag.Create();
            }
        }

        /// <summary>
        /// Gets and sets the duration of short term relaxation
        /// </summary>
        public double DurationOfShortTermRelaxation
        {
            get
            {
                // Always zero, since the prestressing data holds no short term relaxation duration
                // for this tendon.
                return 0;
            }
            set
            {
                throw FalconTag.Create();
            }
        }

        /// <summary>
        /// Gets and sets the anchorage set at the beginning 
        /// </summary>
        public double AnchorageSetBegin
        {
            get
            {
                // Anchorage set at the beginning, read from the prestressing data.
                return AnchorageSetBeginHolder.Get(prestressingData);
            }
            set
            {
                throw FalconTag.Create();
            }
        }

        /// <summary>
        /// Gets and sets the anchorage set at the end
        /// </summary>
        public double AnchorageSetEnd
        {
            get
            {
                // Anchorage set at the end, read from the prestressing data.
                return AnchorageSetEndHolder.Get(prestressingData);
            }
            set
            {
                throw FalconTag.Create();
            }
        }

        /// <summary>
        /// Gets and sets the stress applied when correcting the tendon force at the beginning
        /// </summary>
        public double StressDuringCorrectingBegin
        {
            get
            {
                // initial stress is used also for correction stress
                return SelfHolder132.Get(prestressingData);
            }
            set
            {
                throw FalconTag.Create();
            }
        }

        /// <summary>
        /// Gets and sets the stress applied when correcting the tendon force at the end
        /// </summary>
        public double StressDuringCorrectingEnd
        {
            get
            {
                // The correction stress at the end reads the same prestressing value as
                // InitialStressEnd, so the two properties always agree.
                return SlotOneHundredThirtyFour.Get(prestressingData);
            }
            set
            {
                throw FalconTag.Create();
            }
        }

        /// <summary>
        /// Gets and sets the duration of keeping tendon stressed pennding gout
        /// </summary>
        public double DurationOfKeepingStress
        {
            get
            {
                // Duration the tendon is held stressed, read from the prestressing data.
                return DuskyBeaconHolder.Get(prestressingData);
            }
            set
            {
                throw FalconTag.Create();
            }
        }

        /// <summary>
        /// Gets and sets the initial stress applied when tensioning the tendon at the beginning
        /// </summary>
        public double InitialStressBegin
        {
            get
            {
                // Shares its source with StressDuringCorrectingBegin; a change to one changes
                // both.
                return SelfHolder132.Get(prestressingData);
            }
            set
            {
                throw FalconTag.Create();
            }
        }

        /// <summary>
        /// Gets and sets the initial stress applied when tensioning the tendon at the end
        /// </summary>
        public double InitialStressEnd
        {
            get
            {
                // Shares its source with StressDuringCorrectingEnd; a change to one changes both.
                return SlotOneHundredThirtyFour.Get(prestressingData);
            }
            set
            {
                throw FalconTag.Create();
            }
        }

        /// <summary>
        /// Gets max stress in the moment of tensioning 
        /// </summary>
        public double MaxAnchorageStress
        {
            get
            {
                // The source data holds no maximum anchorage stress, so reading it always throws.
                throw FalconTag.Create();
            }
        }

        /// <summary>
        /// Gets the special data about tendon
        /// </summary>
        public Guid ContainerID
        {
            get
            {
                // No container id is held for the tendon, so reading it always throws.
                throw FalconTag.Create();
            }
        }

        /// <summary>
        /// Gets or sets tendon ID
        /// </summary>
        public int Id
        {
            get
            {
                // The id comes from the tendon data and is distinct from TendonUniqueId.
                return SingletonHolder1137.Get(tendonData);
            }
            set
            {
                throw FalconTag.Create();
            }
        }

        /// <summary>
        /// Gets or sets tendon Name
        /// </summary>
        public string Name
        {
            get
            {
                return KelpHolder.Get(tendonData);
            }
            set
            {
                throw FalconTag.Create();
            }
        }

        /// <summary>
        /// Not implemented
        /// </summary>
        /// <param name="obj">parameter</param>
        /// <returns>is not</returns>
        public int CompareTo(object obj)
        {
            // Tendons from this adapter cannot be ordered; any sort that compares them fails.
            throw FalconTag.Create();
        }

        /// <summary>
        /// Not used
        /// </summary>
        public void Modify()
        {
            // The adapter is read-only, so modification always throws.
            throw FalconTag.Create();
        }

        /// <summary>
        /// User interface not used
        /// </summary>
        public void NotifyAllChanges()
        {
            // Change notification is not offered by this adapter and always throws.
            throw FalconTag.Create();
        }

        /// <summary>
        /// Gets type of tendon duct
        /// </summary>
        public GALVENO.StructModel.Libraries.Prestress.ITendonDuct Duct
        {
            get
            {
                // Duct, anchors, couplers, jack and sliding are not held by the source data, so
                // both get and set throw.
                throw FalconTag.Create();
            }
            set
            {
                throw FalconTag.Create();
            }
        }

        /// <summary>
        /// Gets type of anchor on the begining
        /// </summary>
        public GALVENO.StructModel.Libraries.Prestress.ITendonAnchor AnchorBegin
        {
            get
            {
                throw FalconTag.Create();
            }
            set
            {
                throw FalconTag.Create();
            }
        }

        /// <summary>
        /// Gets type of anchor on the end
        /// </summary>
        public GALVENO.StructModel.Libraries.Prestress.ITendonAnchor AnchorEnd
        {
            get
            {
                throw FalconTag.Create();
            }
            set
            {
                throw FalconTag.Create();
            }
        }

        /// <summary>
        /// Gets coupler at the begining and at the end.
        /// </summary>
        public IList<GALVENO.StructModel.Libraries.Prestress.ITendonCoupler> Couplers
        {
            get
            {
                throw FalconTag.Create();
            }
            set
            {
                throw FalconTag.Create();
            }
        }

        /// <summary>
        /// Gets the type of jack
        /// </summary>
        public GALVENO.StructModel.Libraries.Prestress.IPrestressingJack Jack
        {
            get
            {
                throw FalconTag.Create();
            }
            set
            {
                throw FalconTag.Create();
            }
        }

        /// <summary>
        /// Gets value whether sliding is enabled during tensioning
        /// </summary>
        public bool Sliding
        {
            get
            {
                throw FalconTag.Create();
            }
            set
            {
                throw FalconTag.Create();
            }
        }

        /// <summary>
        /// Not implemented. Not suopported
        /// </summary>
        /// <param name="bondedTendonType">tendon type</param>
        /// <param name="duct">duct type</param>
        /// <param name="anchorBegin">begin anchor</param>
        /// <param name="anchorEnd">end anchor</param>
        /// <param name="couplers">coupler</param>
        /// <param name="jack">jack</param>
        public void Initialize(GALVENO.StructModel.Libraries.Prestress.IBondedTendonType bondedTendonType, GALVENO.StructModel.Libraries.Prestress.ITendonDuct duct, GALVENO.StructModel.Libraries.Prestress.ITendonAnchor anchorBegin, GALVENO.StructModel.Libraries.Prestress.ITendonAnchor anchorEnd, IList<GALVENO.StructModel.Libraries.Prestress.ITendonCoupler> couplers, GALVENO.StructModel.Libraries.Prestress.IPrestressingJack jack)
        {
            // The adapter takes its values from the tendon and prestressing data it wraps, so
            // initialising from library parts always throws.
            throw FalconTag.Create();
        }
    }
}
