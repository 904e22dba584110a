/*
 * Builds the context menu for a design member in the structural model view. GetItemMenu passes
 * only IDesignMemberInSubStructure items to CreateMemberMenu. That method reads the store state
 * once, resolves a DesignMemberViewModel from the container and assembles a header, an optional
 * label editor and command items. Each command captures that state snapshot and the member, and
 * sends work back through calls on the store or a dispatched action. Which items appear depends on
 * three things: whether the member is the substructure's active design member, whether its loading
 * has load cases, and the material type setting.
 */
using CI.Common.UnitConverters;
using CI.DataModel;
using CI.Resources;
using GALVENO.Services.Common;
using GALVENO.StructModel.Structure;
using GALVENO.StructuralModelPresenterGUI;
using SyneLin.Controls.PropertyGrid;
using SyneLin.WsLibCssService;
using PrideZa.SMember.ViewModels.Structure;
using PrideZa.SMemberStore.Actions;
using PrideZa.SMemberStore.States;
using Prism.Commands;
using Prism.Services.Dialogs;
using Redux;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Telerik.Windows.Controls;
using Unity;

namespace PrideZa.SMember
{
	// Containes the methods of the context menu of the main window of Structural model presenter GUI application.
	class AddinCollection : ContextMenuServiceBase
	{
		/// <summary>
		/// The store, the container and the dialog service are set by the constructor and used when
		/// menus and their commands are built.
		/// </summary>
		IUnityContainer container;
		IStore<SMemberState> store;
		IDialogService dialogService;

		public AddinCollection(IStore<SMemberState> store, IUnityContainer container, IDialogService dialogService)
		{
			this.container = container;
			this.store = store;
			this.dialogService = dialogService;
		}

		/// <summary>
		/// Any other kind of item gets null, so no menu is shown for it.
		/// </summary>
		public override UIElement GetItemMenu(IModelItem item)
		{
			if (item is IDesignMemberInSubStructure mbr)
				return this.CreateMemberMenu(mbr);

			return null;
		}

