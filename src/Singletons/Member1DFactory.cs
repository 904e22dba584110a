/*
 * Builds an IIdeaMember1D from a beam looked up by id. Create fetches the beam, sets the member
 * type and a composed name, and attaches a one-item element list made by CreateElement.
 * CreateElement takes the coordinate system and rotation from GetCoordSystemAndRotation and
 * derives an eccentricity from the beam offset and the profile's reference-axis offset. It then
 * builds the segment through CreateSegment, which may change the first axis of that same
 * coordinate system object before attaching it to the segment.
 */
using System;
using System.Collections.Generic;
using Autodesk.AdvanceSteel.Geometry;
using Autodesk.AdvanceSteel.Modelling;
using Autodesk.AdvanceSteel.Profiles;
using SyneLin.OpenModel.Geometry3D;
using SyneLin.OpenModel.Model;
using PrideZa.AdvanceSteelBIMApiLinkPlugin;
using PrideZa.BimApi;
using PrideZa.BimApiLink.BimApi;

namespace Singletons
{
    internal class Member1DFactory : BimObjectProvider<IIdeaMember1D>
    {
        public Member1DFactory(ModelClient client)
            : base(client)
        {
        }

        /// <summary>
        /// Returns null when SingletonHolder048 reports true for the beam against null; the cast to
        /// Beam throws if StateHolder099 returns a non-null object of another type.
        /// </summary>
        public override IIdeaMember1D Create(string id)
        {
            Beam beam = (Beam)StateHolder099.Invoke(Sentinel023.Call(this), id);
            if (SingletonHolder048.Call(beam, null))
            {
                return null;
            }

            // The member gets exactly one element, and its name is SharedHolder79 combining
            // SingletonHolder97, resource 451 and ConstantGroup029 of the beam.
            Member1DBuilder member = new Member1DBuilder(id);
            InstanceHolder093.Invoke(member, GetMember1DType(beam));
            KilnHolder.Invoke(member, SharedHolder79.Call(SingletonHolder97.Invoke(beam), StringResources.Get(451), ConstantGroup029.Invoke(beam)));
            Member1DBuilder builder = member;
            List<IIdeaElement1D> elements = InstanceHolder051.Call();
            SelfInstanceHolder76.Invoke(elements, CreateElement(beam));
            SharedHolder74.Invoke(builder, elements);
            Sentinel089.Invoke(member, SingletonHolder077.Invoke(beam));
            return member;
        }

        /// <summary>
        /// Adds π/2 to the beam rotation only when the profile found for the beam's
        /// SingletonHolder97 key has type eSHSType; for example, 0.3 becomes about 1.8708. A
        /// missing profile leaves the rotation unchanged.
        /// </summary>
        protected (CoordSystemByVector, double) GetCoordSystemAndRotation(Beam beam)
        {
            double rotation = SingletonHolder0902.Invoke(beam);
            ProfileType profileType = ReefHolder.Call(SelfInstanceHolder89.Call(SingletonHolder97.Invoke(beam)));
            if (((profileType != null) ? new bool?(SingletonHolder1213.Call(profileType) == ProfileType.eProfType.eSHSType) : ((bool?)null)) == true)
            {
                rotation += System.Math.PI / 2.0;
            }

            return (GetCoordSystem(beam), rotation);
        }

