using System;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using Telerik.Windows.Controls;

namespace SyneLin.WsBase.ToolBar
{
    /// <summary>
    /// Ribbon group that tabs of the workspace fill with command buttons; each button carries its
    /// command key in Tag.
    /// </summary>
    public class RibbonTabGrBase : RadRibbonGroup
    {
        /// <summary>Group of visibility flags the tab is shown or hidden with; null when always shown.</summary>
        public string VisibilityFlagGroup { get; private set; }

        /// <summary>The flag within VisibilityFlagGroup.</summary>
        public string VisibilityFlag { get; private set; }

        protected void SetTitle(string title)
        {
            Header = title;
        }

        protected void SetVisibilityFlag(string group, string flag)
        {
            VisibilityFlagGroup = group;
            VisibilityFlag = flag;
        }

        /// <summary>Pack address of a tool-bar image of this assembly.</summary>
        protected static string ImagePath(string fileName)
        {
            return "pack://application:,,,/" + typeof(RibbonTabGrBase).Assembly.GetName().Name + ";component/Images/" + fileName;
        }

        /// <summary>
        /// Adds a button named name for the command key; it shows the large image when given, else
        /// the small one, above the text.
        /// </summary>
        protected RadRibbonButton AddChildrenCommand(string name, string command, string text, string toolTip, string smallImage, string largeImage)
        {
            var panel = new StackPanel();
            string image = largeImage ?? smallImage;
            if (image != null)
            {
                panel.Children.Add(new Image { Source = new BitmapImage(new Uri(image, UriKind.Absolute)) });
            }

            panel.Children.Add(new TextBlock { Text = text });
            var button = new RadRibbonButton { Name = name, Tag = command, ToolTip = toolTip, Content = panel };
            Items.Add(button);
            return button;
        }
    }
}
