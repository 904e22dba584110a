/*
 * Drives a 3D workspace from plain text commands and keeps a running count of selected items.
 * Execute stores the command text in lastValue, and ExecuteAction parses that text as an Actions
 * name and either changes a workspace setting or reads one back into lastValue, which callers then
 * fetch with GetLastValue. Commands that only change a setting leave the command text itself in
 * lastValue. Layout, clipping-plane, object-manipulator and most viewport-decoration commands need
 * the workspace to also be a Design and are silently skipped when it is not. The selection count
 * is kept up to date from the workspace's SelectionChanged event until Dispose unhooks it.
 */
using devDept.Velsadex.Control;
using System;
using System.Diagnostics;
using System.Drawing;
using devDept.Velsadex;
using devDept.Velsadex.UIAutomation;
using shadowType = devDept.Graphics.shadowType;
internal sealed class UiAutomationController : IDisposable
{
	/// <summary>
	/// Cleared by Dispose. Any Execute that reaches a workspace member after that fails on the null
	/// reference.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private Workspace workspace;

	/// <summary>
	/// The same object as workspace when it is a Design, otherwise null. Every Design-only command
	/// checks this field before acting.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private readonly Design design;

	/// <summary>
	/// A running total built only from SelectionChanged deltas. It starts at zero even if the
	/// workspace already has a selection when the controller is built.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private int selectionCount;

	/// <summary>
	/// Holds either the text of the last command or the value that command read. It becomes null
	/// when the command is rejected.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private string lastValue;

	/// <summary>
	/// Subscribes to selection changes straight away, so the caller must call Dispose to detach
	/// this controller from the workspace.
	/// </summary>
	public UiAutomationController(Workspace workspace)
	{
		this.workspace = workspace;
		this.workspace.SelectionChanged += OnSelectionChanged;
		design = workspace as Design;
	}
	public int GetSelectionCount()
	{
		return selectionCount;
	}

	private void SetSelectionCount(int count)
	{
		selectionCount = count;
	}

	/// <summary>
	/// Adds the net change from each event. For example, 3 added and 1 removed raises a count of 5
	/// to 7. The result can only be as accurate as the events the workspace raises.
	/// </summary>
	private void OnSelectionChanged(object sender, SelectionChangedEventArgs e)
	{
		SetSelectionCount(GetSelectionCount() + (e.AddedItems.Count - e.RemovedItems.Count));
	}
	/// <summary>
	/// After a Get command this returns the value that was read. After a setter it returns the
	/// command text, and after a rejected command it returns null.
	/// </summary>
	public string GetLastValue()
	{
		return lastValue;
	}

	/// <summary>
	/// The text is stored before it is run so that ExecuteAction can parse it from lastValue. Read
	/// commands then overwrite it with their result.
	/// </summary>
	public void Execute(string command)
	{
		lastValue = command;
		ExecuteAction();
	}

