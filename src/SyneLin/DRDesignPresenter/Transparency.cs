/*
 * Lists three transparency settings: all solid, all transparent, or custom.
 */
using SyneLin.DRDesignPresenter.Model;
using System.Net.NetworkInformation;
using System.Windows;
using System.Windows.Controls;

namespace SyneLin.DRDesignPresenter
{
    public enum Transparency
    {
        AllSolid,
        AllTransparent,
        Custom
    }
}
