/*
 * Decides which refresh steps the drawing-setup editor view model runs after a property of its
 * main drawing setup changes. MainDrawingSetup_OnChanged first runs one pre-step on every call. It
 * then narrows propName through two nested switches and confirms the exact name with
 * SelectionManager before it acts. Each confirmed name triggers a fixed sequence of calls on the
 * PartitionStack helpers, commonly PageQueuePartitionStack, FormDesignerPartitionStack,
 * QueueOptionsPartitionStack and ActivitySetPartitionStack. UpdateCheckType,
 * RefreshAfterDesignChange and RefreshWithActivity hold the sequences that several names share,
 * and the handler relies on their fixed step order.
 */
using SyneLin.Common;
using SyneLin.Common.PlugIn;
using SyneLin.DRDesign;
using System;
using System.Collections.Generic;
using System.Linq;
using Unity;

namespace DRDModeler.DRDPlugIn
{
    /// <summary>
    /// View model for DRDPlugIn.
    /// </summary>
    public partial class DRDEditorVM : VMControllerMulti<DRDDataContract, DRDDrawingSetupWr, TaskIdent>, IDRDEditorVM
    {
        /// <summary>
        /// Change handler for the main drawing setup. What it does is steered only by propName and,
        /// through UpdateCheckType for one key, by newValue. A change whose name matches no key
        /// still runs the pre-step and the container resolution at the top.
        /// </summary>
        private void MainDrawingSetup_OnChanged(object sender, string propName, Type propType, object oldValue, object newValue)
        {
            // Runs before the name dispatch on every call, even when propName is null. When
            // PaneCollectionPartitionStack.ListBuilder(this) is true, ToolbarTreePartitionStack is
            // set to MainSceneMode.Selected for the member collection. The group 12 'A' branch
            // repeats this test and also handles the false case with MainSceneMode.Task.
            if (PaneCollectionPartitionStack.ListBuilder(this))
            {
                ToolbarTreePartitionStack.ListBuilder(MemoryCollectionPartitionStack.ReplaceMenuItem(this), MainSceneMode.Selected);
            }

            // The Unity container resolution runs on every call, before the null test on propName,
            // whichever property changed.
            var mainArea = DialogTypePartitionStack.ListBuilder(this).Resolve<IUrService>();

            // With a null propName all dispatch is skipped, so only the pre-step and the
            // resolution above have run.
            if (propName != null)
            {
                // The outer switch groups names by an integer computed from propName. Each group's
                // inner switch then narrows further on a character obtained from propName with a
                // group-specific number. Neither switch decides on its own: every branch still
                // compares propName with a key from MemoryInfo.ListBuilder through
                // SelectionManager, and only a match runs the steps. A name that fits no group, no
                // character or no key leaves the handler with no further effect.
                switch (ActionOptions.ReplaceMenuItem(propName))
                {
                    // Group 13 reads its character with 4 and has four candidates: 'I', 'M', 'S'
                    // and 'c'.
                    case 13:
                        switch (ActivityService.ListBuilder(propName, 4))
                        {
                            case 'I':
                                // This key refreshes only PageQueuePartitionStack, the lightest
                                // reaction here and the single step of many branches below.
                                if (SelectionManager.ListBuilder(propName, MemoryInfo.ListBuilder(62039)))
                                {
                                    PageQueuePartitionStack.ListBuilder(this);
                                }
                                break;
                            // Key 65446 records activity 68998, not its own key, before the
                            // refresh steps.
                            case 'M':
                                if (SelectionManager.ListBuilder(propName, MemoryInfo.ListBuilder(65446)))
                                {
                                    // These four calls are exactly the sequence
                                    // RefreshWithActivity(68998) performs, written inline: record
                                    // the activity, then run PageQueue, FormDesigner and
                                    // ReferenceAttribute.
                                    ActivitySetPartitionStack.ListBuilder(this, MemoryInfo.ListBuilder(68998));
                                    PageQueuePartitionStack.ListBuilder(this);
                                    FormDesignerPartitionStack.ListBuilder(this);
                                    ReferenceAttributePartitionStack.ListBuilder(this);
                                }
                                break;
                            case 'S':
                                if (SelectionManager.ListBuilder(propName, MemoryInfo.ListBuilder(65419)))
                                {
                                    // XmlFileListPartitionStack receives myPluginOwner rather than
                                    // this, while the two refresh calls after it act on this view
                                    // model.
                                    XmlFileListPartitionStack.ListBuilder(myPluginOwner);
                                    PageQueuePartitionStack.ListBuilder(this);
                                    FormDesignerPartitionStack.ListBuilder(this);
                                }
                                break;
                            // The lowercase 'c' is a different case from uppercase characters. The
                            // switch compares characters exactly.
                            case 'c':
                                if (SelectionManager.ListBuilder(propName, MemoryInfo.ListBuilder(52942)))
                                {
                                    // The value of GroupStreamPartitionStack.ReplaceMenuItem(this)
                                    // is fetched twice, going first to EditorStackPartitionStack
                                    // and then to DiskSerializerPartitionStack. UpdateCheckType
                                    // also calls DiskSerializerPartitionStack on this value, after
                                    // its ClientToken write.
                                    EditorStackPartitionStack.ReplaceMenuItem(GroupStreamPartitionStack.ReplaceMenuItem(this));
                                    DiskSerializerPartitionStack.ListBuilder(GroupStreamPartitionStack.ReplaceMenuItem(this));
                                    // EditorPartitionStack.ListBuilder on the member collection is
                                    // the same expression UpdateCheckType reads as its
                                    // CheckTypeTable, so DeviceTypePartitionStack receives the
                                    // current check type.
                                    DeviceTypePartitionStack.ListBuilder(this, EditorPartitionStack.ListBuilder(MemoryCollectionPartitionStack.ReplaceMenuItem(this)));
                                    PageQueuePartitionStack.ListBuilder(this);
                                    FormDesignerPartitionStack.ListBuilder(this);
                                }
                                break;
                        }
                        break;
                    // Group 15 reads its character with 0. 'A' leads to UpdateCheckType and 'D' to
                    // the PageQueue and FormDesigner pair.
                    case 15:
                        switch (ActivityService.ListBuilder(propName, 0))
                        {
                            case 'A':
                                if (SelectionManager.ListBuilder(propName, MemoryInfo.ListBuilder(65473)))
                                {
                                    // The key matched here is 65473, which is the key
                                    // UpdateCheckType tests first. Its ClientToken write therefore
                                    // runs, and newValue is unboxed as an int there.
                                    UpdateCheckType(propName, newValue);
                                }
                                break;
                            case 'D':
                                if (SelectionManager.ListBuilder(propName, MemoryInfo.ListBuilder(65504)))
                                {
                                    PageQueuePartitionStack.ListBuilder(this);
                                    FormDesignerPartitionStack.ListBuilder(this);
                                }
                                break;
                        }
                        break;
                    // Group 21 reads its character with 6 and has eight candidate characters. Two
                    // of them, 'D' and 't', test a second key when the first one fails.
                    case 21:
                        switch (ActivityService.ListBuilder(propName, 6))
                        {
                            case 'D':
                                // Under 'D' two keys can match. 65578 runs
                                // FormDesignerPartitionStack alone, and 65621 runs
                                // PageQueuePartitionStack before it. The tests are exclusive, so
                                // at most one of the two sequences runs.
                                if (SelectionManager.ListBuilder(propName, MemoryInfo.ListBuilder(65578)))
                                {
                                    FormDesignerPartitionStack.ListBuilder(this);
                                }
                                else if (SelectionManager.ListBuilder(propName, MemoryInfo.ListBuilder(65621)))
                                {
                                    PageQueuePartitionStack.ListBuilder(this);
                                    FormDesignerPartitionStack.ListBuilder(this);
                                }
                                break;
                            case 'I':
                                // Key 65535 is not 65473, so inside UpdateCheckType the
                                // ClientToken write and the newValue cast are skipped, and a
                                // BeamBeam check type gets no PageQueue refresh. The scene action,
                                // the other check types and the final ReferenceAttribute step
                                // still apply.
                                if (SelectionManager.ListBuilder(propName, MemoryInfo.ListBuilder(65535)))
                                {
                                    UpdateCheckType(propName, newValue);
                                }
                                break;
                            case 'R':
                                if (SelectionManager.ListBuilder(propName, MemoryInfo.ListBuilder(65793)))
                                {
                                    PageQueuePartitionStack.ListBuilder(this);
                                }
                                break;
                            case 'c':
                                // The activity recorded below uses 65836, the key just matched,
                                // and is recorded before the service call.
                                if (SelectionManager.ListBuilder(propName, MemoryInfo.ListBuilder(65836)))
                                {
                                    ActivitySetPartitionStack.ListBuilder(this, MemoryInfo.ListBuilder(65836));
                                    // This passes the service, a value taken from the Velsadex
                                    // control and a value from the member collection together. It
                                    // is the same sequence as in the single-name group further
                                    // down, but with a different activity key.
                                    MenuSerializerPartitionStack.ListBuilder(myService, DriveTree.ReplaceMenuItem(myVelsadexControl), AssistantInfoPartitionStack.ListBuilder(MemoryCollectionPartitionStack.ReplaceMenuItem(this)));
                                }
                                break;
                            case 'g':
                                if (SelectionManager.ListBuilder(propName, MemoryInfo.ListBuilder(65707)))
                                {
                                    PageQueuePartitionStack.ListBuilder(this);
                                }
                                break;
                            case 'n':
                                if (SelectionManager.ListBuilder(propName, MemoryInfo.ListBuilder(65664)))
                                {
                                    PageQueuePartitionStack.ListBuilder(this);
                                    // StubSerializerPartitionStack.ReplaceMenuItem with false
                                    // follows the PageQueue refresh here. Inside
                                    // RefreshAfterDesignChange the same call comes before that
                                    // refresh instead.
                                    StubSerializerPartitionStack.ReplaceMenuItem(this, false);
                                }
                                break;
                            // 'R', 'g' and 'r' each refresh PageQueue alone for three distinct
                            // keys. Because case matters, 'R' and 'r' are separate branches.
                            case 'r':
                                if (SelectionManager.ListBuilder(propName, MemoryInfo.ListBuilder(65750)))
                                {
                                    PageQueuePartitionStack.ListBuilder(this);
                                }
                                break;
                            case 't':
                                // Two keys share 't'. 65879 gives a PageQueue refresh only, and
                                // 62140 runs RefreshAfterDesignChange. For example, a group-21
                                // name whose character is 't' and which equals the 62140 key fails
                                // the first test, passes the second, and ends with activity 66000
                                // recorded.
                                if (SelectionManager.ListBuilder(propName, MemoryInfo.ListBuilder(65879)))
                                {
                                    PageQueuePartitionStack.ListBuilder(this);
                                }
                                else if (SelectionManager.ListBuilder(propName, MemoryInfo.ListBuilder(62140)))
                                {
                                    RefreshAfterDesignChange();
                                }
                                break;
                        }
                        break;
                    // Group 19 reads its character with 7.
                    case 19:
                        switch (ActivityService.ListBuilder(propName, 7))
                        {
                            case 'R':
                                if (SelectionManager.ListBuilder(propName, MemoryInfo.ListBuilder(65922)))
                                {
                                    PageQueuePartitionStack.ListBuilder(this);
                                }
                                break;
                            case 'd':
                                if (SelectionManager.ListBuilder(propName, MemoryInfo.ListBuilder(65961)))
                                {
                                    PageQueuePartitionStack.ListBuilder(this);
                                }
                                break;
                            case 'e':
                                // Key 66000 is also the activity that RefreshAfterDesignChange
                                // records, so for this name the recorded activity equals the
                                // matched key. The helper's other callers record 66000 as well.
                                if (SelectionManager.ListBuilder(propName, MemoryInfo.ListBuilder(66000)))
                                {
                                    RefreshAfterDesignChange();
                                }
                                break;
                            case 'h':
                                // 'h' and 'o' use different keys but share
                                // RefreshWithActivity(68998), so either name records activity
                                // 68998.
                                if (SelectionManager.ListBuilder(propName, MemoryInfo.ListBuilder(66039)))
                                {
                                    RefreshWithActivity(68998);
                                }
                                break;
                            case 'o':
                                if (SelectionManager.ListBuilder(propName, MemoryInfo.ListBuilder(66078)))
                                {
                                    RefreshWithActivity(68998);
                                }
                                break;
                            case 'r':
                                // Unlike RefreshWithActivity, this branch records its activity
                                // last, after the PageQueue and FormDesigner refreshes, uses its
                                // own key 62101, and has no ReferenceAttribute step.
                                if (SelectionManager.ListBuilder(propName, MemoryInfo.ListBuilder(62101)))
                                {
                                    PageQueuePartitionStack.ListBuilder(this);
                                    FormDesignerPartitionStack.ListBuilder(this);
                                    ActivitySetPartitionStack.ListBuilder(this, MemoryInfo.ListBuilder(62101));
                                }
                                break;
                            case 't':
                                // Key 52903 leads to UpdateCheckType. As with 65535, the steps
                                // inside it that depend on key 65473 do not run.
                                if (SelectionManager.ListBuilder(propName, MemoryInfo.ListBuilder(52903)))
                                {
                                    UpdateCheckType(propName, newValue);
                                }
                                break;
                        }
                        break;
                    // Group 25 reads its character with 3.
                    case 25:
                        switch (ActivityService.ListBuilder(propName, 3))
                        {
                            case 'c':
                                // 'c' matches key 66219 but records activity 68248. The activity
                                // passed to RefreshWithActivity is chosen per branch and need not
                                // equal the key tested.
                                if (SelectionManager.ListBuilder(propName, MemoryInfo.ListBuilder(66219)))
                                {
                                    RefreshWithActivity(68248);
                                }
                                break;
                            case 'l':
                                if (SelectionManager.ListBuilder(propName, MemoryInfo.ListBuilder(66270)))
                                {
                                    RefreshWithActivity(68998);
                                }
                                break;
                            case 'r':
                                if (SelectionManager.ListBuilder(propName, MemoryInfo.ListBuilder(66117)))
                                {
                                    // The result of ImageResolverPartitionStack.ListBuilder(this)
                                    // is cast with as, so it has to be a
                                    // List<CurrentExtremCaseSource> for the search on the next
                                    // line. Any other type yields null.
                                    var currentCases = ImageResolverPartitionStack.ListBuilder(this) as List<CurrentExtremCaseSource>;
                                    // FirstOrDefault picks the earliest entry, in list order,
                                    // whose LinePartitionStack value equals the member
                                    // collection's current ControlProvider value. If the list is
                                    // empty or no entry is equal, ServerLayoutPartitionStack
                                    // receives null.
                                    ServerLayoutPartitionStack.ListBuilder(this, currentCases.FirstOrDefault(cec => LinePartitionStack.ListBuilder(cec) == ControlProviderPartitionStack.ListBuilder(MemoryCollectionPartitionStack.ReplaceMenuItem(this))));
                                    // The PageQueue refresh and the StubSerializer call with false
                                    // run only after ServerLayoutPartitionStack has been given the
                                    // chosen entry.
                                    PageQueuePartitionStack.ListBuilder(this);
                                    StubSerializerPartitionStack.ReplaceMenuItem(this, false);
                                }
                                break;
                            case 'w':
                                if (SelectionManager.ListBuilder(propName, MemoryInfo.ListBuilder(66168)))
                                {
                                    PageQueuePartitionStack.ListBuilder(this);
                                    // Activity 69084 is recorded after the refresh; it differs
                                    // from the tested key 66168.
                                    ActivitySetPartitionStack.ListBuilder(this, MemoryInfo.ListBuilder(69084));
                                }
                                break;
                        }
                        break;
                    // Group 20 reads its character with 1.
                    case 20:
                        switch (ActivityService.ListBuilder(propName, 1))
                        {
                            case 'c':
                                if (SelectionManager.ListBuilder(propName, MemoryInfo.ListBuilder(66321)))
                                {
                                    // The first key under 'c' passes the member collection's
                                    // GroupStackPartitionStack value to ToolbarSetPartitionStack
                                    // before the PageQueue and FormDesigner refreshes.
                                    ToolbarSetPartitionStack.ListBuilder(this, GroupStackPartitionStack.ListBuilder(MemoryCollectionPartitionStack.ReplaceMenuItem(this)));
                                    PageQueuePartitionStack.ListBuilder(this);
                                    FormDesignerPartitionStack.ListBuilder(this);
                                }
                                else if (SelectionManager.ListBuilder(propName, MemoryInfo.ListBuilder(66362)))
                                {
                                    // The second key calls DeploymentFactoryPartitionStack with
                                    // the LinePartitionStack value of
                                    // PartitionLayoutPartitionStack.ListBuilder(this) and null,
                                    // then refreshes and records activity 66362, the key it
                                    // matched. Group 23 'A' repeats these three calls for key
                                    // 67774 but still records 66362.
                                    DeploymentFactoryPartitionStack.ListBuilder(this, LinePartitionStack.ListBuilder(PartitionLayoutPartitionStack.ListBuilder(this)), null);
                                    PageQueuePartitionStack.ListBuilder(this);
                                    ActivitySetPartitionStack.ListBuilder(this, MemoryInfo.ListBuilder(66362));
                                }
                                break;
                            case 'e':
                                if (SelectionManager.ListBuilder(propName, MemoryInfo.ListBuilder(66444)))
                                {
                                    // 'e' and 'r' run the same RefreshWithActivity(68248) for
                                    // different keys.
                                    RefreshWithActivity(68248);
                                }
                                break;
                            case 'i':
                                if (SelectionManager.ListBuilder(propName, MemoryInfo.ListBuilder(66403)))
                                {
                                    PageQueuePartitionStack.ListBuilder(this);
                                }
                                break;
                            case 'o':
                                if (SelectionManager.ListBuilder(propName, MemoryInfo.ListBuilder(66526)))
                                {
                                    // Activity 66526 is recorded before the PageQueue refresh.
                                    // Group 25 'w' and group 18 'R' use the reverse order.
                                    ActivitySetPartitionStack.ListBuilder(this, MemoryInfo.ListBuilder(66526));
                                    PageQueuePartitionStack.ListBuilder(this);
                                }
                                break;
                            case 'r':
                                if (SelectionManager.ListBuilder(propName, MemoryInfo.ListBuilder(66485)))
                                {
                                    RefreshWithActivity(68248);
                                }
                                break;
                        }
                        break;
                    // Group 30 reads its character with 0, and each of its two branches runs a
                    // single step.
                    case 30:
                        switch (ActivityService.ListBuilder(propName, 0))
                        {
                            case 'A':
                                if (SelectionManager.ListBuilder(propName, MemoryInfo.ListBuilder(66567)))
                                {
                                    FormDesignerPartitionStack.ListBuilder(this);
                                }
                                break;
                            case 'N':
                                if (SelectionManager.ListBuilder(propName, MemoryInfo.ListBuilder(66628)))
                                {
                                    // As in group 13 'S', this call goes to myPluginOwner, not to
                                    // this view model.
                                    XmlFileListPartitionStack.ListBuilder(myPluginOwner);
                                }
                                break;
                        }
                        break;
                    // Group 18 reads its character with 4 and has nine candidate characters, the
                    // largest group here. Every one of its branches refreshes
                    // PageQueuePartitionStack, and some add QueueOptions, StubSerializer,
                    // FormDesigner or an activity.
                    case 18:
                        switch (ActivityService.ListBuilder(propName, 4))
                        {
                            case 'D':
                                if (SelectionManager.ListBuilder(propName, MemoryInfo.ListBuilder(61886)))
                                {
                                    PageQueuePartitionStack.ListBuilder(this);
                                }
                                break;
                            case 'M':
                                if (SelectionManager.ListBuilder(propName, MemoryInfo.ListBuilder(66948)))
                                {
                                    PageQueuePartitionStack.ListBuilder(this);
                                    // Wherever QueueOptionsPartitionStack and
                                    // PageQueuePartitionStack both run in this handler,
                                    // QueueOptions comes after PageQueue.
                                    QueueOptionsPartitionStack.ListBuilder(this);
                                }
                                break;
                            case 'R':
                                if (SelectionManager.ListBuilder(propName, MemoryInfo.ListBuilder(66837)))
                                {
                                    PageQueuePartitionStack.ListBuilder(this);
                                    // Activity 66837, the matched key, is recorded after the
                                    // refresh.
                                    ActivitySetPartitionStack.ListBuilder(this, MemoryInfo.ListBuilder(66837));
                                }
                                break;
                            case 'S':
                                if (SelectionManager.ListBuilder(propName, MemoryInfo.ListBuilder(66726)))
                                {
                                    PageQueuePartitionStack.ListBuilder(this);
                                }
                                break;
                            case 'a':
                                if (SelectionManager.ListBuilder(propName, MemoryInfo.ListBuilder(66800)))
                                {
                                    PageQueuePartitionStack.ListBuilder(this);
                                }
                                break;
                            case 'e':
                                if (SelectionManager.ListBuilder(propName, MemoryInfo.ListBuilder(66911)))
                                {
                                    PageQueuePartitionStack.ListBuilder(this);
                                }
                                break;
                            case 'l':
                                // Two keys share 'l'. 61849 refreshes PageQueue only, and 66763
                                // adds FormDesigner.
                                if (SelectionManager.ListBuilder(propName, MemoryInfo.ListBuilder(61849)))
                                {
                                    PageQueuePartitionStack.ListBuilder(this);
                                }
                                else if (SelectionManager.ListBuilder(propName, MemoryInfo.ListBuilder(66763)))
                                {
                                    PageQueuePartitionStack.ListBuilder(this);
                                    FormDesignerPartitionStack.ListBuilder(this);
                                }
                                break;
                            case 'n':
                                if (SelectionManager.ListBuilder(propName, MemoryInfo.ListBuilder(66874)))
                                {
                                    PageQueuePartitionStack.ListBuilder(this);
                                }
                                break;
                            case 't':
                                if (SelectionManager.ListBuilder(propName, MemoryInfo.ListBuilder(66689)))
                                {
                                    // Key 66689 runs PageQueue, StubSerializer with false and
                                    // QueueOptions, the same three steps group 17 'n' runs for its
                                    // own key.
                                    PageQueuePartitionStack.ListBuilder(this);
                                    StubSerializerPartitionStack.ReplaceMenuItem(this, false);
                                    QueueOptionsPartitionStack.ListBuilder(this);
                                }
                                break;
                        }
                        break;
                    // Group 17 reads its character with 7.
                    case 17:
                        switch (ActivityService.ListBuilder(propName, 7))
                        {
                            case 'R':
                                if (SelectionManager.ListBuilder(propName, MemoryInfo.ListBuilder(62066)))
                                {
                                    // Through RefreshAfterDesignChange this records activity
                                    // 66000, although the matched key is 62066.
                                    RefreshAfterDesignChange();
                                }
                                break;
                            case 'c':
                                if (SelectionManager.ListBuilder(propName, MemoryInfo.ListBuilder(67020)))
                                {
                                    PageQueuePartitionStack.ListBuilder(this);
                                    FormDesignerPartitionStack.ListBuilder(this);
                                }
                                break;
                            case 'e':
                                if (SelectionManager.ListBuilder(propName, MemoryInfo.ListBuilder(67090)))
                                {
                                    // Key 67090 records activity 51430, the same activity group 28
                                    // 'R' records for its key 51430.
                                    RefreshWithActivity(51430);
                                }
                                break;
                            case 'h':
                                if (SelectionManager.ListBuilder(propName, MemoryInfo.ListBuilder(67055)))
                                {
                                    RefreshWithActivity(68998);
                                }
                                break;
                            case 'n':
                                if (SelectionManager.ListBuilder(propName, MemoryInfo.ListBuilder(66985)))
                                {
                                    PageQueuePartitionStack.ListBuilder(this);
                                    StubSerializerPartitionStack.ReplaceMenuItem(this, false);
                                    QueueOptionsPartitionStack.ListBuilder(this);
                                }
                                break;
                            case 's':
                                if (SelectionManager.ListBuilder(propName, MemoryInfo.ListBuilder(67125)))
                                {
                                    PageQueuePartitionStack.ListBuilder(this);
                                    QueueOptionsPartitionStack.ListBuilder(this);
                                }
                                break;
                        }
                        break;
                    // Group 12 reads its character with 0.
                    case 12:
                        switch (ActivityService.ListBuilder(propName, 0))
                        {
                            case 'A':
                                // This branch has the longest sequence in the handler and is the
                                // only place the handler branches on TaskIdent, the scene mode and
                                // the transparency value.
                                if (SelectionManager.ListBuilder(propName, MemoryInfo.ListBuilder(25717)))
                                {
                                    // Two activities frame the PageQueue refresh: 69151 is
                                    // recorded before it and 69164 after it.
                                    ActivitySetPartitionStack.ListBuilder(this, MemoryInfo.ListBuilder(69151));
                                    PageQueuePartitionStack.ListBuilder(this);
                                    ActivitySetPartitionStack.ListBuilder(this, MemoryInfo.ListBuilder(69164));
                                    // For Archive and ResearchUnit the tree mode is applied again:
                                    // Selected when PaneCollectionPartitionStack.ListBuilder(this)
                                    // is true, Task otherwise. The pre-step at the top only ever
                                    // sets Selected. The TaskIdent value is fetched anew for each
                                    // comparison.
                                    if (DirectoryDesignerPartitionStack.ListBuilder(MemoryCollectionPartitionStack.ReplaceMenuItem(this)) == TaskIdent.Archive ||
                                        DirectoryDesignerPartitionStack.ListBuilder(MemoryCollectionPartitionStack.ReplaceMenuItem(this)) == TaskIdent.ResearchUnit)
                                    {
                                        if (PaneCollectionPartitionStack.ListBuilder(this))
                                        {
                                            ToolbarTreePartitionStack.ListBuilder(MemoryCollectionPartitionStack.ReplaceMenuItem(this), MainSceneMode.Selected);
                                        }
                                        else
                                        {
                                            ToolbarTreePartitionStack.ListBuilder(MemoryCollectionPartitionStack.ReplaceMenuItem(this), MainSceneMode.Task);
                                        }
                                    }
                                    // GroupLayoutPartitionStack runs for CaseCase, Archive or
                                    // ResearchUnit. Archive and ResearchUnit therefore get both
                                    // the tree mode and this step, while CaseCase gets only this
                                    // step.
                                    if (DirectoryDesignerPartitionStack.ListBuilder(MemoryCollectionPartitionStack.ReplaceMenuItem(this)) == TaskIdent.CaseCase ||
                                        DirectoryDesignerPartitionStack.ListBuilder(MemoryCollectionPartitionStack.ReplaceMenuItem(this)) == TaskIdent.Archive ||
                                        DirectoryDesignerPartitionStack.ListBuilder(MemoryCollectionPartitionStack.ReplaceMenuItem(this)) == TaskIdent.ResearchUnit)
                                    {
                                        GroupLayoutPartitionStack.ListBuilder(this);
                                    }
                                    // withDocumentActive is true when the scene mode is anything
                                    // but Task. In Task mode it is true only when the drawing type
                                    // is MasterModel and the task is InternalSizeDesignSection.
                                    // For example, Task mode with MasterModel and Archive gives
                                    // false, and Task mode with MasterModel and
                                    // InternalSizeDesignSection gives true.
                                    bool withDocumentActive = CommandInfoPartitionStack.ListBuilder(MemoryCollectionPartitionStack.ReplaceMenuItem(this)) != MainSceneMode.Task ||
                                                              (ActivityTreePartitionStack.ListBuilder(ActivityContextPartitionStack.ListBuilder(this)) == DRDType.MasterModel &&
                                                               DirectoryDesignerPartitionStack.ListBuilder(MemoryCollectionPartitionStack.ReplaceMenuItem(this)) == TaskIdent.InternalSizeDesignSection);
                                    // IconLoaderPartitionStack is given IsInSetupMode only when
                                    // the current value is Design and withDocumentActive is false.
                                    // Any other value, or an active document, leaves it untouched.
                                    if (AspectLayoutPartitionStack.ListBuilder(this) == eDRDesignTransparency.Design && !withDocumentActive)
                                    {
                                        IconLoaderPartitionStack.ListBuilder(this, eDRDesignTransparency.IsInSetupMode);
                                    }
                                    // After the state checks, activity 69203 is recorded, and then
                                    // EmulatorPartitionStack and QueueOptions run last.
                                    ActivitySetPartitionStack.ListBuilder(this, MemoryInfo.ListBuilder(69203));
                                    EmulatorPartitionStack.ListBuilder(this);
                                    QueueOptionsPartitionStack.ListBuilder(this);
                                }
                                break;
                            // 'O' and 'S' each pair the PageQueue refresh with one follow-up:
                            // QueueOptions for 'O' and StubSerializer with false for 'S'.
                            case 'O':
                                if (SelectionManager.ListBuilder(propName, MemoryInfo.ListBuilder(67185)))
                                {
                                    PageQueuePartitionStack.ListBuilder(this);
                                    QueueOptionsPartitionStack.ListBuilder(this);
                                }
                                break;
                            case 'S':
                                if (SelectionManager.ListBuilder(propName, MemoryInfo.ListBuilder(67160)))
                                {
                                    PageQueuePartitionStack.ListBuilder(this);
                                    StubSerializerPartitionStack.ReplaceMenuItem(this, false);
                                }
                                break;
                            // 'T' records its matched key 64367 as the activity, after the
                            // refresh.
                            case 'T':
                                if (SelectionManager.ListBuilder(propName, MemoryInfo.ListBuilder(64367)))
                                {
                                    PageQueuePartitionStack.ListBuilder(this);
                                    ActivitySetPartitionStack.ListBuilder(this, MemoryInfo.ListBuilder(64367));
                                }
                                break;
                        }
                        break;
                    // Group 24 reads its character with 4.
                    case 24:
                        switch (ActivityService.ListBuilder(propName, 4))
                        {
                            case 'B':
                                if (SelectionManager.ListBuilder(propName, MemoryInfo.ListBuilder(67210)))
                                {
                                    PageQueuePartitionStack.ListBuilder(this);
                                }
                                break;
                            case 'M':
                                if (SelectionManager.ListBuilder(propName, MemoryInfo.ListBuilder(67406)))
                                {
                                    // 'M' matches key 67406 but records activity 68998.
                                    RefreshWithActivity(68998);
                                }
                                break;
                            case 'a':
                                if (SelectionManager.ListBuilder(propName, MemoryInfo.ListBuilder(67259)))
                                {
                                    PageQueuePartitionStack.ListBuilder(this);
                                    FormDesignerPartitionStack.ListBuilder(this);
                                }
                                break;
                            // 'a' and 'f' run the same PageQueue and FormDesigner pair for
                            // different keys.
                            case 'f':
                                if (SelectionManager.ListBuilder(propName, MemoryInfo.ListBuilder(67308)))
                                {
                                    PageQueuePartitionStack.ListBuilder(this);
                                    FormDesignerPartitionStack.ListBuilder(this);
                                }
                                break;
                            case 'r':
                                if (SelectionManager.ListBuilder(propName, MemoryInfo.ListBuilder(67357)))
                                {
                                    RefreshAfterDesignChange();
                                }
                                break;
                        }
                        break;
                    // Group 22 reads its character with 0.
                    case 22:
                        switch (ActivityService.ListBuilder(propName, 0))
                        {
                            case 'A':
                                if (SelectionManager.ListBuilder(propName, MemoryInfo.ListBuilder(67635)))
                                {
                                    PageQueuePartitionStack.ListBuilder(this);
                                    QueueOptionsPartitionStack.ListBuilder(this);
                                }
                                break;
                            case 'C':
                                if (SelectionManager.ListBuilder(propName, MemoryInfo.ListBuilder(67455)))
                                {
                                    PageQueuePartitionStack.ListBuilder(this);
                                }
                                break;
                            case 'D':
                                if (SelectionManager.ListBuilder(propName, MemoryInfo.ListBuilder(67500)))
                                {
                                    RefreshWithActivity(68998);
                                }
                                break;
                            case 'L':
                                if (SelectionManager.ListBuilder(propName, MemoryInfo.ListBuilder(51806)))
                                {
                                    PageQueuePartitionStack.ListBuilder(this);
                                }
                                break;
                            case 'N':
                                if (SelectionManager.ListBuilder(propName, MemoryInfo.ListBuilder(67545)))
                                {
                                    PageQueuePartitionStack.ListBuilder(this);
                                    // ReferenceAttributePartitionStack follows PageQueue here with
                                    // no FormDesigner step between them, unlike the
                                    // RefreshWithActivity sequence.
                                    ReferenceAttributePartitionStack.ListBuilder(this);
                                }
                                break;
                            case 'R':
                                if (SelectionManager.ListBuilder(propName, MemoryInfo.ListBuilder(67590)))
                                {
                                    PageQueuePartitionStack.ListBuilder(this);
                                }
                                break;
                        }
                        break;
                    // Group 23 reads its character with 0.
                    case 23:
                        switch (ActivityService.ListBuilder(propName, 0))
                        {
                            case 'A':
                                if (SelectionManager.ListBuilder(propName, MemoryInfo.ListBuilder(67774)))
                                {
                                    // These are the same DeploymentFactory call, PageQueue refresh
                                    // and activity 66362 as the second key under group 20 'c',
                                    // reached here through key 67774.
                                    bool initBeamLayout = DeploymentFactoryPartitionStack.ListBuilder(this, LinePartitionStack.ListBuilder(PartitionLayoutPartitionStack.ListBuilder(this)), null);
                                    PageQueuePartitionStack.ListBuilder(this);
                                    ActivitySetPartitionStack.ListBuilder(this, MemoryInfo.ListBuilder(66362));
                                }
                                break;
                            case 'C':
                                if (SelectionManager.ListBuilder(propName, MemoryInfo.ListBuilder(67727)))
                                {
                                    PageQueuePartitionStack.ListBuilder(this);
                                    FormDesignerPartitionStack.ListBuilder(this);
                                }
                                break;
                            case 'D':
                                if (SelectionManager.ListBuilder(propName, MemoryInfo.ListBuilder(67821)))
                                {
                                    PageQueuePartitionStack.ListBuilder(this);
                                    QueueOptionsPartitionStack.ListBuilder(this);
                                }
                                break;
                            case 'S':
                                if (SelectionManager.ListBuilder(propName, MemoryInfo.ListBuilder(67680)))
                                {
                                    PageQueuePartitionStack.ListBuilder(this);
                                }
                                break;
                        }
                        break;
                    // Group 11 reads its character with 8; its 'C' and 'L' branches refresh
                    // PageQueue only.
                    case 11:
                        switch (ActivityService.ListBuilder(propName, 8))
                        {
                            case 'C':
                                if (SelectionManager.ListBuilder(propName, MemoryInfo.ListBuilder(61946)))
                                {
                                    PageQueuePartitionStack.ListBuilder(this);
                                }
                                break;
                            case 'L':
                                if (SelectionManager.ListBuilder(propName, MemoryInfo.ListBuilder(61923)))
                                {
                                    PageQueuePartitionStack.ListBuilder(this);
                                }
                                break;
                            case 'y':
                                if (SelectionManager.ListBuilder(propName, MemoryInfo.ListBuilder(67868)))
                                {
                                    RefreshWithActivity(68998);
                                }
                                break;
                        }
                        break;
                    // Group 16 reads its character with 6.
                    case 16:
                        switch (ActivityService.ListBuilder(propName, 6))
                        {
                            case 'A':
                                if (SelectionManager.ListBuilder(propName, MemoryInfo.ListBuilder(67957)))
                                {
                                    PageQueuePartitionStack.ListBuilder(this);
                                }
                                break;
                            case 'C':
                                if (SelectionManager.ListBuilder(propName, MemoryInfo.ListBuilder(67990)))
                                {
                                    PageQueuePartitionStack.ListBuilder(this);
                                    QueueOptionsPartitionStack.ListBuilder(this);
                                }
                                break;
                            case 'I':
                                if (SelectionManager.ListBuilder(propName, MemoryInfo.ListBuilder(67891)))
                                {
                                    // After the DeploymentFactory call,
                                    // StubSerializerPartitionStack with false runs only when the
                                    // ControlProvider value is StaticAccLoadCase, and any other
                                    // value skips it. Activity 69242, the PageQueue refresh and
                                    // QueueOptions follow in either case.
                                    bool initBeamOption = DeploymentFactoryPartitionStack.ListBuilder(this, LinePartitionStack.ListBuilder(PartitionLayoutPartitionStack.ListBuilder(this)), null);
                                    if (ControlProviderPartitionStack.ListBuilder(MemoryCollectionPartitionStack.ReplaceMenuItem(this)) == CaseCaseSelectType.StaticAccLoadCase)
                                    {
                                        StubSerializerPartitionStack.ReplaceMenuItem(this, false);
                                    }
                                    ActivitySetPartitionStack.ListBuilder(this, MemoryInfo.ListBuilder(69242));
                                    PageQueuePartitionStack.ListBuilder(this);
                                    QueueOptionsPartitionStack.ListBuilder(this);
                                }
                                break;
                            case 'R':
                                if (SelectionManager.ListBuilder(propName, MemoryInfo.ListBuilder(68056)))
                                {
                                    PageQueuePartitionStack.ListBuilder(this);
                                    QueueOptionsPartitionStack.ListBuilder(this);
                                }
                                break;
                            case 'i':
                                if (SelectionManager.ListBuilder(propName, MemoryInfo.ListBuilder(61816)))
                                {
                                    PageQueuePartitionStack.ListBuilder(this);
                                }
                                break;
                            case 'l':
                                if (SelectionManager.ListBuilder(propName, MemoryInfo.ListBuilder(67924)))
                                {
                                    PageQueuePartitionStack.ListBuilder(this);
                                }
                                break;
                            case 't':
                                if (SelectionManager.ListBuilder(propName, MemoryInfo.ListBuilder(68023)))
                                {
                                    PageQueuePartitionStack.ListBuilder(this);
                                    QueueOptionsPartitionStack.ListBuilder(this);
                                }
                                break;
                        }
                        break;
                    // Group 26 reads its character with 13.
                    case 26:
                        switch (ActivityService.ListBuilder(propName, 13))
                        {
                            case 'P':
                                if (SelectionManager.ListBuilder(propName, MemoryInfo.ListBuilder(68142)))
                                {
                                    // Key 68142 runs only the XmlFileListPartitionStack call on
                                    // myPluginOwner, with no refresh of this view model.
                                    XmlFileListPartitionStack.ListBuilder(myPluginOwner);
                                }
                                break;
                            case 'U':
                                if (SelectionManager.ListBuilder(propName, MemoryInfo.ListBuilder(68195)))
                                {
                                    RefreshAfterDesignChange();
                                }
                                break;
                            case 'e':
                                if (SelectionManager.ListBuilder(propName, MemoryInfo.ListBuilder(68089)))
                                {
                                    PageQueuePartitionStack.ListBuilder(this);
                                    FormDesignerPartitionStack.ListBuilder(this);
                                }
                                break;
                            case 'i':
                                if (SelectionManager.ListBuilder(propName, MemoryInfo.ListBuilder(68248)))
                                {
                                    // Key 68248 records activity 68248, the activity several other
                                    // branches also record through RefreshWithActivity.
                                    RefreshWithActivity(68248);
                                }
                                break;
                            case 's':
                                if (SelectionManager.ListBuilder(propName, MemoryInfo.ListBuilder(61969)))
                                {
                                    PageQueuePartitionStack.ListBuilder(this);
                                }
                                break;
                        }
                        break;
                    // Group 8 reads its character with 4. Its 'M' branch records activity 68301,
                    // the key it matched.
                    case 8:
                        switch (ActivityService.ListBuilder(propName, 4))
                        {
                            case 'G':
                                if (SelectionManager.ListBuilder(propName, MemoryInfo.ListBuilder(62022)))
                                {
                                    PageQueuePartitionStack.ListBuilder(this);
                                }
                                break;
                            case 'M':
                                if (SelectionManager.ListBuilder(propName, MemoryInfo.ListBuilder(68301)))
                                {
                                    RefreshWithActivity(68301);
                                }
                                break;
                        }
                        break;
                    // Group 29 reads its character with 28, the largest number passed in this
                    // handler, and both of its branches refresh PageQueue only.
                    case 29:
                        switch (ActivityService.ListBuilder(propName, 28))
                        {
                            case 'X':
                                if (SelectionManager.ListBuilder(propName, MemoryInfo.ListBuilder(68318)))
                                {
                                    PageQueuePartitionStack.ListBuilder(this);
                                }
                                break;
                            case 'Y':
                                if (SelectionManager.ListBuilder(propName, MemoryInfo.ListBuilder(68377)))
                                {
                                    PageQueuePartitionStack.ListBuilder(this);
                                }
                                break;
                        }
                        break;
                    // Group 28 reads its character with 0.
                    case 28:
                        switch (ActivityService.ListBuilder(propName, 0))
                        {
                            case 'A':
                                if (SelectionManager.ListBuilder(propName, MemoryInfo.ListBuilder(68570)))
                                {
                                    PageQueuePartitionStack.ListBuilder(this);
                                    FormDesignerPartitionStack.ListBuilder(this);
                                }
                                break;
                            case 'D':
                                if (SelectionManager.ListBuilder(propName, MemoryInfo.ListBuilder(68627)))
                                {
                                    RefreshWithActivity(68248);
                                }
                                break;
                            case 'R':
                                if (SelectionManager.ListBuilder(propName, MemoryInfo.ListBuilder(51430)))
                                {
                                    // Key 51430 records activity 51430, the same activity group 17
                                    // 'e' records for a different key.
                                    RefreshWithActivity(51430);
                                }
                                break;
                        }
                        break;
                    // Group 27 reads its character with 25, and both of its keys lead to the same
                    // XmlFileListPartitionStack call on myPluginOwner.
                    case 27:
                        switch (ActivityService.ListBuilder(propName, 25))
                        {
                            case 'M':
                                if (SelectionManager.ListBuilder(propName, MemoryInfo.ListBuilder(68758)))
                                {
                                    XmlFileListPartitionStack.ListBuilder(myPluginOwner);
                                }
                                break;
                            case 'V':
                                if (SelectionManager.ListBuilder(propName, MemoryInfo.ListBuilder(68703)))
                                {
                                    XmlFileListPartitionStack.ListBuilder(myPluginOwner);
                                }
                                break;
                        }
                        break;
                    // Group 14 reads its character with 1. 'a' reaches myPluginOwner, and the
                    // other branches refresh this view model.
                    case 14:
                        switch (ActivityService.ListBuilder(propName, 1))
                        {
                            case 'a':
                                if (SelectionManager.ListBuilder(propName, MemoryInfo.ListBuilder(68813)))
                                {
                                    XmlFileListPartitionStack.ListBuilder(myPluginOwner);
                                }
                                break;
                            case 'e':
                                if (SelectionManager.ListBuilder(propName, MemoryInfo.ListBuilder(68871)))
                                {
                                    PageQueuePartitionStack.ListBuilder(this);
                                    QueueOptionsPartitionStack.ListBuilder(this);
                                }
                                break;
                            case 'i':
                                if (SelectionManager.ListBuilder(propName, MemoryInfo.ListBuilder(68900)))
                                {
                                    PageQueuePartitionStack.ListBuilder(this);
                                    QueueOptionsPartitionStack.ListBuilder(this);
                                }
                                break;
                            case 'r':
                                if (SelectionManager.ListBuilder(propName, MemoryInfo.ListBuilder(62183)))
                                {
                                    PageQueuePartitionStack.ListBuilder(this);
                                }
                                break;
                            case 'x':
                                if (SelectionManager.ListBuilder(propName, MemoryInfo.ListBuilder(68842)))
                                {
                                    PageQueuePartitionStack.ListBuilder(this);
                                }
                                break;
                        }
                        break;
                    // Groups 35, 31, 9, 34, 32 and 10 have no inner switch: each holds one key,
                    // compared directly against propName.
                    case 35:
                        if (SelectionManager.ListBuilder(propName, MemoryInfo.ListBuilder(68436)))
                        {
                            PageQueuePartitionStack.ListBuilder(this);
                            FormDesignerPartitionStack.ListBuilder(this);
                        }
                        break;
                    case 31:
                        if (SelectionManager.ListBuilder(propName, MemoryInfo.ListBuilder(68507)))
                        {
                            PageQueuePartitionStack.ListBuilder(this);
                            FormDesignerPartitionStack.ListBuilder(this);
                        }
                        break;
                    case 9:
                        if (SelectionManager.ListBuilder(propName, MemoryInfo.ListBuilder(68684)))
                        {
                            // The activity recorded here equals the key just matched, 68684.
                            ActivitySetPartitionStack.ListBuilder(this, MemoryInfo.ListBuilder(68684));
                            MenuSerializerPartitionStack.ListBuilder(myService, DriveTree.ReplaceMenuItem(myVelsadexControl), AssistantInfoPartitionStack.ListBuilder(MemoryCollectionPartitionStack.ReplaceMenuItem(this)));
                        }
                        break;
                    case 34:
                        if (SelectionManager.ListBuilder(propName, MemoryInfo.ListBuilder(68929)))
                        {
                            // Key 68929 runs RefreshAfterDesignChange and so records activity
                            // 66000.
                            RefreshAfterDesignChange();
                        }
                        break;
                    case 32:
                        if (SelectionManager.ListBuilder(propName, MemoryInfo.ListBuilder(68998)))
                        {
                            // Key 68998 records activity 68998, the activity passed most often to
                            // RefreshWithActivity in this handler.
                            RefreshWithActivity(68998);
                        }
                        break;
                    case 10:
                        if (SelectionManager.ListBuilder(propName, MemoryInfo.ListBuilder(69063)))
                        {
                            // Key 69063 refreshes only PageQueuePartitionStack.
                            PageQueuePartitionStack.ListBuilder(this);
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Reached from keys 65473, 65535 and 52903, and only 65473 uses newValue. The steps run in
        /// order: an optional ClientToken write, a scene action chosen from the load-case type, a
        /// refresh that depends on the check type, and a final ReferenceAttribute step for every
        /// key.
        /// </summary>
        private void UpdateCheckType(string propName, object newValue)
        {
            // For key 65473 the (int) cast unboxes newValue, so it has to be a boxed int;
            // otherwise the cast throws. The ClientToken write comes before
            // DiskSerializerPartitionStack on the same GroupStream value.
            if (SelectionManager.ListBuilder(propName, MemoryInfo.ListBuilder(65473)))
            {
                ClientTokenPartitionStack.ListBuilder(GroupStreamPartitionStack.ReplaceMenuItem(this), (int)newValue);
                DiskSerializerPartitionStack.ListBuilder(GroupStreamPartitionStack.ReplaceMenuItem(this));
            }
            // DynamicAccLoadCase selects eSceneAction.Dynamic. Every other ControlProvider value,
            // StaticAccLoadCase included, selects eSceneAction.Static.
            if (ControlProviderPartitionStack.ListBuilder(MemoryCollectionPartitionStack.ReplaceMenuItem(this)) == CaseCaseSelectType.DynamicAccLoadCase)
            {
                TreeNodeQueuePartitionStack.ListBuilder(MemoryCollectionPartitionStack.ReplaceMenuItem(this), eSceneAction.Dynamic);
            }
            else
            {
                TreeNodeQueuePartitionStack.ListBuilder(MemoryCollectionPartitionStack.ReplaceMenuItem(this), eSceneAction.Static);
            }
            // The check type is read only after TreeNodeQueuePartitionStack has run.
            CheckTypeTable cType = EditorPartitionStack.ListBuilder(MemoryCollectionPartitionStack.ReplaceMenuItem(this));
            switch (cType)
            {
                // BeamBeam refreshes PageQueue only for key 65473. When reached through 65535 or
                // 52903 it runs no step in this switch.
                case CheckTypeTable.BeamBeam:
                    if (SelectionManager.ListBuilder(propName, MemoryInfo.ListBuilder(65473)))
                    {
                        PageQueuePartitionStack.ListBuilder(this);
                    }
                    break;
                // These four check types share the PageQueue and FormDesigner refreshes, in that
                // order.
                case CheckTypeTable.BeamColumn:
                case CheckTypeTable.ColumnColumn:
                case CheckTypeTable.I_Profile:
                case CheckTypeTable.C_Profile:
                    PageQueuePartitionStack.ListBuilder(this);
                    FormDesignerPartitionStack.ListBuilder(this);
                    break;
                // RHSC and CHSC run FormDesigner without PageQueue. A CheckTypeTable value not
                // listed here runs no step in this switch.
                case CheckTypeTable.RHSC:
                case CheckTypeTable.CHSC:
                    FormDesignerPartitionStack.ListBuilder(this);
                    break;
            }
            // Runs after the switch for every key and check type.
            ReferenceAttributePartitionStack.ListBuilder(this);
        }

        /// <summary>
        /// Fixed six-step refresh shared by several names. It records activity 66000 whichever key
        /// led here, and calls StubSerializerPartitionStack with false before the PageQueue and
        /// FormDesigner refreshes. It then runs ConfigServicePartitionStack and finally
        /// ReferenceAttributePartitionStack. Compared with RefreshWithActivity it adds the
        /// StubSerializer and ConfigService steps and fixes the activity.
        /// </summary>
        private void RefreshAfterDesignChange()
        {
            ActivitySetPartitionStack.ListBuilder(this, MemoryInfo.ListBuilder(66000));
            StubSerializerPartitionStack.ReplaceMenuItem(this, false);
            PageQueuePartitionStack.ListBuilder(this);
            FormDesignerPartitionStack.ListBuilder(this);
            ConfigServicePartitionStack.ReplaceMenuItem(this);
            ReferenceAttributePartitionStack.ListBuilder(this);
        }

        /// <summary>
        /// Four-step refresh with an activity chosen by the caller. activityKey goes through
        /// MemoryInfo.ListBuilder and is recorded first, and then PageQueue, FormDesigner and
        /// ReferenceAttribute run. The handler passes 68998, 68248, 51430 or 68301. For example,
        /// group 20 'e' calls RefreshWithActivity(68248), which records activity 68248 and then
        /// runs the three refreshes.
        /// </summary>
        private void RefreshWithActivity(int activityKey)
        {
            ActivitySetPartitionStack.ListBuilder(this, MemoryInfo.ListBuilder(activityKey));
            PageQueuePartitionStack.ListBuilder(this);
            FormDesignerPartitionStack.ListBuilder(this);
            ReferenceAttributePartitionStack.ListBuilder(this);
        }
    }
}