	/// <summary>
	/// Dispatches one parsed action. Branches whose names start with Get write a string into
	/// lastValue. All other branches change workspace state and leave lastValue holding the command
	/// text.
	/// </summary>
	private void ExecuteAction()
	{
		// Text that does not parse clears lastValue and throws, as the default branch does.
		// Parsing is case-sensitive, and numeric text also parses.
		if (!Enum.TryParse<Actions>(lastValue, out Actions actions))
		{
			lastValue = null;
			throw new ArgumentOutOfRangeException();
		}
		switch (actions)
		{
		case Actions.GetDisplayMode:
			lastValue = workspace.aicb().DisplayMode.ToString();
			break;
		case Actions.DisplayModeRendered:
			workspace.aicb().DisplayMode = displayType.Rendered;
			break;
		case Actions.DisplayModeWireframe:
			workspace.aicb().DisplayMode = displayType.Wireframe;
			break;
		case Actions.DisplayModeFlat:
			workspace.aicb().DisplayMode = displayType.Flat;
			break;
		case Actions.DisplayModeHiddenLines:
			workspace.aicb().DisplayMode = displayType.HiddenLines;
			break;
		case Actions.DisplayModeShaded:
			workspace.aicb().DisplayMode = displayType.Shaded;
			break;
		// Only the Shaded and Rendered display modes have their own shadow settings. Every other
		// mode reports None without touching any settings object.
		case Actions.GetShadowMode:
		{
			displayType displayMode;
			shadowType shadowMode;
			if ((displayMode = workspace.aicb().DisplayMode) != displayType.Shaded)
			{
				if (displayMode != displayType.Rendered)
				{
					shadowMode = shadowType.None;
				}
				else
				{
					shadowMode = workspace.RenderedDisplaySettings.ShadowMode;
				}
			}
			else
			{
				shadowMode = workspace.ShadedDisplaySettings.ShadowMode;
			}
			lastValue = shadowMode.ToString();
			break;
		}
		// Like the Planar and None setters below, this writes only to the settings of the current
		// mode when that mode is Shaded or Rendered. In any other display mode it does nothing.
		case Actions.ShadowModeRealistic:
		{
			displayType displayMode;
			if ((displayMode = workspace.aicb().DisplayMode) != displayType.Shaded)
			{
				if (displayMode == displayType.Rendered)
				{
					workspace.RenderedDisplaySettings.ShadowMode = shadowType.Realistic;
				}
			}
			else
			{
				workspace.ShadedDisplaySettings.ShadowMode = shadowType.Realistic;
			}
			break;
		}
		case Actions.ShadowModePlanar:
		{
			displayType displayMode;
			if ((displayMode = workspace.aicb().DisplayMode) != displayType.Shaded)
			{
				if (displayMode == displayType.Rendered)
				{
					workspace.RenderedDisplaySettings.ShadowMode = shadowType.Planar;
				}
			}
			else
			{
				workspace.ShadedDisplaySettings.ShadowMode = shadowType.Planar;
			}
			break;
		}
		case Actions.ShadowModeNone:
		{
			displayType displayMode;
			if ((displayMode = workspace.aicb().DisplayMode) != displayType.Shaded)
			{
				if (displayMode == displayType.Rendered)
				{
					workspace.RenderedDisplaySettings.ShadowMode = shadowType.None;
				}
			}
			else
			{
				workspace.ShadedDisplaySettings.ShadowMode = shadowType.None;
			}
			break;
		}
		// Reads the silhouettes setting that belongs to the current display mode. If the mode is
		// none of the five checked here, lastValue keeps the command text, such as
		// "GetSilhouettesMode".
		case Actions.GetSilhouettesMode:
		{
			displayType displayMode = workspace.aicb().DisplayMode;
			if (displayMode != displayType.Shaded)
			{
				if (displayMode != displayType.Flat)
				{
					if (displayMode != displayType.HiddenLines)
					{
						if (displayMode != displayType.Rendered)
						{
							if (displayMode == displayType.Wireframe)
							{
								lastValue = workspace.WireframeDisplaySettings.SilhouettesDrawingMode.ToString();
							}
						}
						else
						{
							lastValue = workspace.RenderedDisplaySettings.SilhouettesDrawingMode.ToString();
						}
					}
					else
					{
						lastValue = workspace.HiddenLines.SilhouettesDrawingMode.ToString();
					}
				}
				else
				{
					lastValue = workspace.FlatDisplaySettings.SilhouettesDrawingMode.ToString();
				}
			}
			else
			{
				lastValue = workspace.ShadedDisplaySettings.SilhouettesDrawingMode.ToString();
			}
			break;
		}
		// Picks the drawing mode from the command first, then applies it only to the settings of
		// the current display mode. The other modes keep their own values.
		case Actions.SilhouettesNone:
		case Actions.SilhouettesVisibleLines:
		case Actions.SilhouettesAllLines:
		case Actions.SilhouettesVisibleHiddenLines:
		{
			// This initial value is always replaced, because the inner switch covers all four
			// labels that lead into this block.
			silhouettesDrawingType drawingMode = silhouettesDrawingType.VisibleHiddenLines;
			switch (actions)
			{
			case Actions.SilhouettesNone:
				drawingMode = silhouettesDrawingType.None;
				break;
			case Actions.SilhouettesVisibleLines:
				drawingMode = silhouettesDrawingType.VisibleLines;
				break;
			case Actions.SilhouettesAllLines:
				drawingMode = silhouettesDrawingType.VisibleHiddenLines;
				break;
			case Actions.SilhouettesVisibleHiddenLines:
				// SilhouettesAllLines and SilhouettesVisibleHiddenLines map to two different enum
				// members, VisibleHiddenLines and VisibleAndHiddenLines.
				drawingMode = silhouettesDrawingType.VisibleAndHiddenLines;
				break;
			}
			// If the display mode is none of the five listed, nothing is set.
			switch (workspace.aicb().DisplayMode)
			{
			case displayType.Wireframe:
				workspace.WireframeDisplaySettings.SilhouettesDrawingMode = drawingMode;
				break;
			case displayType.Flat:
				workspace.FlatDisplaySettings.SilhouettesDrawingMode = drawingMode;
				break;
			case displayType.HiddenLines:
				workspace.HiddenLines.SilhouettesDrawingMode = drawingMode;
				break;
			case displayType.Shaded:
				workspace.ShadedDisplaySettings.SilhouettesDrawingMode = drawingMode;
				break;
			case displayType.Rendered:
				workspace.RenderedDisplaySettings.SilhouettesDrawingMode = drawingMode;
				break;
			}
			break;
		}
		case Actions.AOEnable:
			workspace.AmbientOcclusion.Enabled = true;
			break;
		case Actions.AODisable:
			workspace.AmbientOcclusion.Enabled = false;
			break;
		case Actions.GetActionMode:
			lastValue = workspace.ActionMode.ToString();
			break;
		case Actions.ActionModeNone:
			workspace.ActionMode = actionType.None;
			break;
		case Actions.ActionModeSelect:
			workspace.ActionMode = actionType.Select;
			break;
		case Actions.ActionModeRotate:
			workspace.ActionMode = actionType.Rotate;
			break;
		case Actions.ActionModeZoom:
			workspace.ActionMode = actionType.Zoom;
			break;
		case Actions.ActionModePan:
			workspace.ActionMode = actionType.Pan;
			break;
		case Actions.ActionModeZoomWindow:
			workspace.ActionMode = actionType.ZoomWindow;
			break;
		case Actions.ActionModeFlyThrough:
			workspace.ActionMode = actionType.FlyThrough;
			break;
		case Actions.ActionModeWalkThrough:
			workspace.ActionMode = actionType.WalkThrough;
			break;
		case Actions.ActionModeDisassemble:
			workspace.ActionMode = actionType.Disassemble;
			break;
		case Actions.ActionModeFrozen:
			workspace.ActionMode = actionType.Frozen;
			break;
		case Actions.ActionModePower:
			workspace.ActionMode = actionType.Power;
			break;
		case Actions.ActionModeLookAround:
			workspace.ActionMode = actionType.LookAround;
			break;
		case Actions.ActionModePanEntities:
			workspace.ActionMode = actionType.PanEntities;
			break;
		case Actions.ActionModeZoomSelection:
			workspace.ActionMode = actionType.ZoomSelection;
			break;
		case Actions.ActionModeRay:
			workspace.ActionMode = actionType.Ray;
			break;
		case Actions.ActionModeUserFunction:
			workspace.ActionMode = actionType.UserFunction;
			break;
		// The current filter is read with ahzn() and a new one is passed to ahzo(). Combined
		// filters are built by OR-ing the selectionFilterType flags.
		case Actions.GetSelectionFilterMode:
			lastValue = workspace.ahzn().ToString();
			break;
		case Actions.SelectionFilterModePoint:
			workspace.ahzo(selectionFilterType.PointFilter);
			break;
		case Actions.SelectionFilterModeEntity:
			workspace.ahzo(selectionFilterType.EntityFilter);
			break;
		case Actions.SelectionFilterModeFace:
			workspace.ahzo(selectionFilterType.FaceFilter);
			break;
		case Actions.SelectionFilterModeSilhouettes:
			workspace.ahzo(selectionFilterType.SilhouettesFilter);
			break;
		// These combined cases pass several flags at once. For example, EntityAndFace is
		// EntityFilter | FaceFilter.
		case Actions.SelectionFilterModeEntityAndSilhouettes:
			workspace.ahzo(selectionFilterType.EntityFilter | selectionFilterType.SilhouettesFilter);
			break;
		case Actions.SelectionFilterModeEntityAndFace:
			workspace.ahzo(selectionFilterType.EntityFilter | selectionFilterType.FaceFilter);
			break;
		case Actions.SelectionFilterModeFaceAndSilhouettes:
			workspace.ahzo(selectionFilterType.FaceFilter | selectionFilterType.SilhouettesFilter);
			break;
		case Actions.SelectionFilterModeEntityAndFaceAndSilhouettes:
			workspace.ahzo(selectionFilterType.EntityFilter | selectionFilterType.FaceFilter | selectionFilterType.SilhouettesFilter);
			break;
		case Actions.SelectionFilterModeEdge:
			workspace.ahzo(selectionFilterType.EdgeFilter);
			break;
		case Actions.SelectionFilterModeVertex:
			workspace.ahzo(selectionFilterType.VertexFilter);
			break;
		case Actions.SelectionFilterModeFacetedObjectVertexVisible:
			workspace.ahzo(selectionFilterType.FacetedObjectVertexVisibleFilter);
			break;
		case Actions.SelectionFilterModeFacetedObjectVertexHidden:
			workspace.ahzo(selectionFilterType.FacetedObjectVertexHiddenFilter);
			break;
		case Actions.SelectionFilterModeFacetedObjectVertexVisibleAndHidden:
			workspace.ahzo(selectionFilterType.FacetedObjectVertexVisibleFilter | selectionFilterType.FacetedObjectVertexHiddenFilter);
			break;
		case Actions.GetMultipleSelection:
			// Builds the result by joining a prefix string with one of two resource strings,
			// chosen by the MultipleSelection flag.
			lastValue = ResourceStrings.nra(-90636222) + (workspace.MultipleSelection ? ResourceStrings.nra(-90461874) : ResourceStrings.nra(-90461870));
			break;
		case Actions.MultipleSelectionOn:
			workspace.MultipleSelection = true;
			break;
		case Actions.MultipleSelectionOff:
			workspace.MultipleSelection = false;
			break;
		case Actions.GetAssemblySelectionMode:
			// The assembly selection mode is read with ahzk() and set with ahzl().
			lastValue = workspace.ahzk().ToString();
			break;
		case Actions.AssemblySelectionLeaf:
			workspace.ahzl(Workspace.assemblySelectionType.Leaf);
			break;
		case Actions.AssemblySelectionBranch:
			workspace.ahzl(Workspace.assemblySelectionType.Branch);
			break;
		case Actions.GetLayoutMode:
			// A workspace that is not a Design always reports SingleViewport here, because it has
			// no LayoutMode of its own.
			lastValue = ((design == null) ? viewportLayoutType.SingleViewport : design.LayoutMode).ToString();
			break;
		// Each layout command goes through SetLayout, which also adds or removes viewports to
		// match the layout.
		case Actions.LayoutModeSingle:
			if (design != null)
			{
				SetLayout(design, viewportLayoutType.SingleViewport);
			}
			break;
		case Actions.LayoutModeTwoVertical:
			if (design != null)
			{
				SetLayout(design, viewportLayoutType.TwoViewportsVertical);
			}
			break;
		case Actions.LayoutModeTwoHorizontal:
			if (design != null)
			{
				SetLayout(design, viewportLayoutType.TwoViewportsHorizontal);
			}
			break;
		case Actions.LayoutModeThreeLeft:
			if (design != null)
			{
				SetLayout(design, viewportLayoutType.ThreeViewportsWithOneOnLeft);
			}
			break;
		case Actions.LayoutModeThreeRight:
			if (design != null)
			{
				SetLayout(design, viewportLayoutType.ThreeViewportsWithOneOnRight);
			}
			break;
		case Actions.LayoutModeThreeTop:
			if (design != null)
			{
				SetLayout(design, viewportLayoutType.ThreeViewportsWithOneOnTop);
			}
			break;
		case Actions.LayoutModeThreeBottom:
			if (design != null)
			{
				SetLayout(design, viewportLayoutType.ThreeViewportsWithOneOnBottom);
			}
			break;
		case Actions.LayoutModeFour:
			if (design != null)
			{
				SetLayout(design, viewportLayoutType.FourViewports);
			}
			break;
		case Actions.LayoutModeStacked:
			if (design != null)
			{
				SetLayout(design, viewportLayoutType.Stacked);
			}
			break;
		case Actions.GetProjectionMode:
			// The projection is read from and written to the camera of the object returned by
			// aicb(), as the display mode is.
			lastValue = workspace.aicb().Camera.ProjectionMode.ToString();
			break;
		case Actions.ProjectionModePerspective:
			workspace.aicb().Camera.ProjectionMode = projectionType.Perspective;
			break;
		case Actions.ProjectionModeOrthographic:
			workspace.aicb().Camera.ProjectionMode = projectionType.Orthographic;
			break;
		case Actions.AdjustNearAndFar:
			workspace.AdjustNearAndFarPlanes();
			break;
		case Actions.ZoomExtents:
			workspace.ZoomFit();
			break;
		// Apply and Cancel are only forwarded to the Design's object manipulator. Nothing is
		// applied on a plain workspace.
		case Actions.ObjectManipulatorApply:
			if (design != null)
			{
				design.ObjectManipulator.Apply();
			}
			break;
		case Actions.ObjectManipulatorCancel:
			if (design != null)
			{
				design.ObjectManipulator.Cancel();
			}
			break;
		// The six clipping planes are handled the same way: Edit, Apply, Cancel, and turning
		// Capping and ShowPlane on or off, each only when design is set.
		case Actions.EditClippingPlane:
			if (design != null)
			{
				// Edit is always called with null and true, for every clipping plane.
				design.ClippingPlane1.Edit(null, true);
			}
			break;
		case Actions.ApplyClippingPlane:
			if (design != null)
			{
				design.ClippingPlane1.Apply();
			}
			break;
		case Actions.CancelClippingPlane:
			if (design != null)
			{
				design.ClippingPlane1.Cancel();
			}
			break;
		case Actions.SetClippingPlaneCapping:
			if (design != null)
			{
				design.ClippingPlane1.Capping = true;
			}
			break;
		case Actions.DontSetClippingPlaneCapping:
			if (design != null)
			{
				design.ClippingPlane1.Capping = false;
			}
			break;
		case Actions.SetClippingPlaneShowPlane:
			if (design != null)
			{
				design.ClippingPlane1.ShowPlane = true;
			}
			break;
		case Actions.DontSetClippingPlaneShowPlane:
			if (design != null)
			{
				design.ClippingPlane1.ShowPlane = false;
			}
			break;
		case Actions.EditClippingPlane2:
			if (design != null)
			{
				design.ClippingPlane2.Edit(null, true);
			}
			break;
		case Actions.ApplyClippingPlane2:
			if (design != null)
			{
				design.ClippingPlane2.Apply();
			}
			break;
		case Actions.CancelClippingPlane2:
			if (design != null)
			{
				design.ClippingPlane2.Cancel();
			}
			break;
		case Actions.SetClippingPlaneCapping2:
			if (design != null)
			{
				design.ClippingPlane2.Capping = true;
			}
			break;
		case Actions.DontSetClippingPlaneCapping2:
			if (design != null)
			{
				design.ClippingPlane2.Capping = false;
			}
			break;
		case Actions.SetClippingPlaneShowPlane2:
			if (design != null)
			{
				design.ClippingPlane2.ShowPlane = true;
			}
			break;
		case Actions.DontSetClippingPlaneShowPlane2:
			if (design != null)
			{
				design.ClippingPlane2.ShowPlane = false;
			}
			break;
		case Actions.EditClippingPlane3:
			if (design != null)
			{
				design.ClippingPlane3.Edit(null, true);
			}
			break;
		case Actions.ApplyClippingPlane3:
			if (design != null)
			{
				design.ClippingPlane3.Apply();
			}
			break;
		case Actions.CancelClippingPlane3:
			if (design != null)
			{
				design.ClippingPlane3.Cancel();
			}
			break;
		case Actions.SetClippingPlaneCapping3:
			if (design != null)
			{
				design.ClippingPlane3.Capping = true;
			}
			break;
		case Actions.DontSetClippingPlaneCapping3:
			if (design != null)
			{
				design.ClippingPlane3.Capping = false;
			}
			break;
		case Actions.SetClippingPlaneShowPlane3:
			if (design != null)
			{
				design.ClippingPlane3.ShowPlane = true;
			}
			break;
		case Actions.DontSetClippingPlaneShowPlane3:
			if (design != null)
			{
				design.ClippingPlane3.ShowPlane = false;
			}
			break;
		case Actions.EditClippingPlane4:
			if (design != null)
			{
				design.ClippingPlane4.Edit(null, true);
			}
			break;
		case Actions.ApplyClippingPlane4:
			if (design != null)
			{
				design.ClippingPlane4.Apply();
			}
			break;
		case Actions.CancelClippingPlane4:
			if (design != null)
			{
				design.ClippingPlane4.Cancel();
			}
			break;
		case Actions.SetClippingPlaneCapping4:
			if (design != null)
			{
				design.ClippingPlane4.Capping = true;
			}
			break;
		case Actions.DontSetClippingPlaneCapping4:
			if (design != null)
			{
				design.ClippingPlane4.Capping = false;
			}
			break;
		case Actions.SetClippingPlaneShowPlane4:
			if (design != null)
			{
				design.ClippingPlane4.ShowPlane = true;
			}
			break;
		case Actions.DontSetClippingPlaneShowPlane4:
			if (design != null)
			{
				design.ClippingPlane4.ShowPlane = false;
			}
			break;
		case Actions.EditClippingPlane5:
			if (design != null)
			{
				design.ClippingPlane5.Edit(null, true);
			}
			break;
		case Actions.ApplyClippingPlane5:
			if (design != null)
			{
				design.ClippingPlane5.Apply();
			}
			break;
		case Actions.CancelClippingPlane5:
			if (design != null)
			{
				design.ClippingPlane5.Cancel();
			}
			break;
		case Actions.SetClippingPlaneCapping5:
			if (design != null)
			{
				design.ClippingPlane5.Capping = true;
			}
			break;
		case Actions.DontSetClippingPlaneCapping5:
			if (design != null)
			{
				design.ClippingPlane5.Capping = false;
			}
			break;
		case Actions.SetClippingPlaneShowPlane5:
			if (design != null)
			{
				design.ClippingPlane5.ShowPlane = true;
			}
			break;
		case Actions.DontSetClippingPlaneShowPlane5:
			if (design != null)
			{
				design.ClippingPlane5.ShowPlane = false;
			}
			break;
		case Actions.EditClippingPlane6:
			if (design != null)
			{
				design.ClippingPlane6.Edit(null, true);
			}
			break;
		case Actions.ApplyClippingPlane6:
			if (design != null)
			{
				design.ClippingPlane6.Apply();
			}
			break;
		case Actions.CancelClippingPlane6:
			if (design != null)
			{
				design.ClippingPlane6.Cancel();
			}
			break;
		case Actions.SetClippingPlaneCapping6:
			if (design != null)
			{
				design.ClippingPlane6.Capping = true;
			}
			break;
		case Actions.DontSetClippingPlaneCapping6:
			if (design != null)
			{
				design.ClippingPlane6.Capping = false;
			}
			break;
		case Actions.SetClippingPlaneShowPlane6:
			if (design != null)
			{
				design.ClippingPlane6.ShowPlane = true;
			}
			break;
		case Actions.DontSetClippingPlaneShowPlane6:
			if (design != null)
			{
				design.ClippingPlane6.ShowPlane = false;
			}
			break;
		case Actions.GetEntitiesCount:
			// Counts every item in workspace.Entities, whether or not it is selected.
			lastValue = workspace.Entities.Count.ToString();
			break;
		case Actions.GetSelectionCount:
			// Reports the event-driven total, not a fresh count taken from the entities.
			lastValue = GetSelectionCount().ToString();
			break;
		case Actions.ClearSelection:
			// The tracked count does not change here. It changes only if the workspace raises
			// SelectionChanged for this clear.
			workspace.Entities.ClearSelection();
			break;
		case Actions.ViewCubeVisible:
			// View cube and toolbar commands act only on the first element of ajog, and they do
			// not need a Design.
			workspace.ajog[0].ViewCubeIcon.Visible = true;
			break;
		case Actions.ViewCubeNotVisible:
			workspace.ajog[0].ViewCubeIcon.Visible = false;
			break;
		case Actions.ToolbarsVisible:
			// Only the first toolbar changes here. The All variants below loop over every toolbar.
			workspace.ajog[0].ToolBars[0].Visible = true;
			break;
		case Actions.ToolbarsNotVisible:
			workspace.ajog[0].ToolBars[0].Visible = false;
			break;
		case Actions.ToolbarsAllVisible:
			foreach (ToolBar toolBar in workspace.ajog[0].ToolBars)
			{
				toolBar.Visible = true;
			}
			break;
		case Actions.ToolbarsAllNotVisible:
			foreach (ToolBar toolBar2 in workspace.ajog[0].ToolBars)
			{
				toolBar2.Visible = false;
			}
			break;
		case Actions.CoordinateSystemIconVisible:
			// Coordinate icon, origin symbol and grid commands act only on design.Viewports[0].
			// Other viewports keep their own settings.
			if (design != null)
			{
				design.Viewports[0].CoordinateSystemIcon.Visible = true;
			}
			break;
		case Actions.CoordinateSystemIconNotVisible:
			if (design != null)
			{
				design.Viewports[0].CoordinateSystemIcon.Visible = false;
			}
			break;
		case Actions.OriginSymbolVisible:
			if (design != null)
			{
				design.Viewports[0].OriginSymbol.Visible = true;
			}
			break;
		case Actions.OriginSymbolNotVisible:
			if (design != null)
			{
				design.Viewports[0].OriginSymbol.Visible = false;
			}
			break;
		case Actions.GridVisible:
			if (design != null)
			{
				design.Viewports[0].Grid.Visible = true;
			}
			break;
		case Actions.GridNotVisible:
			if (design != null)
			{
				design.Viewports[0].Grid.Visible = false;
			}
			break;
		case Actions.AllGridsVisible:
			if (design != null)
			{
				// Grid changes one grid, while these loops set every grid of the first viewport.
				foreach (Grid grid in design.Viewports[0].Grids)
				{
					grid.Visible = true;
				}
			}
			break;
		case Actions.AllGridsNotVisible:
			if (design != null)
			{
				foreach (Grid grid2 in design.Viewports[0].Grids)
				{
					grid2.Visible = false;
				}
			}
			break;
		// Both commands share one block. The flag is true only for SingleViewportVisible and is
		// applied to the view cube, all toolbars and, on a Design, the coordinate icon, origin
		// symbol and all grids.
		case Actions.SingleViewportVisible:
		case Actions.SingleViewportNotVisible:
		{
			bool flag = actions == Actions.SingleViewportVisible;
			workspace.ajog[0].ViewCubeIcon.Visible = flag;
			foreach (ToolBar toolBar3 in workspace.ajog[0].ToolBars)
			{
				toolBar3.Visible = flag;
			}
			if (design != null)
			{
				design.Viewports[0].CoordinateSystemIcon.Visible = flag;
				design.Viewports[0].OriginSymbol.Visible = flag;
				foreach (Grid grid3 in design.Viewports[0].Grids)
				{
					grid3.Visible = flag;
				}
			}
			break;
		}
		case Actions.Present:
			workspace.Invalidate();
			break;
		case Actions.Refresh:
			workspace.Refresh();
			break;
		case Actions.UpdateViewports:
			if (design != null)
			{
				design.UpdateViewportsSizeAndLocation();
			}
			break;
		case Actions.SetBlueMarkers:
			// The ratio is set on the object returned by aicb(), as the display mode is.
			workspace.aicb().SmallSizeRatioMoving = 0.05;
			break;
		case Actions.SetRedSelection:
			// Alpha 255 gives a fully opaque color, while the transparent variants below use alpha
			// 80 out of 255.
			workspace.Selection.ColorDynamic = Color.FromArgb(255, Color.OrangeRed);
			break;
		case Actions.SetRedSelectionTransparent:
			workspace.Selection.ColorDynamic = Color.FromArgb(80, Color.OrangeRed);
			break;
		case Actions.GetRedSelectionAsArgb:
			// ToArgb packs alpha, red, green and blue into one int, which is then formatted with a
			// format string taken from the resources.
			lastValue = workspace.Selection.ColorDynamic.ToArgb().ToString(ResourceStrings.nra(-90538762));
			break;
		case Actions.SetYellowSelection:
			workspace.Selection.Color = Color.FromArgb(255, Color.Gold);
			break;
		case Actions.SetYellowSelectionTransparent:
			workspace.Selection.Color = Color.FromArgb(80, Color.Gold);
			break;
		case Actions.GetYellowSelectionAsArgb:
			lastValue = workspace.Selection.Color.ToArgb().ToString(ResourceStrings.nra(-90538762));
			break;
		case Actions.TurboSetSmallComplexity:
			// The two Turbo commands set MaxComplexity to the extremes 0 and int.MaxValue, and
			// each one updates the bounding box straight after.
			workspace.Turbo.MaxComplexity = 0;
			workspace.UpdateBoundingBox();
			break;
		case Actions.TurboSetBigComplexity:
			workspace.Turbo.MaxComplexity = int.MaxValue;
			workspace.UpdateBoundingBox();
			break;
		default:
			// Reached by text that parses to a number which is not a named Actions member. It
			// behaves like text that does not parse at all.
			lastValue = null;
			throw new ArgumentOutOfRangeException();
		}
	}

