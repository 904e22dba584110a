/*
 * Routes design-tab events for load cases, single loads, combinations and selections to the
 * editor, the drawing setup, the library window and the tree outline. Most handlers pass a lambda
 * to drdEditor.SetServerDesignTemplate, so their editor changes run inside that call. The
 * page-creating handlers share one flow: a pattern id that resolves to an existing page adds the
 * new page directly, and otherwise libraryService.AddObjectToLibraryWin receives a callback that
 * adds the page with the data d it supplies. Right after a page is added, a sub item template
 * keyed by the last page id in Data.values is registered with drawingSetup. Tree outline updates
 * run only when treeService is a DRDTreeService.
 */
using CI.BasicTypes.Extensions;
using DRDModeler.DRDPlugIn._00_Main.Service;
using DRDModeler.DRDPlugIn.Design.Loads.Wrapper;
using DRDModeler.ToolboxImplementation;
using SyneLin.DRDesign;
using SyneLin.WsLib;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using MenuEventArgs = SyneLin.WsBasicTypes.MenuEventArgs;
using Point = CI.BasicTypes.Point;

namespace DRDModeler.DRDPlugIn.Services
{
    public partial class DesignTabService : DRDTabServiceBase<DRDEditorWr, DRDDrawingSetupWr>, IDesignTabService
    {
        /// <summary>
        /// Creates new LoadCase, optionally copied from given pattern.
        /// </summary>
        /// <param name="patternId"> Identifier of LoadCase used as pattern, -1 if none. </param>
        public override void SelectionActive(int patternId)
        {
            // Exceptions raised while the template call runs are reported through
            // MsgBox.HandleException rather than passed to the caller.
            try
            {
                // Declared outside the template call so that both the pattern branch and the
                // library callback can assign the id of the created page.
                int newId = -1;
                // With a pattern, page creation and registration of the drawing sub item run
                // together in one SetServerDesignTemplate call; without one, both run in the
                // library window callback.
                drdEditor.SetServerDesignTemplate(() =>
                {
                    // A patternId of -1 means no pattern. Otherwise ActivePage looks the page up,
                    // and the as cast gives null for anything that is not a CalcCaseDataWr, which
                    // sends creation down the library window branch.
                    CalcCaseDataWr pattern = patternId == -1 ? null : drdEditor.Data.ActivePage(start: patternId) as CalcCaseDataWr;
                    // Takes the id of the last entry in Data.values, so it must run only after a
                    // page has been added. For example, if the new last page has Id 12, the
                    // template is created with the string "12".
                    Action registerSubItem = () =>
                    {
                        Guid typeId = DRDTypeIds.DataLoadCaseItemGuid;
                        int lastId = drdEditor.Data.values.Last().Id;
                        drawingSetup.AddPageSubItem(DRDModeler.ObjectTypes.TemplateFactory.CreateInstanceTemplate(typeId, lastId.ToString()));
                    };
                    if (pattern != null)
                    {
                        // The pattern branch passes null as the library data because no library
                        // window is opened.
                        newId = drdEditor.AddPage(pattern, null);
                        registerSubItem();
                    }
                    else
                    {
                        // Page creation and sub item registration sit in the same callback, so
                        // registration always follows AddPage even if the window answers later.
                        // The pattern passed here is null.
                        libraryService.AddObjectToLibraryWin(DRDesignCmdTypes.CreateLoadCaseCommandGuid, MemoryInfo.ListBuilder(79723), d => { newId = drdEditor.AddPage(pattern, d); registerSubItem(); });
                    }
                });
            }
            catch (Exception ex)
            {
                Entities.Services.MsgBox.HandleException(ex);
            }
        }

        /// <summary>
        /// Activate LoadCases in Graphicscene.
        /// </summary>
        public void ActivateLoadCasesInScene(HashSet<int> idsToActivate)
        {
            // An empty set returns early, so no template call is made and no tree node is touched.
            if (idsToActivate.Count == 0)
                return;
                  
            drdEditor.SetServerDesignTemplate(() => { drdEditor.SelectLoadCaseInGraphicScene(idsToActivate); }) ;       
    

            // Only the first id from the set selects the outline node. HashSet order is not
            // defined, so with several ids any one of them may be chosen.
            if (treeService is DRDTreeService)
            {
                var activatNode = (treeService as DRDTreeService).GetTreeNodeByItemId(idsToActivate.FirstOrDefault());
                // The lookup can return null when no node carries that id, and activation is then
                // skipped.
                if (activatNode != null)
                    (treeService as DRDTreeService).ActivateTreeOutlineNode(activatNode);
            }
        }

        /// <summary>
        /// Deaktivate LoadCases in Graphicscene.
        /// </summary>
        public void DeactivateLoadCasesInScene(HashSet<int> idsToDeactivate)
        {
            if (idsToDeactivate.Count == 0)
                return;

            // Unlike activation, this clears the scene selection only and leaves the tree outline
            // unchanged.
            drdEditor.SetServerDesignTemplate(() => { drdEditor.UnSelectLoadCaseInGraphicScene(idsToDeactivate); });
        }


