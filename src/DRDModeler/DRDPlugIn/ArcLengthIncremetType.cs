/*
 * Declares three kinds numbered 0 to 2 in order; inserting a member mid-list renumbers every later
 * one.
 */
using CI;
using CI.DataSetConvertors;
using CI.Material;
using CI.Material.Service2017;
using CI.UserMessage;
using DRDModeler.DRDPlugIn.ArcLengthPlugin.ViewModelChart;
using System.ComponentModel.DataAnnotations;

namespace DRDModeler.DRDPlugIn
{
    public enum ArcLengthIncremetType
    {
        PeakPerm,
        PeakVar,
        Failure
    }
}
