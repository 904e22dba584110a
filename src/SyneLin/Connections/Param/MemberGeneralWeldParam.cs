/*
 * Describes one general weld in a connection: where it sits (WeldPlacement), which edge is welded,
 * which surface it is welded to, and the weld data itself through an IWeldDataParam. The edge can
 * be given on a connected beam or a plate, and so can the surface. The constructor first creates a
 * WeldDataParam and only then calls InitFromClassParameters for IMemberGeneralWeldParam, so Weld
 * is already non-null when that call runs. Every property is a plain field pass-through with no
 * validation. The beam and plate references for edge and surface are stored independently, so
 * both, one or neither may be set.
 */
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using PrideZa.ConDesignProposer.Common;
using CI.Common;

namespace SyneLin.Connections.Param
{
    public class MemberGeneralWeldParam: ConnectionParamBase, IMemberGeneralWeldParam
    {
        public MemberGeneralWeldParam()
        {
            // Swapping this line with the next would make InitFromClassParameters see Weld as
            // null.
            mweld_param = new WeldDataParam();
            InitFromClassParameters<IMemberGeneralWeldParam>(this);
        }

        GeneralWeldPlacement mweld_placement;
        public GeneralWeldPlacement WeldPlacement
        {
            get => mweld_placement;
            set
            {
                mweld_placement = value;
            }
        }

        IConnectedBeam mweldmemberedge;
        public IConnectedBeam WeldedMemberEdge
        {
            get => mweldmemberedge;
            set
            {
                mweldmemberedge = value;
            }
        }

        IPlate mweldplateedge;
        public IPlate WeldedPlateEdge
        {
            get => mweldplateedge;
            set
            {
                mweldplateedge = value;
            }
        }

        /// <summary>
        /// WeldedEdgeInx and WeldedEdgeIndexes are independent fields, and setting one does not
        /// update the other.
        /// </summary>
        int mweldededgeinx;
        public int WeldedEdgeInx
        {
            get => mweldededgeinx;
            set
            {
                mweldededgeinx = value;
            }
        }

        Integers mweldededgeindexes;
        public Integers WeldedEdgeIndexes
        {
            get => mweldededgeindexes;
            set
            {
                mweldededgeindexes = value;
            }
        }

        IConnectedBeam mweldmembersurface;
        public IConnectedBeam WeldedMemberSurface
        {
            get => mweldmembersurface;
            set
            {
                mweldmembersurface = value;
            }
        }

        IPlate mweldplatesurface;
        public IPlate WeldedPlateSurface
        {
            get => mweldplatesurface;
            set
            {
                mweldplatesurface = value;
            }
        }

        /// <summary>
        /// SurfaceEdgeInx is stored as given, with no check against the surface member or plate.
        /// </summary>
        int msurfaceedgeindex;
        public int SurfaceEdgeInx
        {
            get => msurfaceedgeindex;
            set
            {
                msurfaceedgeindex = value;
            }
        }

        private IWeldDataParam mweld_param;
        public IWeldDataParam Weld
        {
            get => mweld_param;
            // The setter accepts null, which discards the WeldDataParam created in the
            // constructor.
            set
            {
                mweld_param = value;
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
        /// Stored as given; 0 is the C# default until a caller or InitFromClassParameters assigns
        /// it.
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
