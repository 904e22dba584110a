/*
 * Parameters for a column base plate: thickness, material and editable shape, sizing offsets, the
 * column, welds, anchoring and fastening. It also covers the foundation block with shear transfer
 * and mortar options. FoundationMaterial and ShearIronCss are the two members with setters, so
 * resolved library objects can be assigned after creation.
 */
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.Material;
using SyneLin.Connections.Data;
using SyneLin.Connections.Data.PlateEditor;
using SyneLin.Connections.Model;
using System.Collections.Generic;
using System.Windows;

namespace SyneLin.Connections
{
	public interface IBasePlateParam
	{
		double Thickness { get; }

		string PlateMaterialName { get; }

		/// <summary>
		/// Settable beside the get-only MatConcreteName string, and nothing in the interface keeps
		/// the object consistent with that name after reassignment.
		/// </summary>
		IMatConcrete FoundationMaterial { get; set; }

		IList<PlateEditorData> ShapeData { get; }

		int OperationId { get; }

		bool Imported { get; }

		string Name { get; }

		bool IsActive { get; }

		PlateSizeMethodTypes PlateSizeMethod { get; }

		double OffsetTop { get; }

		double OffsetBottom { get; }

		double OffsetLeft { get; }

		double OffsetRight { get; }

		IConnectedBeam Column { get; }

		string MatConcreteName { get; }

		bool IsWeld { get; }

		IWeldDataParam Weld { get; }

		IWeldDataParam FlangesWeld { get; }

		IAnchoring Anchoring { get; }

		IFastening Fastening { get; }

		ItemOrientation Orientation { get; }

		/// <summary>
		/// Held as a string here, while IConcreteBlockParam exposes the same-named value as
		/// NumberGroups, so moving between the two needs conversion.
		/// </summary>
		string FoundationBlockOffset { get; }

		double FoundationBlockHeight { get; }

		ShearForceTransferMethods ShearForceTransfer { get; }

		/// <summary>
		/// Settable beside the get-only ShearIronCssName, with no link between the two enforced
		/// here.
		/// </summary>
		ICrossSection ShearIronCss { get; set; }

		string ShearIronCssName { get; }

		double ShearIronLength { get; }

		/// <summary>
		/// A System.Windows.Point, so the position has two coordinates, X and Y.
		/// </summary>
		Point ShearIronPosition { get; }

		double ShearIronRotation { get; }

		CoordinateSystemType CoordSystem { get; }

		double RotationOnZ { get; }

		bool MortarJoint { get; }

		double MortarJointThickness { get; }

		double OuterRadius { get; }

		double InnerRadius { get; }

		BasePlateContactType BasePlateContact { get; }

		IWeldDataParam ShearLugFlangesWeld { get; }

		IWeldDataParam ShearLugWebsWeld { get; }
	}
}
