/*
 * Holds the settings of a negative-volume connection part: its NvolType and the data in
 * AddedMemberData and GeneralPlateData. It also holds the common operation id, imported flag, name
 * and active flag. The constructor hands the object to InitFromClassParameters keyed on
 * INegativeVolumeParam, and afterwards every accessor is a direct field read or write.
 */
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using PrideZa.ConDesignProposer.Common;


namespace SyneLin.Connections.Param
{
    /// <summary>
    /// Base for Negative volume connection, this class provides negative volume nested concrete block in connection
    /// </summary>
    /// <seealso cref="ConnectionParamBase" />
    /// <seealso cref="INegativeVolumeParam" />
    public class NegativeVolumeParam : ConnectionParamBase, INegativeVolumeParam, IConnectionPartData
    {
        public NegativeVolumeParam()
        {
            // The fields are still at their C# defaults when this call runs, because nothing is
            // assigned before it.
            InitFromClassParameters<INegativeVolumeParam>(this);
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
        /// Assigned as given with no check against NvolType, so this and GeneralPlateData can both
        /// be set whatever the type.
        /// </summary>
        AddedMemberData maddedmemberdata;
        public AddedMemberData AddedMemberData
        {
            get => maddedmemberdata;
            set
            {
                maddedmemberdata = value;
            }
        }

        GeneralPlateData mgeneralplatedata;
        public GeneralPlateData GeneralPlateData
        {
            get => mgeneralplatedata;
            set
            {
                mgeneralplatedata = value;
            }
        }

        /// <summary>
        /// Until a caller or InitFromClassParameters assigns it, this holds the enum's zero value.
        /// </summary>
        NvolType mtypenvol;
        public NvolType NvolType
        {
            get => mtypenvol;
            set
            {
                mtypenvol = value;
            }
        }
    }
}