        /// <summary>
        /// Is triggered when Selected Item changed. What item is currently selected.
        /// </summary>
        public void SelectedIsActivates(bool value)
        {
            try
            {
                drdEditor.SetServerDesignTemplate(() => { drawingSetup.IsSelect = value; });
            }
            catch (Exception ex)
            {
                Entities.Services.MsgBox.HandleException(ex);
            }
        }



        /// <summary>
        /// Is triggered when LoadImpulse - Single Loads obkject is triggered and created.
        /// </summary>
        /// <param name="currentLoadCaseId"> Identifier of LoadCase to which the load is added. </param>
        public void NewLoadSingle(int currentLoadCaseId)
        {
            int newId = -1;
            // Gives null when no load case has that id, and null is then passed on to the command
            // as the owner.
            CalcCaseDataWr selectedItem = drdEditor.Data.values.FirstOrDefault(i => i.Id == currentLoadCaseId);
            // The same ListBuilder argument goes to the library window and to AddMenuItemCommand.
            // The command is created only in the callback, using the data d returned by the
            // window.
            libraryService.AddObjectToLibraryWin(DRDesignCmdTypes.CreatePointLoadCommandGuid, MemoryInfo.ListBuilder(83357), (d) => newId = drdEditor.AddMenuItemCommand(null, selectedItem, DRDesignCmdTypes.CreatePointLoadCommandGuid.ToString(), MemoryInfo.ListBuilder(83357), d));
        }

        /// <summary>
        /// Is triggered when LoadImpulse - Single Loads specified command was finished.
        /// </summary>
        public void FinishedLoadSingles(LoadImpulseDataWr loadImpulseDataWr)
        {
            try
            {
                drdEditor.SetServerDesignTemplate(() =>
                {
                    Guid typeId = loadImpulseDataWr.ActionToken;
                    // CompareTo returning 0 means the guids are equal. A token matching none of
                    // the three command guids falls through, and nothing happens.
                    if (typeId.CompareTo(DRDesignCmdTypes.CreatePointLoadCommandGuid) == 0)
                    {
                        FinishPointLoad();
                    }
                    else if (typeId.CompareTo(DRDesignCmdTypes.CreateLineLoadCommandGuid) == 0)
                    {
                        FinishLineLoad();
                    }
                    else if (typeId.CompareTo(DRDesignCmdTypes.CreateSurfaceLoadCommandGuid) == 0)
                    {
                        // Bit 7 of AspectInd is read as a bool and passed to the surface load
                        // connection window.
                        bool isSelect = loadImpulseDataWr.AspectInd.GetBitInteger(7);
                        OpenSurfaceLoadConectionWindow(isSelect);
                    }
                });
            }
            catch (Exception ex)
            {
                Entities.Services.MsgBox.HandleException(ex);
            }
        }


        public void AddNewServerAndSetPageWindow(int loadImpulseDataId)
        {
            drdEditor.SetServerDesignTemplate(() =>
            {
                // The three steps run in this order within a single template call.
                CheckIfMoreThanTwoLoads(loadImpulseDataId);
                SetPatternCreationWindow(loadImpulseDataId);
                OpenSetServerWindow(loadImpulseDataId);
            });
        }


        public void OpenMemoryQueueWindows(CalcCaseDataWr calcCaseDataWr)
        {
            drdEditor.SetServerDesignTemplate(() =>
            {
                drdEditor.OpenMemoryQueueWindows(calcCaseDataWr);
                drdEditor.OpenStackWindow(calcCaseDataWr);
                drdEditor.OpenObject(calcCaseDataWr);
            });
        }
         /// <summary>
         /// Is triggered when new Combination object is created.
         /// </summary>
        public void AddNewCombinationEvent(int patternId, Guid cmd_Type)
        {
            int newId = -1;
            drdEditor.SetServerDesignTemplate(() =>
            {
                // Resolves the pattern in the same way as SelectionActive, and a null result leads
                // to the library window branch.
                CalcCaseDataWr pattern = patternId == -1 ? null : drdEditor.Data.ActivePage(start: patternId) as CalcCaseDataWr;
                Action registerSubItems = () =>
                {
                    // The ULS/SLS choice and lastId both read the last entry of Data.values, so they
                    // assume the page just added is appended at the end.
                    Guid typeId = CombinationTypeSelection(drdEditor.Data.values.Last()) ? DRDTypeIds.DataULSCombinationItemGuid : DRDTypeIds.DataSLSCombinationItemGuid;
                    int lastId = drdEditor.Data.values.Last().Id;
                    drawingSetup.AddPageSubItem(DRDModeler.ObjectTypes.TemplateFactory.CreateInstanceTemplate(typeId, lastId.ToString()));
                    // newId holds the id returned by the page creation that ran just before.
                    drawingSetup.AddPageSubItemServer(newId);
                };
                if (pattern != null)
                {
                    // With a pattern, the calculation page is created at once, and no library data
                    // is passed.
                    newId = drdEditor.AddCalculationPage(pattern, null);
                    registerSubItems();
                }
                else
                {
                    libraryService.AddObjectToLibraryWin(DRDesignCmdTypes.CreateCombinationCommandGuid,
                        MemoryInfo.ListBuilder(79752),
                        d => { newId = drdEditor.AddCalculationPage(pattern, d); registerSubItems(); });
                }
            });
        }

