/*
 * Read-only inputs for a work plane: an input Method with three numeric parameters, a Plane3D, a
 * fatigue flag, and a MemberRelatedTo choice with the member and plate it may refer to.
 */
namespace SyneLin.Connections
{
    using CI.Geometry3D;
    using SyneLin.Connections.Commands;
    using SyneLin.Connections.Data;
    using SyneLin.Connections.Model;

    public interface IWorkPlaneParam
    {
        int OperationId { get; }

        bool Imported { get; }

        string Name { get; }

        bool IsActive { get; }

        WorkPlaneInputMethod Method { get; }

        double Param1 { get; }

        double Param2 { get; }

        double Param3 { get; }

        Plane3D Plane { get; }
        
        bool IsFatigue { get; }

        /// <summary>
        /// Typed as MemberRelatedTo: Joint, Member, Plate or AddedMember.
        /// </summary>
        MemberRelatedTo CoordinateSystem { get; }

        IConnectedBeam Member { get; }

        IPlate Plate { get; }
    }
}
