/*
 * Carries the same restraint settings as LateralTorsionalRestraintParam, plus a DesignMemberId.
 * Those settings are the supported plate, the full-length flag, position, length, restraint kind,
 * discrete spacing, and the paired type and stiffness for each direction. The class implements
 * IMemberLatTorRestraintParam but not IConnectionPartData. The constructor passes the object to
 * InitFromClassParameters keyed on that interface, so all fields are at their C# defaults when it
 * runs. Accessors store and return fields directly, with no validation, events or cross-updates
 * between related properties, so any consistency between them is left to the caller.
 */
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using PrideZa.ConDesignProposer.Common;
using GALVENO.StructModel.Structure;

namespace SyneLin.Connections.Param
{
    public class MemberLatTorRestraintParam : ConnectionParamBase, IMemberLatTorRestraintParam
    {
        public MemberLatTorRestraintParam()
        {

            // No field is pre-filled before this call, so SupportedPlate and Name are null at that
            // point.
            InitFromClassParameters<IMemberLatTorRestraintParam>(this);
        }

        IPlate msupportedplate;
        
        public IPlate SupportedPlate
        {
            get => msupportedplate;
            set
            {
                msupportedplate = value;
            }
        }

        /// <summary>
        /// Setting this true does not zero out RestraintXposition and RestraintLength inside the
        /// class; both stay readable.
        /// </summary>
        bool mfullplatelength;

        /// <summary>
        /// the property will determine if restraint is to be continual over full length of supported plate
        /// </summary>
        public bool FullPlateLength
        {
            get => mfullplatelength;
            set
            {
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
                mrestraintxposition = value;
            }
        }

        /// <summary>
        /// Any double is kept, so a length of zero, a negative length or one longer than the plate
        /// is not rejected here.
        /// </summary>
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

        RestraintType mrestraintype;
        public RestraintType RestraintType
        {
            get => mrestraintype;
            set
            {
                mrestraintype = value;
            }
        }

        /// <summary>
        /// This field is kept independent of RestraintType, so a spacing value survives a change of
        /// type.
        /// </summary>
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


        SupportTypeInDirrection mtorsionrestraintype;
        public SupportTypeInDirrection TorsionalRestraintType
        {
            get => mtorsionrestraintype;
            set
            {
                mtorsionrestraintype = value;
            }
        }

        /// <summary>
        /// Stiffness and TorsionalRestraintType are separate fields; for example, setting a
        /// stiffness of 2000 and then changing the type leaves 2000 stored.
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

        SupportTypeInDirrection mlatrestraintype;
        public SupportTypeInDirrection LateralRestraintType
        {
            get => mlatrestraintype;
            set
            {
                mlatrestraintype = value;
            }
        }

        /// <summary>
        /// The same rule applies as for the torsional stiffness: there is no check on sign or
        /// magnitude.
        /// </summary>
        double mlatstiffness;
        public double LateralRestraintStiffness
        {
            get => mlatstiffness;
            set
            {
                mlatstiffness = value;
            }
        }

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
        /// Stored as given; 0 is the C# default before any assignment.
        /// </summary>
        int mdesignmemberid;
        public int DesignMemberId
        {
            get => mdesignmemberid;
            set
            {
                mdesignmemberid = value;
            }
        }

    }
}
