/*
 * Builds an HTML report for a DRD connection item by wrapping a fixed body line between the shared
 * begin and end HTML fragments from ProtocolHelpersCs. The item comes either live from an editor
 * or from a directly supplied item. Dispose drops those references.
 */
using GALVENO.UI.Common.HtmlProtocol.ClassProtocolTypes;
using SyneLin.Common;
using System;
using System.Text;
using System.Windows;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using Unity;
using ConModeler.ConnectionPlugIn;

namespace DRDModeler.DRDPlugIn
{
	public class DRDDetailProtocol : WsReport<ReportSetupData>, IDisposable
	{
		IDRDEditor myEditor = null;
		IUnitsProvider myUnitsProvider = null;
		private IDRDEditorItem myDirectConnItem = null;

		/// <summary>
		/// Unity picks this constructor, so container-built reports follow the editor's current
		/// item.
		/// </summary>
		[InjectionConstructor]
		public DRDDetailProtocol(IUnitsProvider units, IDRDEditor editor)
		{
			myEditor = editor;
			myUnitsProvider = units;
		}

		public DRDDetailProtocol(IUnitsProvider units, IDRDEditorItem direct)
		{
			myDirectConnItem = direct;
		}

		/// <summary>
		/// The editor takes precedence when present, and its ActualItem is read on every access
		/// rather than cached.
		/// </summary>
		private IDRDEditorItem ActualConnItem
		{
			get
			{
				if (myEditor != null)
					return myEditor.ActualItem;

				return myDirectConnItem;
			}
		}

		protected override string CreateHtml(string outputDir, ReportSetupData data)
		{
			StringBuilder sb = new StringBuilder();
			sb.Append(ProtocolHelpersCs.WriteBeginHtml());

			sb.AppendLine("<body>");
			sb.AppendLine("-------------DRDDetailProtocol--------------");
			sb.AppendLine("</body>");
			sb.Append(ProtocolHelpersCs.WriteEndHtml());
			return sb.ToString();
		}

		#region IDisposable Members

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				myEditor = null;
				myUnitsProvider = null;
				myDirectConnItem = null;
			}
		}
		#endregion
	}
}
