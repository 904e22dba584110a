/*
 * Geometry view model contract with commands for line, arc and parabola, where only the parabola
 * command is get-only. The current geometry segment type is settable.
 */
using GALVENO.CommonServices;
using CI.DataModel;
using GALVENO.DataModel.GraphicHighlight;
using CI.Geometry3D;
using GALVENO.HandlerBase;
using GALVENO.JanetView.UserControls;
using GALVENO.JIG;
using System.Windows.Input;

namespace GALVENO.JanetViewModel
{
    public interface IGeometryJanetViewModel
    {
        ICommand ExecuteLineCommand { get; set; }
        ICommand ExecuteArcCommand { get; set; }
        ICommand ExecuteParabolaCommand { get; }
        Geometry3D.SegmentType GeometrySegmentType { get; set; }
    }
}
