/*
 * Declares the selection-change delegate, which carries the plug-in with the old and new item
 * sets.
 */
using System.Collections.Generic;
using SyneLin.WsBase;
using SyneLin.PlugIn.Framework;

namespace SyneLin.Common.PlugIn;

public delegate void SelectedItemsDelegate(IPlugIn actualPlugin, IEnumerable<ModelItemIdentifier> _old, IEnumerable<ModelItemIdentifier> _new);
