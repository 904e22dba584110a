/*
 * Holds the zone data for a member: a list type that only adds a capacity constructor, and a zone
 * covering the span from Begin to End with one set of section stiffnesses, an optional creep
 * coefficient and a plane shrinkage deformation. The zone's values are set by its constructor and
 * read through get-only properties. SetBeginEnd can later move the span while the stiffness, creep
 * and shrinkage data stay the same.
 */
using CI.Analysis;
using CI.Common;
using CI.ConcCalculations;
using CI.Geometry;
using CI.Math;
using CI.SingleCheckProject;
using GALVENO.StructModel;
using PrideZa.Diagnostics;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace SyneLin.Services.Concrete.ServiceOne
{
	/// <summary>
	/// List of zones for member
	/// </summary>
	public class CssTdaMemberZones : List<CssTdaMemberZone>
	{
		//------------------------------------------------------------------------------------------------------------

		/// <summary>
		/// Constructor with capacity
		/// </summary>
		/// <param name="capacity">Capacity</param>
		public CssTdaMemberZones(int capacity) : base(capacity) { }
		//------------------------------------------------------------------------------------------------------------
	}

	//----------------------------------------------------------------------------------------------------------------
	[DebuggerDisplay("{Begin} - {End}: ConstantStiffnessZone")]
	[Guid("3FEBE615-9E95-4E78-967A-BFF84AB6780F")]
	public class ConstantStiffnessZone : IConstantStiffnessZone
	{
		private double begin, end;
		private ISectStiffnesses stiffnesses;
		/// <summary>
		/// Nullable, and passed through unchanged by CreepCoefficient, so a zone built without a
		/// creep value reports null.
		/// </summary>
		private double? creepCoeff;
		private PlaneDeformation planeShrinkage;

		/// <summary>
		/// Stores the arguments as given, without checking that begin is at most end or that
		/// stiffnesses is non-null.
		/// </summary>
		public ConstantStiffnessZone(double begin, double end, ISectStiffnesses stiffnesses, double? creepCoeff, PlaneDeformation planeShrinkage)
		{
			this.begin = begin;
			this.end = end;
			this.stiffnesses = stiffnesses;
			this.creepCoeff = creepCoeff;
			this.planeShrinkage = planeShrinkage;
		}

		public double Begin => begin;

		public double End => end;

		public ISectStiffnesses Stiffnesses => stiffnesses;

		public double? CreepCoefficient => creepCoeff;

		public PlaneDeformation PlaneShrinkage => planeShrinkage;

		/// <summary>
		/// Replaces both bounds together. No ordering check is made, so SetBeginEnd(5, 2) leaves
		/// Begin at 5 and End at 2.
		/// </summary>
		public void SetBeginEnd(double begin, double end)
		{
			this.begin = begin;
			this.end = end;
		}
	}
	//----------------------------------------------------------------------------------------------------------------
}
