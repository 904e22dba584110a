/*
 * Carries a filter list and an owner window for template-management commands, with both values set
 * only in the constructor.
 */
using System;
using System.Collections.Generic;
using SyneLin.Templates;
using System.Windows;

namespace SyneLin.TemplateFileManagerUI.Commands
{
    public class ManageTemplatesUICommandArg
    {
        public ManageTemplatesUICommandArg(IList<Tuple<string, ITemplateRequest>> filter, Window windowOwner)
        {
            // Keeps the caller's list reference rather than a copy.
            this.Filter = filter; 
            this.WindowOwner = windowOwner;
        }

        public IList<Tuple<string, ITemplateRequest>> Filter{ get; private set; }

        public Window WindowOwner { get; private set; }
    }
}
