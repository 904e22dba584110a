/*
 * Defines the CTEdit command, which asks AdvanceSteelCheckBridge to report missing items. Also
 * defines IdeaElement, which pairs an integer id with a cross-section and copies that section's
 * bounds and centre of gravity when it is constructed.
 */
using System.Windows.Media;

namespace SyneLin.AdvanceSteel
{
#region Using directives
using System.Windows;
using System.Windows.Controls;
	using SyneLin.WsLibCssService;
using ASObjectsMgd;
using ASGeometryMgd;
using Autodesk.AdvanceSteel.CADAccess;
using Autodesk.AdvanceSteel.DocumentManagement;
using Autodesk.AdvanceSteel.Geometry;
using Autodesk.AdvanceSteel.Modelling;
using Autodesk.AdvanceSteel.Runtime;
using Autodesk.AdvanceSteel.Spatial;
using Autodesk.AdvanceSteel.Connection;
using OM = SyneLin.OpenModel;
using SyneLin.OpenModel.Connection;
using ConModeler.Data;
using Singletons;
using Matrix3d = Autodesk.AutoCAD.Geometry.Matrix3d;
#endregion
	using System.Runtime.CompilerServices;

	public class CTEditorCommand
    {
        public CTEditorCommand()
        {
        }

        [Autodesk.AdvanceSteel.Runtime.CommandMethod("TEST_GROUP", "CTEdit", "CTEdit", Autodesk.AdvanceSteel.Runtime.CommandFlags.Modal | Autodesk.AdvanceSteel.Runtime.CommandFlags.UsePickSet | Autodesk.AdvanceSteel.Runtime.CommandFlags.Redraw)]
        public void Create()
        {
            // default(CodeType) gives the enum's zero value, since this command picks no design
            // code.
            AdvanceSteelCheckBridge bridge = new AdvanceSteelCheckBridge(default(CodeType));
            bridge.ReportMissingItems();
            bridge.Dispose();
        }
    }
}

namespace Singletons
{
	using SyneLin.AdvanceSteel;

	/// <summary>
	/// Internal to Singletons; each property is a plain read/write over its private field with no
	/// validation.
	/// </summary>
	internal class IdeaElement
	{
		private int id;
		private GALVENO.StructModel.Libraries.CrossSection.ICrossSection css;
		private System.Windows.Rect bounds;
		private System.Windows.Vector centerOfGravity;

		/// <summary>
		/// ideaCss must not be null, because its Bounds and CssCharact are read at once. Bounds and
		/// CenterOfGravity are snapshots taken here, so replacing IdeaCss later leaves them
		/// unchanged unless they are set too.
		/// </summary>
		internal IdeaElement(int ideaId, GALVENO.StructModel.Libraries.CrossSection.ICrossSection ideaCss)
		{
			this.IdeaId = ideaId;
			this.IdeaCss = ideaCss;
			this.Bounds = ideaCss.Bounds;
			// Cgx and Cgy become the X and Y of the vector, so Cgx 12.5 and Cgy 40 give (12.5,
			// 40).
			this.CenterOfGravity = new System.Windows.Vector(ideaCss.CssCharact.Cgx, ideaCss.CssCharact.Cgy);
		}

		internal int IdeaId
		{
            get
            {
                return this.id;
            }

            set
            {
                this.id = value;
            }
        }

		internal GALVENO.StructModel.Libraries.CrossSection.ICrossSection IdeaCss
		{
            get
            {
                return this.css;
            }

            set
            {
                this.css = value;
            }
        }

		internal System.Windows.Rect Bounds
		{
            get
            {
                return this.bounds;
            }

            set
            {
                this.bounds = value;
            }
        }

		internal System.Windows.Vector CenterOfGravity
		{
            get
            {
                return this.centerOfGravity;
            }

            set
            {
                this.centerOfGravity = value;
            }
        }
	}
}