	/// <summary>
	/// Makes the viewport count match the chosen layout, then sets LayoutMode last, after the
	/// viewports are in place.
	/// </summary>
	private void SetLayout(Design target, viewportLayoutType layout)
	{
		// Starts from the current count, so Stacked, which has no case below, keeps however many
		// viewports exist.
		int num = target.Viewports.Count;
		switch (layout)
		{
		case viewportLayoutType.SingleViewport:
			num = 1;
			break;
		case viewportLayoutType.TwoViewportsVertical:
		case viewportLayoutType.TwoViewportsHorizontal:
			num = 2;
			break;
		case viewportLayoutType.ThreeViewportsWithOneOnLeft:
		case viewportLayoutType.ThreeViewportsWithOneOnRight:
		case viewportLayoutType.ThreeViewportsWithOneOnTop:
		case viewportLayoutType.ThreeViewportsWithOneOnBottom:
			num = 3;
			break;
		case viewportLayoutType.FourViewports:
			num = 4;
			break;
		}
		// Removes viewports from the end. For example, going from four to TwoViewportsVertical
		// removes index 3 and then index 2, so the first viewport always survives.
		if (target.Viewports.Count > num)
		{
			while (target.Viewports.Count > num)
			{
				target.Viewports.RemoveAt(target.Viewports.Count - 1);
			}
		}
		else
		{
			// The first viewport is the template for each new one, so at least one viewport must
			// already exist. When the count already matches, the loop does not run.
			Viewport viewport = target.Viewports[0];
			while (target.Viewports.Count < num)
			{
				Viewport viewport2 = new Viewport();
				// The view cube and coordinate icon are cloned only when present. The four arrays
				// below are read without null checks, so they must not be null on the first
				// viewport.
				if (viewport.ViewCubeIcon != null)
				{
					viewport2.ViewCubeIcon = (ViewCubeIcon)viewport.ViewCubeIcon.Clone();
				}
				if (viewport.CoordinateSystemIcon != null)
				{
					viewport2.CoordinateSystemIcon = (CoordinateSystemIcon)viewport.CoordinateSystemIcon.Clone();
				}
				// Each new viewport gets its own cloned origin symbols, toolbars, grids and
				// legends rather than sharing the first viewport's objects.
				viewport2.OriginSymbols = new OriginSymbol[viewport.OriginSymbols.Length];
				for (int i = 0; i < viewport.OriginSymbols.Length; i++)
				{
					viewport2.OriginSymbols[i] = (OriginSymbol)viewport.OriginSymbols[i].Clone();
				}
				viewport2.ToolBars = new ToolBar[viewport.ToolBars.Length];
				for (int i = 0; i < viewport.ToolBars.Length; i++)
				{
					viewport2.ToolBars[i] = (ToolBar)viewport.ToolBars[i].Clone();
				}
				viewport2.Grids = new Grid[viewport.Grids.Length];
				for (int i = 0; i < viewport.Grids.Length; i++)
				{
					viewport2.Grids[i] = (Grid)viewport.Grids[i].Clone();
				}
				viewport2.Legends = new Legend[viewport.Legends.Length];
				for (int i = 0; i < viewport.Legends.Length; i++)
				{
					viewport2.Legends[i] = (Legend)viewport.Legends[i].Clone();
				}
				// For example, going from one viewport to FourViewports adds three clones of the
				// first viewport.
				target.Viewports.Add(viewport2);
			}
		}
		target.LayoutMode = layout;
	}
	/// <summary>
	/// Unhooks the event so the workspace no longer calls this controller, then clears the field so
	/// a second call does nothing.
	/// </summary>
	public void Dispose()
	{
		if (workspace != null)
		{
			workspace.SelectionChanged -= OnSelectionChanged;
			workspace = null;
		}
	}
}
