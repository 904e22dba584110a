/*
 * Maps the loads and internal forces of an imported connection project onto the current project.
 * It rejects the import if the beam counts differ, if the typology codes differ, or if the
 * continuous beams fall in different places. Beams of both projects are paired by index in the
 * factory's order. Each imported force is turned into its paired beam's local axes by swapping and
 * negating components. The imported loads are then merged by name into new dictionaries built from
 * the current project's loads and forces.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using ConModeler.ConnectionPlugIn;
using PrideZa.ConnectionChecks.ConnectionPlugIn.Service;
using SyneLin.Connections.Topology;
using SyneLin.Connections.Model;
using SyneLin.Connections.Commands;
using CI.Geometry3D;
using CI;
using ConModeler.Properties;

namespace PrideZa.ConnectionChecks.Service
{
	public class ConMappingLoadService
	{
		private IConnectionModel model;

		private IConnItemPersitence data;

		private IConnectionModel importedModel;

		private IConnItemPersitence importedData;

		/// <summary>
		/// Five degrees in radians (about 0.0873): the Y axes may deviate by at most this much from
		/// the nearest multiple of a right angle.
		/// </summary>
		private const double limitRotation = 5.0 * Math.PI / 180.0;

		/// <summary>
		/// Each project must supply a model and persistent data here, since every later step reads
		/// these four fields.
		/// </summary>
		public ConMappingLoadService(IConnectionInProject project, IConnectionInProject importedProject)
		{
			model = project.GetModel().ConnectionModel;
			data = project.GetPersitentData();
			importedModel = importedProject.GetModel().ConnectionModel;
			importedData = importedProject.GetPersitentData();
		}

		/// <summary>
		/// Imported force objects are changed in place, beam ids first and then components, before
		/// later checks can still return an error, so a failed mapping can leave the imported
		/// forces already altered.
		/// </summary>
		public ImportedLoadMapping MapImportedLoads()
		{
			Dictionary<int, LoadEffectData> importedLoads = importedData.DataWs.Loads;
			Dictionary<int, InternalForcesData> importedForces = importedData.DataWs.Forces;

			// Beams are paired purely by position, so equal counts are a precondition for the
			// index pairing below.
			if (Enumerable.Count(data.DataWs.Beams) != Enumerable.Count(importedData.DataWs.Beams))
			{
				return ImportedLoadMapping.GetError(Resources.MappingError_BeamCount);
			}

			ConTypologyFactory factory = new ConTypologyFactory();
			// Classification runs before the typology code, ordered beams, bearing member and ball
			// matrix are read from the factory.
			factory.ClassifyTypology(model);
			string originalTypology = factory.GetTypologyCode();

			ConTypologyFactory factoryImported = new ConTypologyFactory();
			factoryImported.ClassifyTypology(importedModel);
			string importedTypology = factoryImported.GetTypologyCode();

			if (originalTypology != importedTypology)
			{
				return ImportedLoadMapping.GetError(Resources.MappingError_Typology);
			}

			// Both lists are connected beams in factory order followed by the bearing member, so
			// index i in one list is the counterpart of index i in the other.
			List<LoadMappingBeam> beams = this.GetOrderizedBeamsWithBallMatrixBase(factory);
			List<LoadMappingBeam> importedBeams = this.GetOrderizedBeamsWithBallMatrixBase(factoryImported);

			if (originalTypology == "") // primary connection -> both does not have to be swaped, but in case of CBFEM local coordinate systems does not do it as well, so need to swap one
			{
				importedBeams.FirstOrDefault().ResetedLCS = beams.FirstOrDefault().ResetedLCS;
			}

			// Keyed by the imported beam's OperationId, valued by the current beam at the same
			// index; e.g. an imported beam with id 7 at index 0 maps to current beam 0. Duplicate
			// imported ids make ToDictionary throw.
			Dictionary<int, LoadMappingBeam> mappedBeams = Enumerable.Select(importedBeams, (k, i) => new { k, v = beams[i] }).ToDictionary(x => x.k.OriginalBeam.OperationId, x => x.v);
			// Every imported force is re-pointed to its current beam's OperationId, so the loop
			// below matches forces against current ids; a force whose beam id is not in the map
			// throws KeyNotFoundException.
			importedForces.ForEach(c => c.Value.BeamId = mappedBeams[c.Value.BeamId].OriginalBeam.OperationId);

			// checking if the imported model has the same arrangement of continuous/discontinous beams
			for (int i = 0; i < beams.Count; ++i)
			{
				if (beams[i].OriginalBeam.IsContinuous() != importedBeams[i].OriginalBeam.IsContinuous())
				{
					return ImportedLoadMapping.GetError(Resources.MappingError_Typology);
				}
			}

			// estimating deviations in local coordinate systems
			for (int i = 0; i < beams.Count; ++i)
			{
				LoadMappingBeam beam = beams[i];
				LoadMappingBeam importedBeam = importedBeams[i];

				// A result of zero or below counts as a reversed X axis, which later negates N and
				// Mx and flips IsBegin.
				double xAxeRatio = beam.ResetedLCS.AxisX | importedBeam.ResetedLCS.AxisX;
				bool xAxeWasSwaped = !(xAxeRatio > 0.0);

				double toConnectionRatio = beam.OriginalBeam.GetToConnectionDir().Direction.ToIndoVector3D() | importedBeam.OriginalBeam.GetToConnectionDir().Direction.ToIndoVector3D();
				bool originalIsContinuousButDifferentDirection = false;
				// For a continuous beam, a mismatch between the X-axis result and the
				// to-connection direction result triggers an extra toggle of the X and Z flags
				// further down.
				if (beam.OriginalBeam.IsContinuous() && !xAxeRatio.IsEqual(toConnectionRatio))
				{
					originalIsContinuousButDifferentDirection = true;
				}

				Vector3D axisOfRotation = beam.ResetedLCS.AxisX * importedBeam.ResetedLCS.AxisX;
				axisOfRotation = axisOfRotation.Normalize;

				double angleBetweenBeamsX = beam.ResetedLCS.AxisX.GetClockwiseAngle(importedBeam.ResetedLCS.AxisX, axisOfRotation);
				// With reversed X axes, π is taken off the angle, so the reversal itself is
				// carried by the flags rather than by the rotation.
				if (xAxeWasSwaped)
				{
					angleBetweenBeamsX -= Math.PI;
				}

				// Rotating the imported frame about the shared axis leaves only a twist about X,
				// which the Y-axis angle below measures.
				importedBeam.ResetedLCS.Rotate(-angleBetweenBeamsX, axisOfRotation);

				double angleBetweenBeamsY = beam.ResetedLCS.AxisY.GetClockwiseAngle(importedBeam.ResetedLCS.AxisY, beam.ResetedLCS.AxisX); ;
				// Example: a Y angle of 1.62 rad leaves a remainder of 0.0492, inside the limit. A
				// remainder of 1.53 is within the limit of π/2, so it becomes 1.5708 − 1.53 =
				// 0.0408. Deviations of up to 5° on either side of a right angle therefore pass.
				double angleWithoutRightAngle = Math.Abs(angleBetweenBeamsY % (Math.PI / 2));
				if (angleWithoutRightAngle + limitRotation >= Math.PI / 2)
				{
					angleWithoutRightAngle = (Math.PI / 2) - angleWithoutRightAngle;
				}

				bool swappingYZAxe = false;
				bool invertingYAxe = false;
				bool invertingZAxe = false;

				if (angleWithoutRightAngle > limitRotation)
				{
					return ImportedLoadMapping.GetError(Resources.MappingError_LCS);
				}

				// Rounds to the nearest multiple of π/2; e.g. 1.62 / 1.5708 ≈ 1.031 gives π/2.
				// Exact equality works because the value is an integer times π/2, and a result of
				// ±3π/2 or beyond matches no branch and sets no flag.
				double rightAngle = Math.Round((double)angleBetweenBeamsY / (Math.PI / 2)) * (Math.PI / 2);
				if (rightAngle == (double)0)
				{
					if (xAxeWasSwaped)
					{
						invertingZAxe = true;
					}
				}
				else if (rightAngle == (Math.PI / 2))
				{
					swappingYZAxe = true;

					if (!xAxeWasSwaped)
					{
						invertingYAxe = true;
					}
				}
				else if (rightAngle == -(Math.PI / 2))
				{
					swappingYZAxe = true;

					if (xAxeWasSwaped)
					{
						invertingZAxe = true;
					}
				}
				else if (Math.Abs(rightAngle) == Math.PI)
				{
					invertingYAxe = true;

					if (!xAxeWasSwaped)
					{
						invertingZAxe = true;
					}
				}

				// Example: a continuous beam that otherwise needs no change ends up with N, Mx, Vz
				// and Mz negated and IsBegin flipped.
				if (originalIsContinuousButDifferentDirection)
				{
					xAxeWasSwaped = !xAxeWasSwaped;
					invertingZAxe = !invertingZAxe;
				}

				// The Y/Z swap runs before the inversions, so invertingYAxe negates the value that
				// came over from Z.
				foreach (InternalForcesData internalForcesData in importedForces.Values)
				{
					if (internalForcesData.BeamId == beam.OriginalBeam.OperationId)
					{
						if (swappingYZAxe)
						{
							double tmp = internalForcesData.Vy;
							internalForcesData.Vy = internalForcesData.Vz;
							internalForcesData.Vz = tmp;

							tmp = internalForcesData.My;
							internalForcesData.My = internalForcesData.Mz;
							internalForcesData.Mz = tmp;
						}

						if (invertingYAxe)
						{
							internalForcesData.Vy *= (-1.0);
							internalForcesData.My *= (-1.0);
						}

						if (invertingZAxe)
						{
							internalForcesData.Vz *= (-1.0);
							internalForcesData.Mz *= (-1.0);
						}

						if (xAxeWasSwaped)
						{
							internalForcesData.N *= (-1.0);
							internalForcesData.Mx *= (-1.0);

							// A reversed X axis also moves the force to the other end of the beam.
							internalForcesData.IsBegin = !internalForcesData.IsBegin;
						}
					}
				}
			}

			// New dictionaries keep added loads out of the current project's collections, but the
			// load and force objects in them are the same instances.
			Dictionary<int, LoadEffectData> loads = data.DataWs.Loads.ToDictionary(x => x.Key, x => x.Value);
			Dictionary<int, InternalForcesData> forces = data.DataWs.Forces.ToDictionary(x => x.Key, x => x.Value);
			ImportedLoadMapping mapping = new ImportedLoadMapping(loads, forces);

			foreach (KeyValuePair<int, LoadEffectData> importedLoad in importedLoads)
			{
				// Recomputed for each imported load, so ids added earlier count; e.g. keys {1, 2,
				// 5} give 6, and an empty dictionary gives 1.
				int loadCount = mapping.MappedLoads.Count == 0 ? 1 : mapping.MappedLoads.Keys.Max() + 1;
				// Matching is by Name and the first match wins; no match yields a default pair
				// whose Value is null.
				KeyValuePair<int, LoadEffectData> similarLoad = mapping.MappedLoads.FirstOrDefault(x => x.Value.Name == importedLoad.Value.Name);
				if (similarLoad.Value == null)
				{
					// load is not in the collection yet
					LoadEffectData load = importedLoad.Value;
					// The imported load object itself is renumbered, and its InternalForces list
					// is rewritten in place to the new force ids.
					load.Id = loadCount;

					// New forces are numbered consecutively from one above the highest existing
					// force id.
					int forceCount = mapping.MappedForces.Count == 0 ? 1 : mapping.MappedForces.Keys.Max() + 1;
					for (int j = 0; j < load.InternalForces.Count; j++)
					{
						int importedForceID = load.InternalForces[j];
						InternalForcesData internalForces = importedForces[importedForceID];

						internalForces.Id = forceCount;
						internalForces.LoadId = loadCount;
						mapping.AddForce(forceCount, internalForces);
						load.InternalForces[j] = forceCount;
						forceCount++;
					}

					mapping.AddLoad(loadCount, load);
				}
				else
				{
					// load is already in the collection - edit internal forces
					for (int j = 0; j < similarLoad.Value.InternalForces.Count; j++)
					{
						// Forces are replaced by position: the j-th force of the existing load
						// takes the j-th imported force. The imported load must have at least as
						// many forces as the existing one, or indexing throws, and any extra
						// imported forces are ignored.
						int forceID = similarLoad.Value.InternalForces[j];
						InternalForcesData replacingForce = importedForces[importedLoad.Value.InternalForces[j]];
						replacingForce.Id = forceID;
						replacingForce.LoadId = similarLoad.Key;
						mapping.EditForce(forceID, replacingForce);
					}
				}
			}

			return mapping;
		}

		/// <summary>
		/// Each ResetedLCS is the beam's LCS multiplied by the inverse of the factory's ball
		/// matrix, putting both projects' beams in the frame of their own ball matrix so they can
		/// be compared.
		/// </summary>
		private List<LoadMappingBeam> GetOrderizedBeamsWithBallMatrixBase(ConTypologyFactory factory)
		{
			List<LoadMappingBeam> result = Enumerable.Select(factory.OrderizedConnectedBeams, x => new LoadMappingBeam(x.Item4.OriginalBeam)).ToList();
			result.Add(new LoadMappingBeam(factory.BearingMember.OriginalBeam));
			Matrix44 inversedBallMatrix = Matrix44.Inverse(factory.BallMatrix);
			result.ForEach(x => x.ResetedLCS = x.OriginalBeam.LCS * inversedBallMatrix);
			return result;
		}
	}

	/// <summary>
	/// Either holds the merged dictionaries or, when built by GetError, null dictionaries with
	/// SuccessfulImport false, so callers must check SuccessfulImport before reading MappedLoads or
	/// MappedForces.
	/// </summary>
	public class ImportedLoadMapping
	{
		public Dictionary<int, LoadEffectData> MappedLoads { get; }

		public Dictionary<int, InternalForcesData> MappedForces { get; }

		public bool SuccessfulImport { get; private set; } = true;

		public string ErrorMessage { get; private set; } = string.Empty;

		public ImportedLoadMapping(Dictionary<int, LoadEffectData> loads, Dictionary<int, InternalForcesData> forces)
		{
			this.MappedLoads = loads;
			this.MappedForces = forces;
		}

		internal void AddLoad(int index, LoadEffectData load)
		{
			this.MappedLoads.Add(index, load);
		}

		/// <summary>
		/// Add throws on a key that already exists, whereas EditForce adds or overwrites.
		/// </summary>
		internal void AddForce(int index, InternalForcesData force)
		{
			this.MappedForces.Add(index, force);
		}

		internal void EditForce(int index, InternalForcesData force)
		{
			this.MappedForces[index] = force;
		}

		public static ImportedLoadMapping GetError(string message)
		{
			return new ImportedLoadMapping(null, null) { ErrorMessage = message, SuccessfulImport = false };
		}
	}

	/// <summary>
	/// ResetedLCS starts as a null matrix and only receives a real value inside the beam-ordering
	/// method of the mapping service.
	/// </summary>
	public class LoadMappingBeam
	{
		public LoadMappingBeam(IConnectedBeam originalBeam)
		{
			this.OriginalBeam = originalBeam;
			this.ResetedLCS = Matrix44.NullMatrix();
		}

		public IConnectedBeam OriginalBeam { get; }

		public Matrix44 ResetedLCS { get; set; }
	}
}
