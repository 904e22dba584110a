/*
 * Turns a Guid bound in WPF into a display label, and works only in one direction. Convert accepts
 * only boxed Guid values and passes them to GetStringFromGUID. That method parses each GUID text
 * held in ResourcesString and compares it with the input, in a fixed order, and returns the paired
 * ResourcesString label for the first match. Any non-Guid input or unmatched Guid gives an empty
 * string, so the bound text is blank rather than an error. The class keeps no state, so one
 * instance can be shared by any number of bindings.
 */
namespace SyneLin.SteelCheckPresentation.Converters
{
  using CommonResources;
  using System;
  using System.Globalization;
  using System.Windows.Data;

  /// <summary>
  /// EN1993Select value to label.
  /// </summary>
  [ValueConversion(typeof(Guid), typeof(String))]
  public class EN1993GUIDToStringConverter : IValueConverter
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="EN1993GUIDToStringConverter"/> class.
    /// </summary>
    public EN1993GUIDToStringConverter()
    {
    }

    /// <summary>
    /// Converts.
    /// </summary>
    /// <param name="value"> Object.</param>
    /// <param name="targetType"> Target type.</param>
    /// <param name="parameter"> Parameter.</param>
    /// <param name="culture"> Culture info.</param>
    /// <returns> Object.</returns>
    public object Convert(object value, System.Type targetType, object parameter, CultureInfo culture)
    {
      // Empty is the default so that null, or a value of any other type, shows as blank text
      // instead of throwing.
      string s = string.Empty;
      // The type test is false for null. A Nullable<Guid> that has a value is boxed as a plain
      // Guid, so it passes.
      if (value is Guid)
      {
        Guid guid = (Guid)value;
        // The targetType, parameter and culture arguments are not used. The label comes only from
        // the Guid.
        s = this.GetStringFromGUID(guid);
      }

      // A string is returned whatever targetType the binding asks for.
      return s;
    }

    /// <summary>
    /// Converts back.
    /// </summary>
    /// <param name="value"> Value.</param>
    /// <param name="targetType"> TargetType.</param>
    /// <param name="parameter"> Parameter.</param>
    /// <param name="culture"> CultureInfo.</param>
    /// <returns> object.</returns>
    /// <exception cref="NotSupportedException"> Not supported.</exception>
    public object ConvertBack(object value, System.Type targetType, object parameter, CultureInfo culture)
    {
      // No label maps back to a Guid, so a binding using this converter must not push values back
      // to its source. A TwoWay binding would reach this throw.
      throw new NotSupportedException();
    }

