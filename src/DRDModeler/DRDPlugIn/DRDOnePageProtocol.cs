/*
 * Produces the one-page HTML report for a DRD connection item by assembling the shared begin and
 * end HTML around a single fixed body line; outputDir and data are not read.
 */
using GALVENO.UI.Common.HtmlProtocol.ClassProtocolTypes;
using SyneLin.Common;
using System.Resources;
using System.Text;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using Unity;
using ConModeler.ConnectionPlugIn;

namespace DRDModeler.DRDPlugIn
{
	public class DRDOnePageProtocol : WsReport<ReportSetupData>
	{
		IDRDEditor myEditor = null;
		IUnitsProvider myUnitsProvider = null;
		private IDRDEditorItem myDirectConnItem = null;

		[InjectionConstructor]
		public DRDOnePageProtocol(IUnitsProvider units, IDRDEditor editor)
		{
			myEditor = editor;
			myUnitsProvider = units;
		}

		/// <summary>
		/// With this constructor the editor stays null, so ActualConnItem returns the given item.
		/// </summary>
		public DRDOnePageProtocol(IUnitsProvider units, IDRDEditorItem direct)
		{
			myDirectConnItem = direct;
		}

		private IDRDEditorItem ActualConnItem
		{
			get
			{
				if (myEditor != null)
					return myEditor.ActualItem;

				return myDirectConnItem;
			}
		}

		/// <summary>
		/// The begin fragment goes first and the end fragment last, so the body sits inside the
		/// document wrapper.
		/// </summary>
		protected override string CreateHtml(string outputDir, ReportSetupData data)
		{
			StringBuilder sb = new StringBuilder();
			sb.Append(ProtocolHelpersCs.WriteBeginHtml());

			sb.AppendLine("<body>");
			sb.AppendLine("-------------DRDOnePageProtocol--------------");
			sb.AppendLine("</body>");
			sb.Append(ProtocolHelpersCs.WriteEndHtml());
			return sb.ToString();
		}
	}
}
