using System.Collections.Generic;
using System.Linq;
using CI.GraphicModel;
using ConModeler.ConnectionPlugIn;
using PrideZa.ConDesignProposer.Common;
using PrideZa.Connections.PresentationLogic.Dto;
using PrideZa.Connections.PresentationLogic.Factories;
using PrideZa.Services.Connections.GalleryProvider.Models;
using Xunit;

namespace Tests.UI
{
    public class PresentationSetupFactoriesTests
    {
        private static PictureGalleryItemDomain Gallery(params (string Key, object Value)[] setup) =>
            new PictureGalleryItemDomain { Setup = setup.ToDictionary(s => s.Key, s => s.Value) };

        // a gallery picture's drawing setup: each "DrawingSetup." key restores its value (enums from
        // name or number), missing keys keep a new setup's defaults, a clipping box forces the
        // top-clipping-box scene action
        [Fact]
        public void DrawingSetupIsRestoredFromGalleryKeys()
        {
            var factory = new ConnectionDrawingSetupFactory();

            ConnectionDrawingSetup setup = factory.Create(Gallery(
                ("DrawingSetup.ActualTaskID", "connCheck"),
                ("DrawingSetup.ActualViewType", (long)TaskIdent.connReport),
                ("DrawingSetup.DisplayLoad", false),
                ("DrawingSetup.DeformationIncrease", 2.5),
                ("DrawingSetup.ActualIdLoadCase", 7L),
                ("DrawingSetup.SceneView", "viewX"),
                ("DrawingSetup.IsClippingBox", true),
                ("DrawingSetup.ActualClippingBoxId", 3),
                ("CheckSetup.ActualIdLoadCase", 99)));

            Assert.Equal(TaskIdent.connCheck, setup.ActualTaskID);
            Assert.Equal(TaskIdent.connReport, setup.ActualViewType);
            Assert.False(setup.DisplayLoad);
            Assert.Equal(2.5, setup.DeformationIncrease);
            Assert.Equal(7, setup.ActualIdLoadCase);
            Assert.Equal(eSceneView.viewX, setup.SceneView);
            Assert.Equal(3, setup.ActualClippingBoxId);
            Assert.Equal(eSceneAction.frnTopClippingBox, setup.SceneAction);
            Assert.True(setup.DisplayMemberLabel);

            ConnectionDrawingSetup empty = factory.Create(Gallery());
            Assert.True(empty.DisplayLoad);
            Assert.Equal(10.0, empty.DeformationIncrease);
            Assert.Equal(eSceneView.axo, empty.SceneView);
            Assert.False(empty.IsClippingBox);
            Assert.Equal(eSceneAction.defaultAction, empty.SceneAction);
        }

        // a gallery picture with a saved task but no saved view type keeps a new setup's view type,
        // not the task
        [Fact]
        public void MissingViewTypeKeepsTheDefaultNotTheTask()
        {
            ConnectionDrawingSetup setup = new ConnectionDrawingSetupFactory().Create(Gallery(
                ("DrawingSetup.ActualTaskID", "connCheck")));

            Assert.Equal(TaskIdent.connCheck, setup.ActualTaskID);
            Assert.Equal(new ConnectionDrawingSetup().ActualViewType, setup.ActualViewType);
        }

        // the check view setup reads the "CheckSetup." keys only, not the drawing's load case
        [Fact]
        public void CheckSetupReadsItsOwnPrefixedKeys()
        {
            CheckSetupData data = new CheckSetupDataFactory().Create(Gallery(
                ("DrawingSetup.ActualIdLoadCase", 5),
                ("CheckSetup.SelectedTable", "weld"),
                ("CheckSetup.ActualStiffness", 1),
                ("CheckSetup.ActualItemTable", "12")));

            Assert.Equal(CheckSetupData.TypeTable.Weld, data.SelectedTable);
            Assert.Equal(CheckSetupData.TypeStiffness.Axial, data.ActualStiffness);
            Assert.Equal(12, data.ActualItemTable);
            Assert.Equal(0, data.ActualIdLoadCase);
        }

        // a saved camera: rotation X, Y, Z, W, location and target one coordinate a key, the name
        // from the caller; missing numbers are 0 and a missing display mode is Ortho
        [Fact]
        public void ViewportIsBuiltFromCameraKeys()
        {
            var factory = new CustomViewportSettingsFactory();

            CustomViewportSettings vp = factory.Create(Gallery(
                ("Viewport.CameraDistance", 4.0),
                ("Viewport.CameraRotation.X", 0.1), ("Viewport.CameraRotation.Y", 0.2),
                ("Viewport.CameraRotation.Z", 0.3), ("Viewport.CameraRotation.W", 0.9),
                ("Viewport.CameraLocation.X", 1.0), ("Viewport.CameraLocation.Y", 2.0), ("Viewport.CameraLocation.Z", 3.0),
                ("Viewport.CameraTarget.Z", -1.0),
                ("Viewport.ZoomFactor", 1.5),
                ("Viewport.DisplayTypeMode", "Edges")), "front");

            Assert.Equal("front", vp.Name);
            Assert.Equal(4.0, vp.CameraDistance);
            Assert.Equal(new[] { 0.1, 0.2, 0.3, 0.9 }, new[] { vp.CameraRotation.X, vp.CameraRotation.Y, vp.CameraRotation.Z, vp.CameraRotation.W });
            Assert.Equal(new[] { 1.0, 2.0, 3.0 }, new[] { vp.CameraLocation.X, vp.CameraLocation.Y, vp.CameraLocation.Z });
            Assert.Equal(new[] { 0.0, 0.0, -1.0 }, new[] { vp.CameraTarget.X, vp.CameraTarget.Y, vp.CameraTarget.Z });
            Assert.Equal(1.5, vp.ZoomFactor);
            Assert.Equal(DisplayTypeMode.Edges, vp.DisplayTypeMode);

            CustomViewportSettings empty = factory.Create(Gallery(), "x");
            Assert.Equal(DisplayTypeMode.Ortho, empty.DisplayTypeMode);
            Assert.Equal(0.0, empty.ZoomFactor);
        }

        // a wizard tile's geometry becomes the add-connection geometry member by member, in order;
        // null input gives null, a null collection stays null
        [Fact]
        public void WizardGeometryMapsMembersInOrder()
        {
            var factory = new AddConnectionGeometryFactory();
            var geometry = new WizardCreateGeometry
            {
                BearingMember = new WizardCreateMember { ContinuityType = ContinuityType.Continuous, Direction = 0.0, Pitch = 0.0 },
                ConnectedMembers = new List<WizardCreateMember>
                {
                    new WizardCreateMember { ContinuityType = ContinuityType.NonContinuous, Direction = 90.0, Pitch = 5.0 },
                    new WizardCreateMember { ContinuityType = ContinuityType.Continuous, Direction = 180.0, Pitch = -3.0 },
                },
            };

            var result = factory.Create(geometry);

            Assert.Equal(ContinuityType.Continuous, result.BearingMember.ContinuityType);
            var members = result.ConnectedMembers.ToList();
            Assert.Equal(2, members.Count);
            Assert.Equal((ContinuityType.NonContinuous, 90.0, 5.0), (members[0].ContinuityType, members[0].Direction, members[0].Pitch));
            Assert.Equal((ContinuityType.Continuous, 180.0, -3.0), (members[1].ContinuityType, members[1].Direction, members[1].Pitch));

            Assert.Null(factory.Create(null));
            var noMembers = factory.Create(new WizardCreateGeometry());
            Assert.Null(noMembers.BearingMember);
            Assert.Null(noMembers.ConnectedMembers);
        }
    }
}
