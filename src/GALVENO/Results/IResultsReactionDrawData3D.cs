/*
 * Declares a contract for drawing node reactions in 3D: results are added and read per load case,
 * tied to a point with local axes, and scaled for display.
 */
using System;
using System.Collections.Generic;
using CI.Geometry3D;

namespace GALVENO.Results
{
	public interface IResultsReactionDrawData3D
	{
		int NumCase();
		void AddResults(int Lc, NodeReactionData Val);
		void GetResults(int Lc, int sec, ref NodeReactionData Val);
		IPoint3D Geometry { get; set; }


		IList<ICoordSystemByVector> ListLocalCoordinateSystem { get; set; }
		double ScaleCoefficient { get; }

		void SetCoeff(Double midl, Double maxValue, Double minValue);
	}


	public enum TypeofColorsExtreme
	{
		No,
		Section,
		All
	};
}
