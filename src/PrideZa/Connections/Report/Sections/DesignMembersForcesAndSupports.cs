/*
 * Produces the level-4 supports and forces table, with one row for each supported end of each
 * ordinary member giving the support type and where its forces act. GetSupportsAndForces walks the
 * model's beams and groups their supported edges by position. It emits a row only for a group
 * lying exactly at the start or the end, and private helpers fill the row's name, support
 * description and force location. BuildAsync turns the rows into a SimpleTable whose column keys
 * are Name, SupportType, ForcesPositionType and ForcesPosition.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using SyneLin.ConnectionCalculator;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using SyneLin.Connections.Tools;
using SyneLin.Connections.Wrapper;
using PrideZa.Connections.Report.Converters;
using PrideZa.Connections.Report.Providers;
using PrideZa.Models.Connection.Report;
using PrideZa.ReportTools;
using System.Globalization;
using CI.Common.UnitConverters;
using CreateSegmentParamWrp = SyneLin.Connections.ICreateSegmentParam;

namespace PrideZa.Connections.Report.Sections;

public class DesignMembersForcesAndSupports : IReportSection
{
	private readonly CultureInfo _cultureInfo;

	private readonly IResourceProvider _resourceProvider;

	private readonly IConnectionModel _connectionModel;

	private readonly bool _isCapacityDesign;

	/// <summary>
	/// The converters are static, so all instances and calls share them.
	/// </summary>
	private static readonly SpecialCharactersConverter sccConverter = new SpecialCharactersConverter();

	private static readonly PLConverter plcConverter = new PLConverter();

	public DesignMembersForcesAndSupports(CultureInfo cultureInfo, IResourceProvider connectionChecksResourceProvider, IConnectionModel connectionModel, bool isCapacityDesign)
	{
		_cultureInfo = cultureInfo;
		_resourceProvider = connectionChecksResourceProvider;
		_connectionModel = connectionModel;
		_isCapacityDesign = isCapacityDesign;
	}

	public Task<string> BuildAsync(CancellationToken cancellationToken)
	{
		StringBuilder stringBuilder = new StringBuilder();
		IList<MemberSupportsAndForcesInfo> supportsAndForces = GetSupportsAndForces();
		// With no qualifying rows the section contributes an empty string, and no header is
		// written.
		if (supportsAndForces.Count <= 0)
		{
			return Task.FromResult(string.Empty);
		}
		string @string = _resourceProvider.GetString("SupportsAndForces");
		string id = "MembersSupportsAndForces";
		stringBuilder.Append(ProtocolHelpers.WriteChapterHeader(4, @string, id));
		SimpleTable table = new SimpleTable(supportsAndForces.Cast<object>(), GetMemberSupportsAndForcesColumnDefinition());
		stringBuilder.Append(ProtocolHelpers.WriteSimpleTable(table, _cultureInfo));
		return Task.FromResult(stringBuilder.ToString());
	}

	private IEnumerable<TableColumnDefinition> GetMemberSupportsAndForcesColumnDefinition()
	{
		return new List<TableColumnDefinition>
		{
			new TableColumnDefinition("Name", _resourceProvider.GetString("Name"), sccConverter),
			new TableColumnDefinition("SupportType", _resourceProvider.GetString("Support"), sccConverter),
			new TableColumnDefinition("ForcesPositionType", _resourceProvider.GetString("ForcesIn"), sccConverter),
			new TableColumnDefinition("ForcesPosition", _resourceProvider.GetString("ForcesPosition"), plcConverter)
		};
	}

	public IList<MemberSupportsAndForcesInfo> GetSupportsAndForces()
	{
		List<MemberSupportsAndForcesInfo> list = new List<MemberSupportsAndForcesInfo>();
		if (_connectionModel.Beams == null)
		{
			return list;
		}
		foreach (KeyValuePair<int, IConnectedBeam> beam in _connectionModel.Beams)
		{
			// Rods, gusset plates and members without supported edges produce no rows.
			if (!ConnectionModelExtensions.IsRod(beam.Value) && !beam.Value.BeamType.HasFlag(BeamType.GussetPlate) && beam.Value.SupportedEdges != null)
			{
				// GroupBy is deferred, so this sequence is evaluated again by the loop and by each
				// Count call below.
				IEnumerable<IGrouping<double, SupportedEdge>> enumerable = beam.Value.SupportedEdges.GroupBy((SupportedEdge x) => x.Position);
				foreach (IGrouping<double, SupportedEdge> item in enumerable)
				{
					// Positions are compared exactly, so only groups at 0.0 (start) or 1.0 (end)
					// yield rows; an edge at 0.5 is skipped.
					bool flag = item.Key == 0.0;
					bool flag2 = item.Key == 1.0;
					if (!flag && !flag2)
					{
						continue;
					}
					MemberSupportsAndForcesInfo memberSupportsAndForcesInfo = new MemberSupportsAndForcesInfo();
					memberSupportsAndForcesInfo.Name = GetBeamNameWithSupportPositionOnBeam(flag, ((IConnectionPart)beam.Value).Name);
					// All edges at one position must share a single Flags value. Mixed flags throw
					// NotImplementedException, which leaves BuildAsync without a result.
					if (item.Select((SupportedEdge x) => x.Flags).Distinct().Count() != 1)
					{
						throw new NotImplementedException();
					}
					// This is true when the edges fall into exactly two position groups, and every
					// group is counted, not only those at 0 or 1. Edges at 0 and 1 give two
					// groups, while edges at 0 alone give one.
					bool areBothBeamEndsSupported = enumerable.Count() == 2;
					memberSupportsAndForcesInfo.SupportType = GetSupportTypeSpecification(_isCapacityDesign, areBothBeamEndsSupported, flag2, beam.Value);
					// The force columns are filled only when the member's parameters are a segment
					// parameter object; otherwise they keep their defaults.
					if (((IConnectionPart)beam.Value).Parameters is CreateSegmentParamWrp createSegmentParamWrp)
					{
						memberSupportsAndForcesInfo.ForcesPositionType = GetForcesPositionType(_connectionModel, createSegmentParamWrp);
						memberSupportsAndForcesInfo.ForcesPosition = GetForcesPositionOnBeam(createSegmentParamWrp.ForceIn, beam.Value);
					}
					list.Add(memberSupportsAndForcesInfo);
				}
			}
		}
		return list;
	}

	private string GetBeamNameWithSupportPositionOnBeam(bool isBeginOfBeam, string beamName)
	{
		string text = (isBeginOfBeam ? _resourceProvider.GetString("BeginCaption") : _resourceProvider.GetString("End"));
		// The position caption is lowercased and appended after a slash. Name B1 with a caption
		// "End" gives "B1 / end", and a null caption leaves "B1 / ".
		return beamName + " / " + text?.ToLower();
	}

	private string GetSupportTypeSpecification(bool isCapacityDesign, bool areBothBeamEndsSupported, bool isEndOfBeam, IConnectedBeam beam)
	{
		// The flags are set before SetSupports is called with the beam, and the description is
		// read from ReportSupport after that call.
		AddSupportsGeneral addSupportsGeneral = new AddSupportsGeneral
		{
			IsReport = true,
			IsMaxCapacity = isCapacityDesign,
			AreBothBeamEndsSupported = areBothBeamEndsSupported,
			IsEndOfBeam = isEndOfBeam
		};
		addSupportsGeneral.SetSupports(beam);
		return addSupportsGeneral.ReportSupport;
	}

	private double GetForcesPositionOnBeam(ForcesIn position, IConnectedBeam beam)
	{
		// OOP and MemberFace both report the beam's calculated pin position, EndOfMember reports
		// 0, and Position reports the absolute force position from the segment parameters. Any
		// other value yields NaN.
		return position switch
		{
			ForcesIn.OOP => beam.CalculatedPinPosition, 
			ForcesIn.MemberFace => beam.CalculatedPinPosition, 
			ForcesIn.EndOfMember => 0.0, 
			ForcesIn.Position => ((beam.Parameters is CreateSegmentParamWrp createSegmentParamWrp) ? createSegmentParamWrp.ForceAbsPosition : double.NaN), 
			_ => double.NaN, 
		};
	}

	private string GetForcesPositionType(IConnectionModel model, CreateSegmentParamWrp properties)
	{
		return properties.ForceIn switch
		{
			ForcesIn.OOP => _resourceProvider.GetString("Bolts"), 
			ForcesIn.MemberFace => CreateSelectedMemberFaceType(model, properties), 
			ForcesIn.EndOfMember => _resourceProvider.GetString("Node"), 
			ForcesIn.Position => _resourceProvider.GetString("Position"), 
			_ => string.Empty, 
		};
	}

	private string CreateSelectedMemberFaceType(IConnectionModel model, CreateSegmentParamWrp properties)
	{
		// Looks up the member whose UniqueId equals the stored index; if none matches, the caption
		// appears without a member name.
		IConnectedBeam connectedBeam = model.Beams.Values.FirstOrDefault((IConnectedBeam x) => x.UniqueId == properties.ForcesInConnectedBeamIndex);
		string @string = _resourceProvider.GetString("ConnectedMemberFace");
		if (connectedBeam != null)
		{
			return @string + " - " + connectedBeam.Name;
		}
		return @string;
	}
}