        /// <summary>
        /// SingletonHolder043 fills the three axis vectors by reference. InstanceHolder050 turns
        /// each one into a UnitVector3D from its three components, with double.PositiveInfinity as
        /// the last argument. The results are stored on a new CoordSystemByVector through
        /// SharedHolder107, Sentinel040 and SharedHolder8.
        /// </summary>
        private CoordSystemByVector GetCoordSystem(Beam beam)
        {
            Point3d refPoint = default;
            Vector3d vectorX = default, vectorY = default, vectorZ = default;
            SingletonHolder043.Invoke(InstanceHolder145.Invoke(beam), ref refPoint, ref vectorX, ref vectorY, ref vectorZ);
            MathNet.Spatial.Euclidean.UnitVector3D unitVector3D = InstanceHolder050.Call(InstanceHolder086.Invoke(vectorX), SingletonHolder0592.Invoke(vectorX), SelfInstanceHolder50.Invoke(vectorX), double.PositiveInfinity);
            MathNet.Spatial.Euclidean.UnitVector3D unitVector3D2 = InstanceHolder050.Call(InstanceHolder086.Invoke(vectorY), SingletonHolder0592.Invoke(vectorY), SelfInstanceHolder50.Invoke(vectorY), double.PositiveInfinity);
            MathNet.Spatial.Euclidean.UnitVector3D unitVector3D3 = InstanceHolder050.Call(InstanceHolder086.Invoke(vectorZ), SingletonHolder0592.Invoke(vectorZ), SelfInstanceHolder50.Invoke(vectorZ), double.PositiveInfinity);
            CoordSystemByVector coordSystemByVector = ConstantGroup124.Call();
            SharedHolder107.Invoke(coordSystemByVector, VectorConversion.ToVector3D(unitVector3D));
            Sentinel040.Invoke(coordSystemByVector, VectorConversion.ToVector3D(unitVector3D2));
            SharedHolder8.Invoke(coordSystemByVector, VectorConversion.ToVector3D(unitVector3D3));
            return coordSystemByVector;
        }

        /// <summary>
        /// Ignores the beam and always returns Member1DType.Beam.
        /// </summary>
        private static Member1DType GetMember1DType(Beam beam)
        {
            return Member1DType.Beam;
        }

        private IIdeaElement1D CreateElement(Beam beam)
        {
            var (coordSystemByVector, rotation) = GetCoordSystemAndRotation(beam);
            Vector2d vector2d = SelfInstanceHolder96.Invoke(beam);
            Vector2d offset = vector2d;
            double offsetLength = InstanceHolder1064.Invoke(offset);
            bool isMirrored = SingletonHolder0562.Invoke(beam);
            // A mirrored beam flips only the Y part. For example, an offset X of 10 gives
            // -InstanceHolder082(10) instead of +InstanceHolder082(10), while the Z part keeps its
            // sign.
            double sign = ((!isMirrored) ? 1 : (-1));
            double eccentricityY = 0.0;
            double eccentricityZ = 0.0;
            // Offsets that SingletonHolder0242 matches against 1E-09 leave both eccentricities at
            // 0.
            if (!SingletonHolder0242.Call(offsetLength, 1E-09))
            {
                double offsetX = Sentinel054.Invoke(offset);
                double convertedX = InstanceHolder082.Call(offsetX);
                eccentricityY = convertedX * sign;
                double convertedY = InstanceHolder082.Call(SelfInstanceHolder42.Invoke(offset));
                eccentricityZ = convertedY;
            }

            double reverse = -1.0;
            string key = SingletonHolder97.Invoke(beam);
            ProfileName profileName = SelfInstanceHolder89.Call(key);
            ProfileType profileType = ReefHolder.Call(profileName);
            ProfileType foundType = profileType;
            Vector3d axisOffset = default(Vector3d);
            // With a profile, its offset for the beam's reference axis is negated, converted and
            // added. For example, an axis offset X of 2 adds InstanceHolder082(-2) to
            // eccentricityY. Without a profile, only the beam offset counts.
            if (foundType != null)
            {
                ProfileType profile = foundType;
                Beam.eRefAxis refAxis = SingletonHolder115.Invoke(beam);
                ConstantGroup031.Invoke(profile, refAxis, ref axisOffset);
                double axisOffsetLength = StateHolder059.Invoke(axisOffset);
                bool isZero = SingletonHolder0242.Call(axisOffsetLength, 1E-09);
                if (!isZero)
                {
                    double axisX = InstanceHolder086.Invoke(axisOffset);
                    double convertedAxisX = InstanceHolder082.Call(axisX * reverse);
                    double shiftY = convertedAxisX;
                    double axisY = SingletonHolder0592.Invoke(axisOffset);
                    double convertedAxisY = InstanceHolder082.Call(axisY * reverse);
                    double shiftZ = convertedAxisY;
                    eccentricityY += shiftY;
                    eccentricityZ += shiftZ;
                }
            }

            // The element and its segment are both keyed by SingletonHolder1103 of the beam.
            string key2 = SingletonHolder1103.Invoke(beam);
            IdeaElement1D ideaElement1D = SingletonHolder042.Call(key2);
            IdeaElement1D segmentTarget = ideaElement1D;
            IIdeaSegment3D value = CreateSegment(beam, coordSystemByVector);
            SingletonHolder10.Invoke(segmentTarget, value);
            ConstantGroup040.Invoke(ideaElement1D, rotation);
            IdeaElement1D beginTarget = ideaElement1D;
            // Two separate vectors holding the same (0, eccentricityY, eccentricityZ) values are
            // passed to SharedHolder104 and InstanceHolder0832.
            IdeaVector3D value2 = InstanceHolder0334.Call(0.0, eccentricityY, eccentricityZ);
            SharedHolder104.Invoke(beginTarget, value2);
            IdeaElement1D endTarget = ideaElement1D;
            IdeaVector3D value3 = InstanceHolder0334.Call(0.0, eccentricityY, eccentricityZ);
            InstanceHolder0832.Invoke(endTarget, value3);
            return ideaElement1D;
        }

