/*
 * Internal argument that pairs one template request with an owner window; both are set once in the
 * constructor and are never checked for null.
 */
using SyneLin.Templates;
using System.Windows;

namespace SyneLin.TemplateFileManagerUI.Commands
{
    class SelectTemplateUICommandArg
    {
        public SelectTemplateUICommandArg(ITemplateRequest request, Window windowOwner)
        {
            this.Request = request;
            this.WindowOwner = windowOwner;
        }

        public ITemplateRequest Request { get; private set; }

        public Window WindowOwner { get; private set; }
    }
}
