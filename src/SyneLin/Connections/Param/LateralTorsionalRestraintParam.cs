/*
 * Holds the settings of a lateral and torsional restraint on a supported plate as plain fields
 * behind get/set properties. No accessor checks its value or has side effects. The constructor
 * hands the new object to InitFromClassParameters keyed on ILateralTorsionalRestraintParam, and at
 * that point every field is still at its C# default (0, false or null). Each restraint direction
 * pairs a SupportTypeInDirrection with a stiffness value. Placement is described by
 * FullPlateLength together with RestraintXposition and RestraintLength, which the class stores
 * independently without reconciling them.
 */
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using PrideZa.ConDesignProposer.Common;
using GALVENO.StructModel.Structure;

namespace SyneLin.Connections.Param
{
    /// <summary>
    /// Lateral torsional restraints
    /// </summary>
    public class LateralTorsionalRestraintParam : ConnectionParamBase, ILateralTorsionalRestraintParam, IConnectionPartData
    {
        public LateralTorsionalRestraintParam()
        {

            // Runs after field initialisation, and nothing later in the constructor resets a
            // field, so any value this call writes through the properties is what callers see.
            InitFromClassParameters<ILateralTorsionalRestraintParam>(this);
        }

        /// <summary>
        /// The backing field name is used as it stands; OperationId is its only accessor.
        /// </summary>
        int mopecationId;
        public int OperationId
        {
            get => mopecationId;
            set
            {
                mopecationId = value;
            }
        }

        bool mimported;
        public bool Imported
        {
            get => mimported;
            set
            {
                mimported = value;
            }
        }


        string mname;
        public string Name
        {
            get => mname;
            set
            {
                mname = value;
            }
        }


        bool misactive;
        public bool IsActive
        {
            get => misactive;
            set
            {
                misactive = value;
            }
        }

        /// <summary>
        /// Only the reference is stored; the class never reads the plate, so a null SupportedPlate
        /// is accepted.
        /// </summary>
        IPlate msupportedplate;

        public IPlate SupportedPlate
        {
            get => msupportedplate;
            set
            {
                msupportedplate = value;
            }
        }

        bool mfullplatelength;

        /// <summary>
        /// the property will determine if restraint is to be continual over full length of supported plate
        /// </summary>
        public bool FullPlateLength
        {
            get => mfullplatelength;
            set
            {
                // Toggling this flag leaves RestraintXposition and RestraintLength untouched, and
                // both keep whatever values were set before.
                mfullplatelength = value;
            }
        }

        double mrestraintxposition;

        /// <summary>
        /// Position of torsion restraint in plate mid-plane coordinates
        /// [mm]
        /// </summary>
        public double RestraintXposition 
        {
            get => mrestraintxposition;
            set
            {
                // No range check is made, so negative, zero or NaN positions are stored unchanged.
                mrestraintxposition = value;
            }
        }

        double mrestraintlength;

        /// <summary>
        /// Length of torsion restraint value
        /// * enter the total length of the restraint in mm [mm]
        /// </summary>
        public double RestraintLength 
        {
            get => mrestraintlength;
            set
            {
                mrestraintlength = value;
            }
        }


        /// <summary>
        /// RestraintType is not tied to DiscreteSpacing by this class, and changing one never
        /// resets the other.
        /// </summary>
        RestraintType mrestraintype;
        public RestraintType RestraintType
        {
            get => mrestraintype;
            set
            {
                mrestraintype = value;
            }
        }

        double mdiscretespacing;
        /// <summary>
        /// Total length of discrete spacing restraints
        /// * enter the total length of discrete spacing restraints in mm [mm]
        /// </summary>
        public double DiscreteSpacing
        {
            get => mdiscretespacing;
            set
            {
                mdiscretespacing = value;
            }
        }

        SupportTypeInDirrection mtorsionrestrainttype;
        public SupportTypeInDirrection TorsionalRestraintType
        {
            get => mtorsionrestrainttype;
            set
            {
                mtorsionrestrainttype = value;
            }
        }


        /// <summary>
        /// The stiffness is a separate field from TorsionalRestraintType; for example, a stiffness
        /// of 5000 stays stored after the type is changed.
        /// </summary>
        double mtorsionstiffness;
        public double TorsionalRestraintStiffness
        {
            get => mtorsionstiffness;
            set
            {
                mtorsionstiffness = value;
            }
        }

        SupportTypeInDirrection mlatrestrainttype;
        public SupportTypeInDirrection LateralRestraintType
        {
            get => mlatrestrainttype;
            set
            {
                mlatrestrainttype = value;
            }
        }

        double mlatstiffness;
        /// <summary>
        /// As with the torsional pair, any double is accepted here, including 0 or negative values.
        /// </summary>
        public double LateralRestraintStiffness
        {
            get => mlatstiffness;
            set
            {
                mlatstiffness = value;
            }
        }
    }
}
