/*
 * Builds the members geometry chapter: a level-4 header, then a table with one row per member
 * giving its name, cross-section, three rotation angles and three offsets. BuildAsync writes the
 * header and asks GetBeams for the rows, while GetMembersGeometryColumnDefinition pairs each row
 * property with a localized caption and a converter. GetBeams derives the angles from each
 * member's LCS axes and picks the begin or end eccentricities by the member's insert point. The
 * result is built synchronously and returned as a completed task.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using CI.Common.UnitConverters;
using SyneLin.Connections.Model;
using SyneLin.Connections.Tools;
using SyneLin.Connections.Wrapper;
using PrideZa.Connections.Report.Converters;
using PrideZa.Models.Connection.Report;
using PrideZa.ReportTools;
using PrideZa.Connections.Report.Providers;
using CreateSegmentParamWrp = SyneLin.Connections.ICreateSegmentParam;

namespace PrideZa.Connections.Report.Sections;

/// <summary>
/// Geometry table with one row per member whose parameters are CreateSegmentParamWrp; other members
/// are left out.
/// </summary>
public class DesignMembersGeometry : IReportSection
{
	private readonly CultureInfo _cultureInfo;

	private readonly IConnectionChecksResourceProvider _resourceProvider;

	private readonly IConnectionModel _connectionModel;

	private readonly SpecialCharactersConverter specCharsConverter;

	private readonly PLConverter plConverter;

	/// <summary>
	/// Formats the three rotation columns (Alpha, Beta, Rx); plConverter formats the three offset
	/// columns.
	/// </summary>
	private readonly AngleConverter angleConverter;

	public DesignMembersGeometry(CultureInfo cultureInfo, IConnectionChecksResourceProvider connectionChecksResourceProvider, IConnectionModel connectionModel)
	{
		_cultureInfo = cultureInfo;
		_resourceProvider = connectionChecksResourceProvider;
		_connectionModel = connectionModel;
		specCharsConverter = new SpecialCharactersConverter();
		plConverter = new PLConverter();
		angleConverter = new AngleConverter();
	}

	public Task<string> BuildAsync(CancellationToken cancellationToken)
	{
		StringBuilder stringBuilder = new StringBuilder();
		string @string = _resourceProvider.GetString("Geometry");
		string id = "MembersGeometry";
		// The header is always written, even when GetBeams returns no rows. The supports section
		// instead returns an empty string when it has no rows.
		stringBuilder.Append(ProtocolHelpers.WriteChapterHeader(4, @string, id));
		// Each column key matches a BeamInfo property name set in GetBeams, so renaming either
		// side breaks the pairing.
		SimpleTable table = new SimpleTable(GetBeams(), GetMembersGeometryColumnDefinition());
		stringBuilder.Append(ProtocolHelpers.WriteSimpleTable(table, _cultureInfo));
		return Task.FromResult(stringBuilder.ToString());
	}

	private IEnumerable<TableColumnDefinition> GetMembersGeometryColumnDefinition()
	{
		return new List<TableColumnDefinition>
		{
			new TableColumnDefinition("Name", _resourceProvider.GetString("Name"), specCharsConverter),
			new TableColumnDefinition("CssName", _resourceProvider.GetString("Css"), specCharsConverter),
			new TableColumnDefinition("Alpha", _resourceProvider.GetString("Cmd_Beam_Direction"), angleConverter),
			new TableColumnDefinition("Beta", _resourceProvider.GetString("Cmd_Beam_Pitch"), angleConverter),
			new TableColumnDefinition("Rx", _resourceProvider.GetString("Cmd_Beam_Rotation"), angleConverter),
			new TableColumnDefinition("ExX", _resourceProvider.GetString("Cmd_Beam_Offset_ex"), plConverter),
			new TableColumnDefinition("ExY", _resourceProvider.GetString("Cmd_Beam_Offset_ey"), plConverter),
			new TableColumnDefinition("ExZ", _resourceProvider.GetString("Cmd_Beam_Offset_ez"), plConverter)
		};
	}

	/// <summary>
	/// Returns an empty list when the model has no beams, which still yields a header and an empty
	/// table.
	/// </summary>
	private IList<BeamInfo> GetBeams()
	{
		List<BeamInfo> list = new List<BeamInfo>();
		if (_connectionModel.Beams == null)
		{
			return list;
		}
		foreach (KeyValuePair<int, IConnectedBeam> beam in _connectionModel.Beams)
		{
			// Members whose parameters are any other type produce no row, even though they are
			// still in the model.
			if (((IConnectionPart)beam.Value).Parameters is CreateSegmentParamWrp createSegmentParamWrp)
			{
				// The local X axis direction of the LCS.
				SyneLin.OpenModel.Geometry3D.Point3D vx = new SyneLin.OpenModel.Geometry3D.Point3D
				{
					X = ((ICompoundConnectionPart)beam.Value).LCS.AxisX.DirectionX,
					Y = ((ICompoundConnectionPart)beam.Value).LCS.AxisX.DirectionY,
					Z = ((ICompoundConnectionPart)beam.Value).LCS.AxisX.DirectionZ
				};
				// The LCS Y axis is passed as the second vector, named vz, to GetMemberRotations.
				// Keep this pairing as it is.
				SyneLin.OpenModel.Geometry3D.Point3D vz = new SyneLin.OpenModel.Geometry3D.Point3D
				{
					X = ((ICompoundConnectionPart)beam.Value).LCS.AxisY.DirectionX,
					Y = ((ICompoundConnectionPart)beam.Value).LCS.AxisY.DirectionY,
					Z = ((ICompoundConnectionPart)beam.Value).LCS.AxisY.DirectionZ
				};
				(double Alpha, double Beta, double RX) memberRotations = ConModeler.ConnectionPlugIn.LcsTransformations.GetMemberRotations(vx, vz);
				// The three angles come straight from GetMemberRotations, computed from the LCS X
				// and Y axis directions.
				double alpha = memberRotations.Alpha;
				double beta = memberRotations.Beta;
				double rx = memberRotations.RX;
				// CssName joins the cross-section id and name, so id 3 with name "HEB200" gives "3
				// - HEB200". For the offsets, an InsertPointOnRefLine of 0.5 or less takes the
				// begin eccentricities and anything above takes the end ones. For example, 0.5
				// reports EccentricityBegin X/Y/Z and 0.75 reports EccentricityEnd X/Y/Z. All
				// three axes always come from the same end.
				BeamInfo beamInfo = new BeamInfo
				{
					Name = ((IConnectionPart)beam.Value).Name,
					CssName = $"{((CI.DataModel.IModelItem)beam.Value.CrossSection).Id} - {((CI.DataModel.IModelItem)beam.Value.CrossSection).Name}",
					Alpha = alpha,
					Beta = beta,
					Rx = rx,
					ExX = ((createSegmentParamWrp.InsertPointOnRefLine <= 0.5) ? createSegmentParamWrp.EccentricityBeginX : createSegmentParamWrp.EccentricityEndX),
					ExY = ((createSegmentParamWrp.InsertPointOnRefLine <= 0.5) ? createSegmentParamWrp.EccentricityBeginY : createSegmentParamWrp.EccentricityEndY),
					ExZ = ((createSegmentParamWrp.InsertPointOnRefLine <= 0.5) ? createSegmentParamWrp.EccentricityBeginZ : createSegmentParamWrp.EccentricityEndZ)
				};
				list.Add(beamInfo);
			}
		}
		return list;
	}
}
