/*
 * Extends the template-management command argument with an install file name, passing the filter
 * and owner window to the base constructor unchanged.
 */
using System;
using System.Collections.Generic;
using SyneLin.Templates;
using System.Windows;

namespace SyneLin.TemplateFileManagerUI.Commands
{
    public class InstallFileEditorUICommandArg : ManageTemplatesUICommandArg
    {
        public InstallFileEditorUICommandArg(string installFileName, IList<Tuple<string, ITemplateRequest>> filter, Window windowOwner) : base(filter, windowOwner)
        {
            this.InstallFileName = installFileName;
        }

        /// <summary>
        /// Set only by the constructor, which does no validation, so it may be null or empty.
        /// </summary>
        public string InstallFileName { get; private set; }
    }
}
