/*
 * Builds one internal-force row for the report from a calc case and a member force: the case name,
 * a position label, and the N, Qz and My force values.
 */
using System;

namespace DRDModeler.Report.HtmlReport.Chapters
{
    using CI.Common.UnitConverters;
    using CI.DataModel;
    using SyneLin.DRDesign;

    internal class InternalForceVM
    {
        public InternalForceVM(IDRCalcCase loadCase, MemberInternalForce force)
        {
            this.CalcCaseName = loadCase.Name;

            GLConverter converter = new GLConverter();
            // Joins the member id, the converted position and the position type with slashes; for
            // member 3 this gives "3/<converted>/<type>".
            this.Position =
                force.MemberId.ToString()
                + "/"
                + converter.Convert(force.Position, typeof(double), "default", null).ToString()
                + "/"
                + force.PositionType.ToString();
            this.N = force.Force.N;
            // Vz takes the force's Qz component.
            this.Vz = force.Force.Qz;
            this.My = force.Force.My;
        }

        public string CalcCaseName { get; set; }

        public string Position { get; set; }

        public double N { get; set; }

        public double Vz { get; set; }

        public double My { get; set; }
    }
}
