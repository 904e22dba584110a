namespace FrameModeler.Common
{
    /// <summary>UI status of the frame modeler, sent as a number in NavigatorEventArg.NewStatus.</summary>
    public enum UI_Status
    {
        NONE,
        ON_MEMBER_MR_PARAMETERS,
        ON_MEMBER_PR_PARAMETERS,
        ON_MEMBER_SB_PARAMETERS,
    }
}
