/*
 * Copies one design result record into values for the report. The case name, increment and the
 * maximum and minimum of Sig1 and Sig2 are copied as numbers. Each extreme's position is turned
 * into text built from its X and Z coordinates, with each coordinate passed through a GLConverter
 * and the two joined by a semicolon.
 */
namespace DRDModeler.Report.HtmlReport.Chapters
{
    using CI.Common.UnitConverters;
    using CI.Geometry2D;
    using DRDModeler.DRDPlugIn;
    using SyneLin.DRDesign;
    using System;

    internal class DesignResultsVM
    {
        public DesignResultsVM(DesignResData res)
        {
            this.CalcCaseName = res.CalcCaseName;
            this.Increment = res.Increment;
            this.Sig1Max = res.Sig1Max;
            this.Sig1Min = res.Sig1Min;
            this.Sig2Max = res.Sig2Max;
            this.Sig2Min = res.Sig2Min;

            // One converter instance is reused for all eight coordinate conversions below.
            GLConverter converter = new GLConverter();
            Vector2D position = res.Sig1MaxPos;
            // Only X and Z of the Vector2D are used, so the text has the form "x;z", where each
            // part is whatever Convert returns, formatted by interpolation.
            this.Sig1MaxPos = $"{converter.Convert(position.X, typeof(double), "default", null)};{converter.Convert(position.Z, typeof(double), "default", null)}";
            Vector2D position2 = res.Sig1MinPos;
            this.Sig1MinPos = $"{converter.Convert(position2.X, typeof(double), "default", null)};{converter.Convert(position2.Z, typeof(double), "default", null)}";
            Vector2D position3 = res.Sig2MaxPos;
            this.Sig2MaxPos = $"{converter.Convert(position3.X, typeof(double), "default", null)};{converter.Convert(position3.Z, typeof(double), "default", null)}";
            Vector2D position4 = res.Sig2MinPos;
            this.Sig2MinPos = $"{converter.Convert(position4.X, typeof(double), "default", null)};{converter.Convert(position4.Z, typeof(double), "default", null)}";
        }

        public string CalcCaseName { get; set; }

        public double Increment { get; set; }

        public double Sig1Max { get; set; }

        public string Sig1MaxPos { get; set; }

        public double Sig1Min { get; set; }

        public string Sig1MinPos { get; set; }

        public double Sig2Max { get; set; }

        public string Sig2MaxPos { get; set; }

        public double Sig2Min { get; set; }

        public string Sig2MinPos { get; set; }
    }
}
