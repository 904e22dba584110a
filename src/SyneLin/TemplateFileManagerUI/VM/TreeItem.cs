using System;
using System.Collections.Generic;

namespace SyneLin.TemplateFileManagerUI.VM
{
    /// <summary>Node of the template tree: a group or a template file, with the nodes under it.</summary>
    public class TreeItem
    {
        public Guid ID { get; set; }

        public TreeItemType Type { get; set; }

        public List<TreeItem> Children { get; } = new List<TreeItem>();
    }
}
