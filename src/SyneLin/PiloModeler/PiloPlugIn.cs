/*
 * Connects the PILO editor view model to the plug-in framework as a single-controller plug-in. The
 * constructor copies shared services from the parent Unity container into the plug-in's own
 * container and sets the header texts. InitializeHeaderTasks then adds the six header tasks and
 * registers the data-access type. Report, data, generator and redraw calls are forwarded to
 * myVMController, and data-change notifications are filtered so that most edits request a
 * recalculation.
 */
using System;
using System.Collections.Generic;
using Unity;
using SyneLin.Common;
using SyneLin.Common.PlugIn;
using FrameModeler.Properties;
using SyneLin.PlugIn.Framework;
using System.Threading.Tasks;
using System.Windows.Controls;
using Prism.Events;
using System.Globalization;
using SyneLin.CsReportControl.Data;

namespace SyneLin.PiloModeler
{
	public class PiloPlugIn : PlugInControllerSingle<PiloEditorVM>
	{
		#region PlugInBase Implementation

		public PiloPlugIn(IUnityContainer parent)
			: base(parent)
		{
			// The pipe and the error handler are optional and copied only when the parent has
			// them. The plug-in manager is resolved unconditionally, so the parent must have it
			// registered.
			if (parent.IsRegistered(typeof(IWsPipe)))
			{
				IWsPipe pipe = parent.Resolve<IWsPipe>();
				PluginContainer.RegisterInstance(pipe, LFTmanager(true));
			}

			if (parent.IsRegistered(typeof(PrideZa.AppErrorHandler.Interfaces.IErrorHandler)))
			{
				var errorHandler = parent.Resolve<PrideZa.AppErrorHandler.Interfaces.IErrorHandler>();
				PluginContainer.RegisterInstance<PrideZa.AppErrorHandler.Interfaces.IErrorHandler>(errorHandler);
			}

			IWsPluginManager PluginManager = parent.Resolve<IWsPluginManager>();
			PluginContainer.RegisterInstance(PluginManager, LFTmanager(true));

			myName = Resources.PgPiloHeader;
			myToolTip = Resources.PgPiloHeaderTT;
			bStartUndo = false;
		}

		public PiloEditorVM VMController { get { return myVMController; } }

		public IEventAggregator EventAggregator
		{
			get
			{
				// Resolved from the container on every access rather than cached.
				return myContainer.Resolve<IEventAggregator>();
			}
		}

		protected override void InitializeHeaderTasks()
{
// Task texts are matched by ID, not by list position: wind pressure is added second with the Task3
// texts, and profile edit third with the Task2 texts.
myTasks.Add(new PlugInTaskBase { ID = TaskID.TASK_GENERATOR.ToString(), Text = Resources.PgPiloTask1, ToolTip = Resources.PgPiloTask1TT,
Layout = TypeLayout.Left});
myTasks.Add(new PlugInTaskBase { ID = TaskID.TASK_WIND_PRESSURE.ToString(), Text = Resources.PgPiloTask3, ToolTip = Resources.PgPiloTask3TT,
Layout = TypeLayout.Left});
myTasks.Add(new PlugInTaskBase { ID = TaskID.TASK_PROFILE_EDIT.ToString(), Text = Resources.PgPiloTask2, ToolTip = Resources.PgPiloTask2TT,
Layout = TypeLayout.Left});
myTasks.Add(new PlugInTaskBase { ID = TaskID.TASK_SPECIALCOMB.ToString(), Text = Resources.PgPiloTask4, ToolTip = Resources.PgPiloTask4TT,
Layout = TypeLayout.Left});
myTasks.Add(new PlugInTaskBase { ID = TaskID.TASK_PREVIEW.ToString(), Text = Resources.PgPiloTask5, ToolTip = Resources.PgPiloTask5TT,
Layout = TypeLayout.Left});
myTasks.Add(new PlugInTaskBase { ID = TaskID.TASK_SETUP.ToString(), Text = Resources.PgPiloTask6, ToolTip = Resources.PgPiloTask6TT,
Layout = TypeLayout.Left});
// The registration has no lifetime manager, so each resolve of IPiloEditorDAL from the plug-in
// container builds a new PiloEditorDAL.
PluginContainer.RegisterType<IPiloEditorDAL, PiloEditorDAL>();

		}

		protected override void EnterPlugIn(bool first, IPlugInTask newTask, Action<bool> callback)
		{
			// Entering needs no preparation; the callback, if one is given, is told the switch
			// succeeded.
			if (callback != null)
			{
				callback(true);
			}
		}

		protected override void LeavePlugIn(IPlugInTask oldTask, Action<bool> callback)
		{
			base.LeavePlugIn(oldTask, callback);
		}


		public override bool? IsReport
		{
			get
			{
				// Reporting counts as on when the report setup is not fully disabled, so the flag
				// is stored inverted.
				return !myVMController.Wrapper.ReportSetup.DisableAll;
			}

			set
			{
				// The value must not be null, since .Value on a null bool? throws. CanUpdate runs
				// after the flag has changed.
				myVMController.Wrapper.ReportSetup.DisableAll = !value.Value;
				myVMController.Wrapper.ReportSetup.CanUpdate();
			}
		}

		public override Task<SyneLin.Common.DocumentIdentifierData> CreateReport(CultureInfo culture, TypeReport type, IEnumerable<ModelItemIdentifier> items)
		{
			return myVMController.GetReportTask(culture, type);
		}

		public override void GetReportSetupControl(TypeReport type, Action<Control> callback)
		{
			// Node-force and bolt-force reports use the base setup control; every other report
			// type gets its control from the view model.
			if (type == TypeReport.ReportNodeForce || type == TypeReport.ReportBoltForce)
			{
				base.GetReportSetupControl(type, callback);
			}
			else
			{
				callback(myVMController.GetReportSetupControl(type));
			}
		}

		public PiloData PiloData { get { return myVMController.Data; } }

		public void UpdatePiloData(Action callaback)
		{
			myVMController.CloseData(callaback);
		}

		/// <summary>
		/// Raise event to main scene for regenerating 
		/// </summary>
		public void RaiseMainRedraw()
		{
			myVMController.RaiseMainSceneRegenerate();
		}

		protected override TypeChanged OnChangedDataFilter(object sender, DataChangedEventArg arg)
		{
			// Starts as Any and adds Recalculate as soon as one change key differs from
			// MODIFIER_GUID. A batch with no changes, or with only MODIFIER_GUID changes, stays
			// Any.
			TypeChanged change = TypeChanged.Any;

			// calculation model can not change, except of MODIFIER_GUID setter
			foreach (var rec in arg.Changes)
			{
				if (rec.Key != DataType.MODIFIER_GUID.ToString())
				{
					change |= TypeChanged.Recalculate;
					break;
				}
			}

			return change;
		}

		/// <summary>
		/// Launch PILO generator
		/// </summary>
		/// <param name="callback">Callback that indicates if generation goes well or wrong</param>
		public void CombiGenerator(Action<bool> callback)
		{
			myVMController.CombiGenerator(callback);
		}

		public void AfterFEMCalculate()
		{
			myVMController.AfterFEMCalculate();
		}

		/// <summary>
		/// Refresh all the layouts for new units settings
		/// </summary>
		public override void OnUnitSetingsChanged(bool obj)
		{
			base.OnUnitSetingsChanged(obj);

			IVMController vm = GetVMController();
			// With no view model yet there is no layout to refresh.
			if (vm != null)
			{
				RefreshUI(vm);
			}
		}


		#endregion PlugInBase Implementation

	}
}
