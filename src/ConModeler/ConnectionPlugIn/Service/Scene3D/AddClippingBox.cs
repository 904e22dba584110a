/*
 * Builds one clipping-box scene element around a plate of the connection model and records it in
 * the cache, so the next run can replace it. ExecuteTask first removes whatever the previous run
 * added, then stops unless clipping is on, the active box id has stored data and its plate can be
 * resolved. The box lies in the plate's local frame and spans the plate's thickness and outline,
 * widened by the stored offsets.
 */
using CI.DataModel;
using CI.Geometry3D;
using SyneLin.Connections.Model;
using SyneLin.ConnectionPresenter.Connection;
using SyneLin.Presentation.Scene3D;
using System.Collections.Generic;
using System.Linq;

namespace ConModeler.ConnectionPlugIn.Service.Scene3D
{
    public class AddClippingBox : ISceneBuilderTask<IConnectionDataRepository, ConSceneBuilderSetup>
    {
        #region Public Types

        public AddClippingBox()
        {
        }

        #endregion Public Types

        #region Public Methods

        public void ExecuteTask(IConnectionDataRepository source, ConSceneBuilderSetup setup, IDataModel target, List<IModelItem> cache)
        {
            // Clearing comes before every early return, so switching clipping off or losing the
            // plate also removes the old box from the scene.
            if (cache.Any())
            {
                target.RemoveDataElements(cache);
                cache.Clear();
            }

            if (!setup.DrawSetup.IsClippingBox)
                return;

            if (!source.DataWs.ClippingBox.TryGetValue(setup.DrawSetup.ActualClippingBoxId, out var clippingBoxData))
                return;

            var plate = GetPlateForClippingBox(clippingBoxData.PlateIdent, source.ConnectionOperations.ConnectionModel);
            if (plate == null)
                return;

            Matrix44 lcs = new Matrix44(plate.LCS.Origin, plate.LCS.AxisX.Normalize, plate.LCS.AxisY.Normalize);
            var boundary = plate.GetShape().MakeBoundary();

            // Front and back are measured from the plate mid-plane: thickness 20 with offsets 5
            // gives Front 15 and Back -15. Left and Bottom subtract their offsets while Right and
            // Top add theirs, so positive offsets enlarge the box.
            var clippingBox = new ClippingBoxVM()
            {
                Id = setup.DrawSetup.ActualClippingBoxId,
                LCS = lcs,

                Front = plate.Thickness * 0.5d + clippingBoxData.Front,
                Back = -plate.Thickness * 0.5d - clippingBoxData.Back,

                Left = boundary.Left - clippingBoxData.Left,
                Top = boundary.Top + clippingBoxData.Top,
                Right = boundary.Right + clippingBoxData.Right,
                Bottom = boundary.Bottom - clippingBoxData.Bottom,

                Capping = setup.DrawSetup.Transparency != eConnectionTransparency.IDEA_TRANSPARENT_PART_HIDDEN || setup.DrawSetup.SelectedPresentation == eSelectedPresentation.SELECTED_PART_NO_ASSEMBLY_FILTER,

                Reverse = clippingBoxData.Reverse,
                Name = clippingBoxData.Name
            };

            target.AddDataElement(clippingBox);
            cache.Add(clippingBox);
        }

        /// <summary>
        /// A plate ident either names a plate part by operation id, or encodes a beam id plus an
        /// index into that beam's plates.
        /// </summary>
        public static IPlate GetPlateForClippingBox(SelectOpCmdWithFilterSwitchProp plateIdent, IConnectionModel connectionModel)
        {
            if (plateIdent.PartType == RequiredPartType.Plate)
            {
                var part = connectionModel.PartByOperationId(plateIdent.ActualId);
                return part as IPlate;
            }

            int beamOpId = -1;
            int plateNum = -1;
            // Both outputs start at -1, so if extraction leaves them unset the range check below
            // fails and null is returned.
            LibCmdTools.ExtractBeamAndPlateOfBeamID(plateIdent.ActualId, ref beamOpId, ref plateNum);

            var beam = connectionModel.BeamByOperationId(beamOpId);
            if (beam != null && plateNum >= 0 && beam.Plates.Count > plateNum && plateNum > -1)
            {
                // The index follows the enumeration order of the beam's plate values; for example,
                // plateNum 2 picks the third.
                return beam.Plates.Values.ToList()[plateNum];
            }

            return null;
        }

        #endregion Public Methods
    }
}