        /// <summary>
        /// A negative TripleProduct of the three axes replaces the axis read through
        /// InstanceHolder0284 with InstanceHolder0014 of itself, written back through
        /// SharedHolder107. In that case the two beam points also go to the opposite setters. The
        /// change is made on the caller's coordSystem object, which is then attached to the
        /// segment.
        /// </summary>
        private IIdeaSegment3D CreateSegment(Beam beam, CoordSystemByVector coordSystem)
        {
            Segment3DBuilder segment = new Segment3DBuilder(SingletonHolder1103.Invoke(beam));
            if (TripleProduct(VectorConversion.ToUnitVector3D(InstanceHolder0284.Invoke(coordSystem)), VectorConversion.ToUnitVector3D(InstanceHolder010.Invoke(coordSystem)), VectorConversion.ToUnitVector3D(SelfInstanceHolder36.Invoke(coordSystem))) < 0.0)
            {
                CoordSystemByVector target = coordSystem;
                MathNet.Spatial.Euclidean.UnitVector3D unitVector3D = VectorConversion.ToUnitVector3D(InstanceHolder0284.Invoke(coordSystem));
                SharedHolder107.Invoke(target, VectorConversion.ToVector3D(InstanceHolder0014.Call(ref unitVector3D)));
                Sentinel041.Invoke(segment, InstanceHolder0333.Invoke(Sentinel023.Call(this), StateHolder087.Invoke(beam)));
                SharedHolder65.Invoke(segment, InstanceHolder0333.Invoke(Sentinel023.Call(this), InstanceHolder0783.Invoke(beam)));
            }
            else
            {
                SharedHolder65.Invoke(segment, InstanceHolder0333.Invoke(Sentinel023.Call(this), StateHolder087.Invoke(beam)));
                Sentinel041.Invoke(segment, InstanceHolder0333.Invoke(Sentinel023.Call(this), InstanceHolder0783.Invoke(beam)));
            }

            SelfInstanceHolder02.Invoke(segment, coordSystem);
            return segment;
        }

        /// <summary>
        /// CreateSegment uses only the sign of this result: first passes by reference into
        /// SingletonHolder097, and that intermediate result passes by reference into
        /// SharedHolder56.
        /// </summary>
        private double TripleProduct(MathNet.Spatial.Euclidean.UnitVector3D first, MathNet.Spatial.Euclidean.UnitVector3D second, MathNet.Spatial.Euclidean.UnitVector3D third)
        {
            MathNet.Spatial.Euclidean.UnitVector3D crossProduct = SingletonHolder097.Call(ref first, second);
            return SharedHolder56.Call(ref crossProduct, third);
        }
    }
}
