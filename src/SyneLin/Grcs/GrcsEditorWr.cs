/*
 * Supplies per-item predicates for the GRCS editor wrapper. Each nested filter keeps ids, pattern
 * values or an edge index in fields. Its methods compare, with ==, a value obtained from a tendon
 * bar, duct or layer wrapper against those fields. Callers set the fields before using the
 * predicates. The RefreshEditorView methods pass a value obtained from Editor to a further call
 * only when their flag is true.
 */
extern alias Wsl;
using System.ComponentModel;
using Wsl::SyneLin.WsLibCssService.Grcs;
using SyneLin.Common.PlugIn;
using SyneLin.WsBase;
using SyneLin.WsBase.Session;
using SyneLin.WsBase.Command;
using SyneLin.WsBase.Event;
using SyneLin.Grcs.ViewModel;
using PrideZa.AppErrorHandler;
using SyneLin.WsBasicTypes.Grcs;
using Singletons;

namespace SyneLin.Grcs
{
	/// <summary>
	/// GRCS wrapper implementation.
	/// </summary>
	public partial class GrcsEditorWr : WrDataRecorder<GrcsDataContract>, IGrcsEditorWr
	{
	#region Functions
		internal sealed partial class LayerPatternFilter
		{
			internal bool MatchesPatternLayer(GrcsTendonDuctLayerWr l)
			{
				return FjordToken.c4b4a9b57e2cf43911d0d352e2916ab93(l) == InstanceHolder1202.c4b4a9b57e2cf43911d0d352e2916ab93(pattern);
			}

			internal bool MatchesPatternBar(GrcsTendonBarWr l)
			{
				return SingletonHolder094.c4b4a9b57e2cf43911d0d352e2916ab93(l) == InstanceHolder82.c4b4a9b57e2cf43911d0d352e2916ab93(pattern);
			}

			internal bool MatchesPatternDuct(GrcsTendonDuctWr l)
			{
				return Meadow.c4b4a9b57e2cf43911d0d352e2916ab93(l) == FjordToken.c4b4a9b57e2cf43911d0d352e2916ab93(patternDuct);
			}

			internal bool MatchesPatternDuctLayer(GrcsTendonDuctWr l)
			{
				return Meadow.c4b4a9b57e2cf43911d0d352e2916ab93(l) == FjordToken.c4b4a9b57e2cf43911d0d352e2916ab93(patternDuct);
			}

			internal bool MatchesBarLayerKey(GrcsTendonBarLayerWr s)
			{
				return InstanceHolder82.c4b4a9b57e2cf43911d0d352e2916ab93(s) == layerId;
			}

			/// <summary>
			/// Returns true only for the exact stored index, and any other value gives false.
			/// </summary>
			internal bool IsLowerEdge(int c)
			{
				return c == lowerEdgeIndex;
			}

			internal bool MatchesBarLayerId(GrcsTendonBarLayerWr l)
			{
				return InstanceHolder82.c4b4a9b57e2cf43911d0d352e2916ab93(l) == layerId;
			}

			internal bool MatchesDuctLayerId(GrcsTendonDuctLayerWr l)
			{
				return FjordToken.c4b4a9b57e2cf43911d0d352e2916ab93(l) == layerDuctId;
			}

			/// <summary>
			/// Does nothing when bb is false; when it is true, the last two arguments are always
			/// false and null.
			/// </summary>
			internal void RefreshEditorView(bool bb)
			{
				if (bb)
				{
					SelfHolder089.c4b4a9b57e2cf43911d0d352e2916ab93(SingletonHolder0464.c949c1f9717b25ab294829b24496140f0(Editor), false, null);
				}
			}
		}

		internal sealed class DuctLayerFilter
		{
			/// <summary>
			/// Stays 0 until a caller assigns it, so until then MatchesDuctLayer accepts only
			/// layers whose derived value is 0.
			/// </summary>
			public int layerDuctId;

			/// <summary>
			/// Is null until assigned, and RefreshEditorView passes it on unchecked when called
			/// with true.
			/// </summary>
			public GrcsEditorWr Editor;

			public DuctLayerFilter() {}

			internal bool MatchesDuctLayer(GrcsTendonDuctLayerWr l)
			{
				return FjordToken.c4b4a9b57e2cf43911d0d352e2916ab93(l) == layerDuctId;
			}

			internal void RefreshEditorView(bool bb)
			{
				if (bb)
				{
					SelfHolder089.c4b4a9b57e2cf43911d0d352e2916ab93(SingletonHolder0464.c949c1f9717b25ab294829b24496140f0(Editor), false, null);
				}
			}
		}
		
#endregion
	}
}
