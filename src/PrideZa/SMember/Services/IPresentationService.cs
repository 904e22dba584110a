/*
 * Declares rendering of an SMemberState with a zoom-all flag, setting a viewport object, and
 * zooming all.
 */
using PrideZa.SMemberStore.States;
using System.Windows.Controls.Primitives;

namespace PrideZa.SMember.Services;

public partial interface IPresentationService
{
    void Render(SMemberState model, bool zoomAll);

    void SetViewport(object viewport);

    void ZoomAll();
}
