/*
 * Filters navigator UI status changes so that only NONE and the three member-parameter statuses
 * reach the base PresentationManager's handling, while other statuses are dropped. The constructor
 * passes the container and pipe straight to the base.
 */
using Unity;
using FrameModeler.Common;
using FrameModeler.Controls;
using FrameModeler.DataProviderService;
using FrameModeler.DataProviderService.Data;
using SyneLin.Common;
using SyneLin.Common.UI.USC;
using SyneLin.WsBase;

namespace PiloModelerApp
{
  public class PiloDataViewManager : PresentationManager
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="T:FrameModeler.Controls.PresentationManager" /> class.
    /// </summary>
    /// <param name="container">The container.</param>
    /// <param name="dalSlabModel">The dal slab model.</param>
    public PiloDataViewManager(IUnityContainer container, IWsPipe dalSlabModel) : base(container, dalSlabModel)
    {
    }

    public override void OnUIStatusChanged(NavigatorEventArg<FrameData> newStatus)
    {
      var status = (UI_Status)newStatus.NewStatus;

      switch (status)
      {
        // Only these four statuses are forwarded, so adding a case here lets the base react to it.
        case UI_Status.NONE:
        case UI_Status.ON_MEMBER_MR_PARAMETERS:
        case UI_Status.ON_MEMBER_PR_PARAMETERS:
        case UI_Status.ON_MEMBER_SB_PARAMETERS:
          base.OnUIStatusChanged(newStatus);
          break;

        // Every other status stops here, so the base handler never sees it.
        default:
          break;
      }
    }
  }
}
