using System;
using System.Windows;
using System.Windows.Controls;

namespace SyneLin.Controls.Html
{
    /// <summary>Window that shows an HTML document.</summary>
    public class HtmlViewer : Window
    {
        private readonly WebBrowser browser = new WebBrowser();

        public HtmlViewer()
        {
            Content = browser;
        }

        /// <summary>Shows the document at url; null shows nothing.</summary>
        public void NavigateUrl(Uri url)
        {
            browser.Source = url;
        }
    }
}