    /// <summary>
    /// Each call parses every GUID string again with new Guid(string) until one matches. An
    /// unmatched input parses all of them, one per if-test. A resource string that is not in a GUID
    /// format makes the constructor throw FormatException, and that exception reaches the caller.
    /// Because the tests run in order, the first equal GUID decides the label.
    /// </summary>
    private string GetStringFromGUID(Guid guid)
    {
      // Several GUIDs share one label. For example, a Guid equal to the parsed
      // EN1993_TransformerReference_STR fails this first test, passes the next one and gets the
      // same EN1993_TransfromerObj label as the ObjFE GUID.
      if (guid == new Guid(ResourcesString.EN1993_TransformerObjFE_STR))
        return ResourcesString.EN1993_TransfromerObj;
      if (guid == new Guid(ResourcesString.EN1993_TransformerReference_STR))
        return ResourcesString.EN1993_TransfromerObj;
      if (guid == new Guid(ResourcesString.EN1993_TransformerOverlayElement_STR))
        return ResourcesString.EN_1993_1_1_Overlay;
      // The beam, column and bracing groups follow one pattern. The parent and overlay GUIDs share
      // a plain label, while the reference GUID gets its own Obj label.
      if (guid == new Guid(ResourcesString.EN1993_BeamParent_STR))
        return ResourcesString.EN_1993_1_1_Beam;
      if (guid == new Guid(ResourcesString.EN1993_BeamOverlay_STR))
        return ResourcesString.EN_1993_1_1_Beam;
      if (guid == new Guid(ResourcesString.EN1993_BeamReference_STR))
        return ResourcesString.EN_1993_1_1_BeamObj;
      if (guid == new Guid(ResourcesString.EN1993_ColumnParent_STR))
        return ResourcesString.EN_1993_1_1_Colum;
      if (guid == new Guid(ResourcesString.EN1993_BracingFE_STR))
        return ResourcesString.EN_1993_1_1_Bracing;
      if (guid == new Guid(ResourcesString.EN1993_ColumnOverlayElement_STR))
        return ResourcesString.EN_1993_1_1_Colum;
      if (guid == new Guid(ResourcesString.EN1993_BracingOverlay_STR))
        return ResourcesString.EN_1993_1_1_Bracing;
      if (guid == new Guid(ResourcesString.EN1993_ColumnReference_STR))
        return ResourcesString.EN_1993_1_1_ColumObj;
      if (guid == new Guid(ResourcesString.EN1993_BracingReference_STR))
        return ResourcesString.EN_1993_1_1_BracingObj;
      if (guid == new Guid(ResourcesString.EN1993_ColumnStaticScheme_STR))
        return ResourcesString.EN_1993_1_1_ColumStaticScheme;
      // The complete-element and overlay-element GUIDs of each weld type return the same Obj
      // label. The CompleteTransverseWeldCore GUIDs further down return a separate label without
      // the Obj suffix.
      if (guid == new Guid(ResourcesString.EN1993_BeamTransverseWeldCompleteElement_STR))
        return ResourcesString.EN_1993_1_BeamTransverseWeldObj;
      if (guid == new Guid(ResourcesString.EN1993_BracingTransverseWeldCompleteElement_STR))
        return ResourcesString.EN_1993_1_BracingTransverseWeldObj;
      if (guid == new Guid(ResourcesString.EN1993_ColumnTransverseWeldCompleteElement_STR))
        return ResourcesString.EN_1993_1_ColumnTransverseWeldObj;
      if (guid == new Guid(ResourcesString.EN1993_BeamTransverseWeldOverlayElement_STR))
        return ResourcesString.EN_1993_1_BeamTransverseWeldObj;
      if (guid == new Guid(ResourcesString.EN1993_BracingTransverseWeldOverlayElement_STR))
        return ResourcesString.EN_1993_1_BracingTransverseWeldObj;
      if (guid == new Guid(ResourcesString.EN1993_ColumnTransverseWeldOverlayElement_STR))
        return ResourcesString.EN_1993_1_ColumnTransverseWeldObj;
      if (guid == new Guid(ResourcesString.EN1993_BeamCompleteTransverseWeldCore_STR))
        return ResourcesString.EN_1993_1_BeamTransverseWeld;
      if (guid == new Guid(ResourcesString.EN1993_BracingCompleteTransverseWeldCore_STR))
        return ResourcesString.EN_1993_1_BracingTransverseWeld;
      if (guid == new Guid(ResourcesString.EN1993_ColumnCompleteTransverseWeldCore_STR))
        return ResourcesString.EN_1993_1_ColumnTransverseWeld;
      // TransformerHaunch and ColumnMiddleHaunch share the Haunch label, while ColumnApexHaunch
      // gets HaunchObj.
      if (guid == new Guid(ResourcesString.EN1993_TransformerHaunch_STR))
        return ResourcesString.EN_1993_1_1_Haunch;
      if (guid == new Guid(ResourcesString.EN1993_ColumnMiddleHaunch_STR))
        return ResourcesString.EN_1993_1_1_Haunch;
      if (guid == new Guid(ResourcesString.EN1993_ColumnApexHaunch_STR))
        return ResourcesString.EN_1993_1_1_HaunchObj;
      // Each cold-formed column GUID in this run has its own label with the same member name minus
      // the _STR suffix, so these tests map one to one.
      if (guid == new Guid(ResourcesString.EN1993_CFS_ColumnBase_STR))
        return ResourcesString.en1993_CFS_ColumnBase;
      if (guid == new Guid(ResourcesString.EN1993_CFS_ColumnTop_STR))
        return ResourcesString.en1993_CFS_ColumnTop;
      if (guid == new Guid(ResourcesString.en1993_CFS_ColumnBaseOnlyAxial_STR))
        return ResourcesString.en1993_CFS_ColumnBaseOnlyAxial;
      if (guid == new Guid(ResourcesString.en1993_CFS_ColumnTopOnlyAxial_STR))
        return ResourcesString.en1993_CFS_ColumnTopOnlyAxial;
      if (guid == new Guid(ResourcesString.en1993_CFS_ColumnBaseOnlyShear_STR))
        return ResourcesString.en1993_CFS_ColumnBaseOnlyShear;
      if (guid == new Guid(ResourcesString.en1993_CFS_ColumnTopOnlyShear_STR))
        return ResourcesString.en1993_CFS_ColumnTopOnlyShear;
      if (guid == new Guid(ResourcesString.en1993_CFS_ColumnBaseOnlyBending_STR))
        return ResourcesString.en1993_CFS_ColumnBaseOnlyBending;
      if (guid == new Guid(ResourcesString.en1993_CFS_ColumnTopOnlyShearBending_STR))
        return ResourcesString.en1993_CFS_ColumnTopOnlyShearBending;
      if (guid == new Guid(ResourcesString.en1993_CFS_ColumnBaseShear_STR))
        return ResourcesString.en1993_CFS_ColumnBaseShear;
      if (guid == new Guid(ResourcesString.en1993_CFS_ColumnTopShear_STR))
        return ResourcesString.en1993_CFS_ColumnTopShear;
      if (guid == new Guid(ResourcesString.en1993_CFS_ColumnBaseOnlyShearBending_STR))
        return ResourcesString.en1993_CFS_ColumnBaseOnlyShearBending;
      // The member tests repeat the beam pattern. Complete and overlay weld elements share one Obj
      // label, and parent, overlay, reference, static scheme and weld core each get their own.
      if (guid == new Guid(ResourcesString.EN1993_MemberTransverseWeldCompleteElement_STR))
        return ResourcesString.EN1993_MemberTransverseWeldObj;
      if (guid == new Guid(ResourcesString.EN1993_MemberTransverseWeldOverlayElement_STR))
        return ResourcesString.EN1993_MemberTransverseWeldObj;
      if (guid == new Guid(ResourcesString.EN1993_MemberParent_STR))
        return ResourcesString.EN1993_MemberParent;
      if (guid == new Guid(ResourcesString.EN1993_MembererOverlay_STR))
        return ResourcesString.EN_1993_1_1_Member;
      if (guid == new Guid(ResourcesString.EN1993_MemberReference_STR))
        return ResourcesString.EN_1993_1_1_MemberObj;
      if (guid == new Guid(ResourcesString.EN1993_MemberStaticScheme_STR))
        return ResourcesString.EN_1993_1_1_MemberStaticScheme;
      if (guid == new Guid(ResourcesString.EN1993_MemberCompleteTransverseWeldCore_STR))
        return ResourcesString.EN_1993_1_MemberTransverseWeld;
      // The frame tests include only a complete weld element and no overlay weld element, so every
      // frame GUID here has a distinct label.
      if (guid == new Guid(ResourcesString.EN1993_FrameParent_STR))
        return ResourcesString.EN1993_FrameParent;
      if (guid == new Guid(ResourcesString.EN1993_FrameOverlay_STR))
        return ResourcesString.EN_1993_1_1_Frame;
      if (guid == new Guid(ResourcesString.EN1993_FrameReference_STR))
        return ResourcesString.EN_1993_1_1_FrameObj;
      if (guid == new Guid(ResourcesString.EN1993_FrameStaticScheme_STR))
        return ResourcesString.EN_1993_1_1_FrameStaticScheme;
      if (guid == new Guid(ResourcesString.EN1993_FrameTransverseWeldCompleteElement_STR))
        return ResourcesString.EN1993_FrameTransverseWeldObj;
      if (guid == new Guid(ResourcesString.EN1993_FrameCompleteTransverseWeldCore_STR))
        return ResourcesString.EN_1993_1_FrameTransverseWeld;
      // Each joint GUID maps to its own label. Some of these labels, such as SHSHInternalJoints
      // and JointsBroadcastToMembers, do not share the EN1993 prefix of their GUID member.
      if (guid == new Guid(ResourcesString.EN1993_JointParent_STR))
        return ResourcesString.EN1993_JointParent;
      if (guid == new Guid(ResourcesString.EN1993_JointOverlay_STR))
        return ResourcesString.EN_1993_1_1_Joint;
      if (guid == new Guid(ResourcesString.EN1993_JointReference_STR))
        return ResourcesString.EN_1993_1_1_JointObj;
      if (guid == new Guid(ResourcesString.EN1993_JointDetailing_STR))
        return ResourcesString.EN1993_JointDetailing;
      if (guid == new Guid(ResourcesString.EN1993_SHSHInternalJointOverlay_STR))
        return ResourcesString.SHSHInternalJoints;
      if (guid == new Guid(ResourcesString.EN1993_JointBroadcastToMembers_STR))
        return ResourcesString.JointsBroadcastToMembers;
      if (guid == new Guid(ResourcesString.EN1993_JointPolygons_STR))
        return ResourcesString.EN1993_JointPolygons;
      if (guid == new Guid(ResourcesString.EN1993_JointWelds_STR))
        return ResourcesString.EN1993_JointWelds;
      if (guid == new Guid(ResourcesString.EN1993_JointComponents_STR))
        return ResourcesString.EN1993_JointComponents;
      if (guid == new Guid(ResourcesString.EN1993_JointBolts_STR))
        return ResourcesString.EN1993_JointBolts;
      // The backup parent appears only once, with no overlay or reference entries beside it.
      if (guid == new Guid(ResourcesString.EN1993_BackupParent_STR))
        return ResourcesString.EN1993_BackupParent;
      // The reinforced-beam tests cover parent, overlay, reference and loads. The RestBis tests
      // below repeat the same four kinds with their own labels.
      if (guid == new Guid(ResourcesString.EN1993_RFBParent_STR))
        return ResourcesString.ReinforcedBeam;
      if (guid == new Guid(ResourcesString.EN1993_RFBOverlay_STR))
        return ResourcesString.RFBOverlay;
      if (guid == new Guid(ResourcesString.EN1993_RFBReference_STR))
        return ResourcesString.EN_1993_1_RFBReference;
      if (guid == new Guid(ResourcesString.EN1993_RFBLoads_STR))
        return ResourcesString.EN_1993_1_RFBLoads;
      if (guid == new Guid(ResourcesString.en1993_UserDefinedColumnStaticScheme_STR))
        return ResourcesString.en1993_UserDefinedColumnStaticScheme_STR;
      if (guid == new Guid(ResourcesString.en1993_UserDefinedMemberStaticScheme_STR))
        return ResourcesString.en1993_UserDefinedMemberStaticScheme_STR;
      if (guid == new Guid(ResourcesString.en1993_UserDefinedFrameStaticScheme_STR))
        return ResourcesString.en1993_UserDefinedFrameStaticScheme_STR;
      if (guid == new Guid(ResourcesString.EN1993_RestBisParent_STR))
        return ResourcesString.RFBRestBisParent;
      if (guid == new Guid(ResourcesString.EN1993_RestBisOverlay_STR))
        return ResourcesString.RFBRestBisOverlay;
      if (guid == new Guid(ResourcesString.EN1993_RestBisReference_STR))
        return ResourcesString.EN_1993_RFBRestBisReference;
      if (guid == new Guid(ResourcesString.EN1993_RestBisLoads_STR))
        return ResourcesString.EN_1993_RFBRestBisLoads;
      // Reached when no test matched. The result is the same empty text that Convert gives for
      // non-Guid input, so the two cases look identical in the view.
      return string.Empty;
    }
  }
}