		private ItemsControl CreateMemberMenu(IDesignMemberInSubStructure designMember)
		{
			ItemsControl menu = new ItemsControl();
			// Resolved each time a menu is built and initialized below with this call's state
			// snapshot.
			DesignMemberViewModel designMemberViewModel = container.Resolve<DesignMemberViewModel>();
			// The state is read only once, and every lambda below captures it, so analysis
			// commands use the analysis type that was set when the menu was built, not when the
			// item is clicked.
			SMemberState state = store.GetState();

			ISubStructure geometrySubStructure = state.Project.SubStructure;
			// A missing substructure or geometry gives false, which hides the member-specific
			// commands.
			bool isActiveMember = geometrySubStructure?.Geometry?.DesignMember.Equals(designMember) ?? false;

			ISubStructure loadingSubStructure = state.Project.SubStructure;
			// Uses the same substructure as above; missing loading counts as having no load cases.
			bool hasLoadCases = loadingSubStructure?.Loading?.LoadCases.Any() ?? false;

			designMemberViewModel.Initialize(state, designMember);

			// The header shows the member's name in bold and cannot take focus.
			TextBlock headerText = new TextBlock();
			Bold headerBold = new Bold(new Run(designMember.DesignMember.Name));
			headerText.Inlines.Add(headerBold);
			headerText.Focusable = false;
			HeaderedItemsControl headerControl = CreateHeader(headerText);
			headerControl.Focusable = false;
			menu.Items.Add(headerControl);

			// The label editor is added only when the view model has a property with the matching
			// name.
			IPropertyGridItem propertyItem = designMemberViewModel.Properties.FirstOrDefault(item => item.Name == "");
			if (propertyItem != null)
				menu.Items.Add(CreateLabelEditor(propertyItem));

			if (isActiveMember)
				menu.Items.Add(CreateMenuItem(CommonRes.ContextMenu_OpenDesignMember, string.Empty, designMember, new DelegateCommand<IDesignMemberInSubStructure>(dm => store.OpenDesignMember(dm)), ""));

			if (hasLoadCases)
			{
				menu.Items.Add(CreateMenuItem(CommonRes.ContextMenu_RunAnalysis, string.Empty, designMember, new DelegateCommand<IDesignMemberInSubStructure>(dm => store.RunAnalysis(dm, state.Settings.Analysis.AnalysisType)), ""));
				menu.Items.Add(CreateMenuItem(CommonRes.ContextMenu_ShowResults, string.Empty, designMember, new DelegateCommand<IDesignMemberInSubStructure>(dm => store.ShowResults(dm, state.Settings.Analysis.AnalysisType)), ""));
			}

			if (isActiveMember)
			{
				// Concrete members get section checks and a rebar command; other materials get
				// member settings instead.
				if (state.Settings.MaterialType == MaterialType.Concrete)
				{
					// The submenu is built only if at least one member is a 1D member with a
					// non-empty span list; otherwise a single check-section item is added.
					if (designMember.DesignMember.Members.Any(HasSpans))
					{
						DesignMemberWrapper memberWrapper = new DesignMemberWrapper(designMember.DesignMember);
						RadMenuItem spansMenuItem = new RadMenuItem();
						spansMenuItem.Header = CommonRes.ContextMenu_CheckSection;
						menu.Items.Add(spansMenuItem);

						GLConverter lengthConverter = new GLConverter();
						// The first submenu entry covers the whole member, from 0 to its length,
						// and passes a null member and span to CheckSection.
						string beginText = Convert.ToString(lengthConverter.Convert(0d, typeof(string), null, Thread.CurrentThread.CurrentCulture));
						string endText = Convert.ToString(lengthConverter.Convert(memberWrapper.Length, typeof(string), null, Thread.CurrentThread.CurrentCulture));
						// The unit text is formatted once and added to every entry label.
						string unitText = Convert.ToString(lengthConverter.Convert(1d, typeof(string), "", Thread.CurrentThread.CurrentCulture));
						spansMenuItem.Items.Add(CreateMenuItem(string.Concat(new[] { beginText, "", endText, "", unitText }), string.Empty, designMember, new DelegateCommand<IDesignMemberInSubStructure>(dm => store.CheckSection(dm, null, null)), ""));

						foreach (IMember1D member in designMember.DesignMember.Members.OfType<IMember1D>())
						{
							if (member.HasSpans)
							{
								IList<ISpan> spans = member.SpanDefinition.Spans;
								for (int spanIndex = 0; spanIndex < spans.Count; spanIndex++)
								{
									// The span is declared inside the loop, so each lambda keeps
									// its own span; the foreach variable member is likewise new on
									// each pass.
									ISpan selectedSpan = spans[spanIndex];
									// Span bounds are scaled by the member length; for example,
									// Begin 0.25 and End 0.5 with Length 8 give 2 and 4 before
									// unit conversion.
									double spanBegin = selectedSpan.Begin * memberWrapper.Length;
									double spanEnd = selectedSpan.End * memberWrapper.Length;
									beginText = Convert.ToString(lengthConverter.Convert(spanBegin, typeof(string), null, Thread.CurrentThread.CurrentCulture));
									endText = Convert.ToString(lengthConverter.Convert(spanEnd, typeof(string), null, Thread.CurrentThread.CurrentCulture));
									spansMenuItem.Items.Add(CreateMenuItem(string.Concat(new[] { beginText, "", endText, "", unitText }), string.Empty, designMember, new DelegateCommand<IDesignMemberInSubStructure>(dm => store.CheckSection(dm, member, selectedSpan)), ""));
								}
							}
						}
					}
					else
					{
						// Holds null when there are no members or the first one is not 1D, and
						// that null is passed on to CheckSection.
						IMember1D member1D = designMember.DesignMember.Members.FirstOrDefault() as IMember1D;
						menu.Items.Add(CreateMenuItem(CommonRes.ContextMenu_CheckSection, string.Empty, designMember, new DelegateCommand<IDesignMemberInSubStructure>(dm => store.CheckSection(dm, member1D, null)), ""));
					}

					menu.Items.Add(CreateMenuItem(CommonRes.ContextMenu_AddGeneralRebar, string.Empty, designMember, new DelegateCommand<IDesignMemberInSubStructure>(dm => AddGeneralRebar(state, dm)), ""));
				}
				else
				{
					menu.Items.Add(CreateMenuItem(CommonRes.ContextMenu_MemberSettings, string.Empty, designMember, new DelegateCommand<IDesignMemberInSubStructure>(dm => store.ShowMemberSettings(dm, dialogService)), ""));
				}
			}

			return menu;
		}

		private void AddGeneralRebar(SMemberState state, IDesignMemberInSubStructure designMember)
		{
			AddGeneralRebar addRebar = PrideZa.SMemberStore.Actions.AddGeneralRebar.Create(state, designMember);
			// Adding the rebar and selecting it are sent together as one composite action, so the
			// new rebar id is selected under the owning design member's id.
			store.Dispatch(new CompositeAction(addRebar.Action, new SelectItem(new SelectedItem(addRebar.RebarId, SelectedItemType.GeneralRebar, designMember.Id))));
		}

		/// <summary>
		/// True only for a 1D member whose HasSpans flag is set and whose span list has at least
		/// one span.
		/// </summary>
		private static bool HasSpans(IModelItem item)
		{
			IMember1D member = item as IMember1D;
			if (member == null)
				return false;

			// The HasSpans flag is checked before SpanDefinition is read.
			if (member.HasSpans)
				return member.SpanDefinition.Spans.Any();

			return false;
		}

		/// <summary>
		/// Shows the property's current value as text in a label that is skipped by Tab, and
		/// ValueEditorFactory builds the editor around it.
		/// </summary>
		private ValueEditorBase CreateLabelEditor(IPropertyGridItem item)
		{
			PropertyGridLabel label = new PropertyGridLabel();
			TextBlock valueText = new TextBlock();
			valueText.Text = Convert.ToString(item.Value);
			label.Content = valueText;
			label.IsTabStop = false;
			return ValueEditorFactory.Create(item, label);
		}
	}
}