        /// <summary>
        /// Add loadcase to the create a new drawing.
        /// </summary>
        /// <returns>Info, if drawing has been created. </returns>
        public bool CreateLoadCaseDrawing(object childObject)
        {
            // Any other object type returns false without looking at sub items.
            if (childObject is CalcCaseDataWr)
            {
                var childList = (childObject as CalcCaseDataWr).SubItems;
                foreach (var childs in childList)
                {
                    // A drawing needs a pattern on both the parent case and the child LoadCaseWr.
                    if (childs is LoadCaseWr && (childs as LoadCaseWr).pattern != null && (childObject as CalcCaseDataWr).pattern != null)
                    {
                        var name = (childObject as CalcCaseDataWr).pattern.name;
                        // The key joins the parent pattern name and the child's LoadDataRef1. For
                        // example, name "LC1" with LoadDataRef1 5 gives "LC1 - 5", and the drawing
                        // title uses the child's pattern name instead of the reference.
                        var GUID = name + " - " + (childs as LoadCaseWr).pattern.LoadDataRef1.ToString();
                        (treeService as DRDTreeService).templateCreateNewDrawing.Add(GUID, (childObject as CalcCaseDataWr).pattern as LoadCaseWr);
                        (treeService as DRDTreeService).CreateNewDrawing(GUID, name + " - " + (childs as LoadCaseWr).pattern.name);
                        
                        // Returning inside the loop creates at most one drawing per call, taken
                        // from the first qualifying child.
                        return true;
                    }
                }
            }

            // This is reached when the object is not a CalcCaseDataWr, has no pattern, or none of
            // its children is a LoadCaseWr with a pattern.
            return false;
        }

        public void OpenConnectionSelectionWindow(int loadImpulseDataId)
        {

            // Sets up a connection selection limited to surfaces, tagged with the surface-load
            // connection command token. It is added straight to the page, outside any
            // SetServerDesignTemplate call.
            var selectionTemplate = SyneLin.DRDesign.TemplateFactory.CreateInstanceTemplate(DRDTypeIds.DRDesignConnectionSelectionTemplateItemGuid, new UnitsNetWr());
            ((ConnectionSelectionTemplateWr)selectionTemplate).ActionToken = DRDesignCmdTypes.SurfaceLoadConnectionCommandGuid;
            ((ConnectionSelectionTemplateWr)selectionTemplate).SelectionFilter = (int)DRDesignFilterLists.Surfaces;
            ((ConnectionSelectionTemplateWr)selectionTemplate).SelectionPlane = (int)DRDesignFilterLists.SelectSurface;
            drdEditor.AddPageSubItem(selectionTemplate);


            // Links the selection to the load impulse by its id, and SetCaseCount starts at 0.
            var referenceTemplate = SyneLin.DRDesign.TemplateFactory.CreateInstanceTemplate(DRDTypeIds.LoadCaseReferenceTemplateItemGuid, new UnitsNetWr());
            ((LoadCaseReferenceTemplateWr)referenceTemplate).LoadDataRef = loadImpulseDataId;
            ((LoadCaseReferenceTemplateWr)referenceTemplate).SetCaseCount = 0;
            drdEditor.AddPageSubItem(referenceTemplate);

        }

        
        public void OpenStackWindowSelection(HashSet<int> idsToDeactivate)
        {
            // An empty set returns before any tree items are activated.
            if (idsToDeactivate.Count == 0)
                return;
            
            // The ids in this set are activated in the load case tree, not deactivated.
            drdEditor.ActivateLoadCaseTreeItems(idsToDeactivate);

            if (treeService is DRDTreeService)
            {
                // As in ActivateLoadCasesInScene, only the node for the first id in the set is
                // reactivated.
                var activatNode = (treeService as DRDTreeService).GetTreeNodeByItemId(idsToDeactivate.FirstOrDefault());
                (treeService as DRDTreeService).ReactivateTreeOutlineNode(activatNode);
            }

        }

        public void OpenToolboxSelectionWindow(CalcCaseDataWr loadcase)
        {
            drdEditor.SetServerDesignTemplate(() =>
            {
                // The view is scoped to the load case first, and then the ribbon selections at the
                // chosen descriptor position are removed, both inside one template call.
                drdEditor.ViewScopeLoadCase(loadcase);
                (treeService as DRDTreeService).RemoveRibbonSelectedValues(DRDTreeService.DescriptorPosition.FirstElementOnTheSameLevel);
            });
        }

        public void OpensSelectionWindows(bool value)
        {
            // The flag is passed straight to the editor without a template call or exception
            // handling.
            drdEditor.modeConnectionEditToolbox(value);
        }
    }

    /// <summary>
    /// Holds no state and has only an empty constructor.
    /// </summary>
    public class DxfImportService
    {
        public DxfImportService()
        {

        }
    }
}
