using System;
using System.Windows.Media.Imaging;
using CI.SceneDrw2D;

namespace SyneLin.WsLib.PlugIn
{
    /// <summary>Service contract of a library whose items are reached through a pipe.</summary>
    public interface IWsLib
    {
        /// <summary>2D scene of the library item drawn from the given data.</summary>
        Scene2D GetScene2D(Guid libID, LibItemData libData);

        /// <summary>Help picture of the library item.</summary>
        BitmapImage GetHelpImage(Guid libID);
    }
}
