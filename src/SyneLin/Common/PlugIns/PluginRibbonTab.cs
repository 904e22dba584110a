using Fluent;
using SyneLin.Common.PlugIn;
using Prism.Events;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Unity;

namespace SyneLin.Common.PlugIns
{
	/// <summary>
	/// Class creates a RibbonTabItem with a Groups specified by the loaded plugin
	/// </summary>
	public class PluginRibbonTab : RibbonTabItem
  {
    #region PublicType
    public delegate void PluginTabChangedHandler(object sender, bool isActive);
		#endregion

		#region Events
		/// <summary>
		/// Occurs when plugin tab is changed, true - active, false- inactive
		/// </summary>
		public event PluginTabChangedHandler PluginTabChanged;
		#endregion

		#region Public methods
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="container"></param>
		public PluginRibbonTab(IUnityContainer container)
		{
			// The tab starts hidden with no header. It becomes visible only when
			// OnVisibleRibbonGroup receives at least one RibbonGroupBox.
			this.Header = string.Empty;

			this.Visibility = Visibility.Collapsed;

			//subscribe OnWsPluginChange to Event
			var eventAggregator = container.Resolve<IEventAggregator>();
			// Subscribed once per instance in the constructor.
			eventAggregator.GetEvent<WsPluginEvent>().Subscribe(OnWsPluginChange);

		}

		/// <summary>
		/// Occurs when the event WsPluginEvent changes the plugin. Sets the header and subscribes to the plugin groups, or hides the tab.
		/// </summary>
		/// <param name="arg">WsPluginEvent arguments, includes plugin change</param>
		public void OnWsPluginChange(WsPluginEventArg arg)
		{
			if (arg.State == WsPluginEventArg.PluginState.Activated)
			{
				// Activation sets the header but not Visibility; the tab appears only once groups
				// arrive.
				if (PluginTabChanged != null) {  PluginTabChanged(this, true); }
				//change header according to plugin
				this.Header = arg.Plugin.Name;

				//subscribe OnVisibleRibbonGroup
				arg.Plugin.OnVisibleRibbonGroup += OnVisibleRibbonGroup;
			}
			else if (arg.State == WsPluginEventArg.PluginState.Deactivated)
			{
				if (PluginTabChanged != null) { PluginTabChanged(this, false); }
				// Detaches so a deactivated plugin no longer rebuilds this tab.
				arg.Plugin.OnVisibleRibbonGroup -= OnVisibleRibbonGroup;

				//hide tab
				this.Visibility = Visibility.Collapsed;
			}
		}

		#endregion

		#region Private methods
		/// <summary>
		/// Occurs when the plugin's OnVisibleRibbonGroup changes. Lists groups in the current tab and hides the tab if the number of groups is 0.
		/// </summary>
		/// <param name="plugin">the value of the current active plugin</param>
		/// <param name="groups">the collection of Groups </param>
		private void OnVisibleRibbonGroup(IPlugIn plugin, IEnumerable<Control> groups)
		{
			// Removal works from a copy, because changing Groups while enumerating it would throw.
			var removeGroups = this.Groups.ToList();
			// Cleared before the groups go, so it never names removed groups.
			this.ReduceOrder = string.Empty;
			foreach (var group in removeGroups)
			{
				this.Groups.Remove(group);

			}

			var reduceOrderNames = new List<string> { };

			//add a new group from plugin
			var count = 0;
			if (groups != null)
			{
				foreach (var group in groups)
				{
          //only groups of type RibbonGroupBox are added
          if (group is RibbonGroupBox)
          {
            //set GroupName
            group.Uid = "PluginGroup" + count;
            // The index counts only accepted RibbonGroupBox items, so other controls leave no
            // gaps.
            group.Name = group.Uid;
            // Each name appears three times in ReduceOrder. For example, two groups give
            // "PluginGroup0,PluginGroup0,PluginGroup0,PluginGroup1,PluginGroup1,PluginGroup1".
            for (var i = 0; i < 3; i++)
            {
              reduceOrderNames.Add(group.Name);
            }
            this.Groups.Add((RibbonGroupBox)group);
            count += 1;
          }
				}
			}

			//if any group exists
			if (count > 0)
			{
				this.Visibility = Visibility.Visible;
				this.ReduceOrder = string.Join(",", reduceOrderNames);

				//Get parent ribbon
				DependencyObject ancestor = this;

				Fluent.Ribbon ribbon = null;
				// Walks up the visual tree to the first Fluent Ribbon. Setting ancestor to null ends
				// the loop.
				while(ancestor != null)
				{
					ancestor = System.Windows.Media.VisualTreeHelper.GetParent(ancestor);
					if (ancestor is Fluent.Ribbon)
					{
						ribbon = ancestor as Fluent.Ribbon;
						ancestor = null;
					}
				}

				// If the tab is not yet under a Ribbon, no tab is selected.
				if (ribbon != null)
				{
					ribbon.SelectedTabItem = this;
				}

			}
			else
			{
				// Null or no RibbonGroupBox in groups hides the tab.
				this.Visibility = Visibility.Collapsed;
			}
			
		}

		
		#endregion
	}
}
