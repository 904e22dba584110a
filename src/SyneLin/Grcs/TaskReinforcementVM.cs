/*
 * Builds lists of Telerik ribbon buttons, one list per cross-section shape, and each button offers
 * a reinforcement template. A button is made by nbSectionTemplate from two things: the ToString()
 * text of a ReinfSectItem_GUID member and a localized label from Resources.Strings. Every builder
 * reads Host.Model.IsExtremeReinf on each call. When the flag is true it uses the ZDown members;
 * otherwise it uses the members without that suffix, with the same labels in the same order. The
 * builders don't call one another and keep no state of their own; they share only that model flag
 * and nbSectionTemplate. Each call returns a new list, so a change of the flag shows only in lists
 * built after it.
 */
namespace SyneLin.Grcs
{
    /// <summary>
    /// Controller pro definici výztuže na průřezu
    /// </summary>
    public partial class TaskReinforcementVM : Common.PlugIn.VMControllerChild<GrcsEditorVM, ReinforcementSetupDataWr, IGrcsEditorDAL>, Common.PlugIn.ITaskReinforcement
    {
        #region Beam - GUIDs of reinf. templates for templates
        /// <summary>
        /// Rectangular beam: four buttons, 2Cut and 4Cut uniform first, then their NonUniform
        /// counterparts. The NonUniform pair reuses STemplateRect2 and STemplateRect, so within one
        /// list only the GUID string tells entry 0 from entry 2, and entry 1 from entry 3. Example:
        /// with IsExtremeReinf true, entry 0 comes from RectBeam2CutZDown; with false, it comes
        /// from RectBeam2Cut. Both carry STemplateRect2.
        /// </summary>
        private System.Collections.Generic.IList<Telerik.Windows.Controls.RadRibbonButton> BeamRectangleTemplates()
        {
            // The two branches differ only in the ZDown suffix of each member and must stay in
            // step. A template added to one branch but not the other gives the two modes lists of
            // different length and shifts the position of every later entry.
            if (this.Host.Model.IsExtremeReinf)
            {
                // A fresh List is allocated on every call and handed out as IList, so changing a
                // returned list does not affect lists built by later calls.
                System.Collections.Generic.List<Telerik.Windows.Controls.RadRibbonButton> list =
                    new System.Collections.Generic.List<Telerik.Windows.Controls.RadRibbonButton>();
                // The member is passed as its ToString() text, so nbSectionTemplate receives a
                // string rather than the member itself.
                list.Add(
                    this.nbSectionTemplate(
                        WsLibCssService.ReinfSectItem_GUID.RectBeam2CutZDown.ToString(), Resources.Strings.STemplateRect2));
                list.Add(
                    this.nbSectionTemplate(
                        WsLibCssService.ReinfSectItem_GUID.RectBeam4CutZDown.ToString(), Resources.Strings.STemplateRect));
                list.Add(
                    this.nbSectionTemplate(
                        WsLibCssService.ReinfSectItem_GUID.RectBeam2CutNonUniformZDown.ToString(),
                        Resources.Strings.STemplateRect2));
                list.Add(
                    this.nbSectionTemplate(
                        WsLibCssService.ReinfSectItem_GUID.RectBeam4CutNonUniformZDown.ToString(),
                        Resources.Strings.STemplateRect));
                // Four entries in the extreme branch, matching the four added in the other branch
                // index for index.
                return list;
            }
            else
            {
                // Without the extreme flag, the same four templates are added in the same order,
                // built from the members without ZDown.
                System.Collections.Generic.List<Telerik.Windows.Controls.RadRibbonButton> list =
                    new System.Collections.Generic.List<Telerik.Windows.Controls.RadRibbonButton>();
                list.Add(
                    this.nbSectionTemplate(
                        WsLibCssService.ReinfSectItem_GUID.RectBeam2Cut.ToString(), Resources.Strings.STemplateRect2));
                list.Add(
                    this.nbSectionTemplate(
                        WsLibCssService.ReinfSectItem_GUID.RectBeam4Cut.ToString(), Resources.Strings.STemplateRect));
                list.Add(
                    this.nbSectionTemplate(
                        WsLibCssService.ReinfSectItem_GUID.RectBeam2CutNonUniform.ToString(),
                        Resources.Strings.STemplateRect2));
                list.Add(
                    this.nbSectionTemplate(
                        WsLibCssService.ReinfSectItem_GUID.RectBeam4CutNonUniform.ToString(),
                        Resources.Strings.STemplateRect));
                return list;
            }            
        }
        #endregion

        #region Slab - GUIDs of reinf. templates for templates
        /// <summary>
        /// Slab: three buttons for the Dist, DistWithAdd and Number templates. Unlike the
        /// rectangular beam list, each entry has its own label (STemplateRect1row,
        /// STemplateRect1rowDivAdd, STemplateRect1rowNumber), so the label alone identifies the
        /// position.
        /// </summary>
        private System.Collections.Generic.IList<Telerik.Windows.Controls.RadRibbonButton> SlabRectangleTemplates()
        {
            // The same flag choice as in the beam builder. Position n in either branch is the same
            // template, with or without ZDown.
            if (this.Host.Model.IsExtremeReinf)
            {
                System.Collections.Generic.List<Telerik.Windows.Controls.RadRibbonButton> list =
                    new System.Collections.Generic.List<Telerik.Windows.Controls.RadRibbonButton>();
                list.Add(
                    this.nbSectionTemplate(
                        WsLibCssService.ReinfSectItem_GUID.RectBeamSlabDistZDown.ToString(),
                        Resources.Strings.STemplateRect1row));
                list.Add(
                    this.nbSectionTemplate(
                        WsLibCssService.ReinfSectItem_GUID.RectBeamSlabDistWithAddZDown.ToString(),
                        Resources.Strings.STemplateRect1rowDivAdd));
                list.Add(
                    this.nbSectionTemplate(
                        WsLibCssService.ReinfSectItem_GUID.RectBeamSlabNumberZDown.ToString(),
                        Resources.Strings.STemplateRect1rowNumber));
                return list;
            }
            else
            {
                // The plain branch keeps the order Dist, DistWithAdd, Number, the same as the
                // ZDown branch above.
                System.Collections.Generic.List<Telerik.Windows.Controls.RadRibbonButton> list =
                    new System.Collections.Generic.List<Telerik.Windows.Controls.RadRibbonButton>();
                list.Add(
                    this.nbSectionTemplate(
                        WsLibCssService.ReinfSectItem_GUID.RectBeamSlabDist.ToString(), Resources.Strings.STemplateRect1row));
                list.Add(
                    this.nbSectionTemplate(
                        WsLibCssService.ReinfSectItem_GUID.RectBeamSlabDistWithAdd.ToString(),
                        Resources.Strings.STemplateRect1rowDivAdd));
                list.Add(
                    this.nbSectionTemplate(
                        WsLibCssService.ReinfSectItem_GUID.RectBeamSlabNumber.ToString(), Resources.Strings.STemplateRect1rowNumber));
                return list;
            }
        }

        /// <summary>
        /// Slab on trapezoid sheet: a one-element list, with ReinfSectSlabOnTrapezoidSheetZDown or
        /// ReinfSectSlabOnTrapezoidSheet labelled STemplateRectOnTrapezoid. It still returns an
        /// IList, so it has the same return shape as the multi-entry builders.
        /// </summary>
        private System.Collections.Generic.IList<Telerik.Windows.Controls.RadRibbonButton> SlabRectOnTrapezoidSheetTemplates()
        {
            if (this.Host.Model.IsExtremeReinf)
            {
                System.Collections.Generic.List<Telerik.Windows.Controls.RadRibbonButton> list =
                    new System.Collections.Generic.List<Telerik.Windows.Controls.RadRibbonButton>();
                // Only one template exists for this shape in each mode, so the list never holds
                // more than one button.
                list.Add(
                    this.nbSectionTemplate(
                        WsLibCssService.ReinfSectItem_GUID.ReinfSectSlabOnTrapezoidSheetZDown.ToString(),
                        Resources.Strings.STemplateRectOnTrapezoid));
                return list;
            }
            else
            {
                System.Collections.Generic.List<Telerik.Windows.Controls.RadRibbonButton> list =
                    new System.Collections.Generic.List<Telerik.Windows.Controls.RadRibbonButton>();
                list.Add(
                    this.nbSectionTemplate(
                        WsLibCssService.ReinfSectItem_GUID.ReinfSectSlabOnTrapezoidSheet.ToString(),
                        Resources.Strings.STemplateRectOnTrapezoid));
                return list;
            }
        }

        /// <summary>
        /// Counterpart of SlabRectOnTrapezoidSheetTemplates built from the Neg members and labelled
        /// STemplateRectOnTrapezoidNeg. Apart from those two values, the structure is the same: one
        /// button per call, chosen by the extreme flag.
        /// </summary>
        private System.Collections.Generic.IList<Telerik.Windows.Controls.RadRibbonButton> SlabRectOnTrapezoidSheetNegTemplates()
        {
            if (this.Host.Model.IsExtremeReinf)
            {
                System.Collections.Generic.List<Telerik.Windows.Controls.RadRibbonButton> list =
                    new System.Collections.Generic.List<Telerik.Windows.Controls.RadRibbonButton>();
                // The ZDown and Neg variants combine in a single member here,
                // ReinfSectSlabOnTrapezoidSheetNegZDown, rather than being selected separately.
                list.Add(
                    this.nbSectionTemplate(
                        WsLibCssService.ReinfSectItem_GUID.ReinfSectSlabOnTrapezoidSheetNegZDown.ToString(),
                        Resources.Strings.STemplateRectOnTrapezoidNeg));
                return list;
            }
            else
            {
                System.Collections.Generic.List<Telerik.Windows.Controls.RadRibbonButton> list =
                    new System.Collections.Generic.List<Telerik.Windows.Controls.RadRibbonButton>();
                list.Add(
                    this.nbSectionTemplate(
                        WsLibCssService.ReinfSectItem_GUID.ReinfSectSlabOnTrapezoidSheetNeg.ToString(),
                        Resources.Strings.STemplateRectOnTrapezoidNeg));
                return list;
            }
        }
        #endregion

        #region Beam Rectangle Hollow - GUIDs of reinf. templates for templates
        /// <summary>
        /// Hollow rectangular beam: a one-element list holding the 2Cut template,
        /// RectHollow2CutZDown or RectHollow2Cut, labelled STemplateRectHollow2 in both modes.
        /// </summary>
        private System.Collections.Generic.IList<Telerik.Windows.Controls.RadRibbonButton> BeamRectangleHollowTemplates()
        {
            if (this.Host.Model.IsExtremeReinf)
            {
                System.Collections.Generic.List<Telerik.Windows.Controls.RadRibbonButton> list =
                    new System.Collections.Generic.List<Telerik.Windows.Controls.RadRibbonButton>();
                list.Add(
                    this.nbSectionTemplate(
                        WsLibCssService.ReinfSectItem_GUID.RectHollow2CutZDown.ToString(), Resources.Strings.STemplateRectHollow2));
                return list;
            }
            else
            {
                System.Collections.Generic.List<Telerik.Windows.Controls.RadRibbonButton> list =
                    new System.Collections.Generic.List<Telerik.Windows.Controls.RadRibbonButton>();
                list.Add(
                    this.nbSectionTemplate(
                        WsLibCssService.ReinfSectItem_GUID.RectHollow2Cut.ToString(), Resources.Strings.STemplateRectHollow2));
                return list;
            }
        }
        #endregion

        #region Beam Shape T - GUIDs of reinf. templates for templates
        /// <summary>
        /// T-section: four buttons, TSectSimple, TSect4Cut, TSect2CutNonUniform and
        /// TSect4CutNonUniform, in that order. Each has a distinct label, so unlike the rectangular
        /// beam list no two buttons here share text.
        /// </summary>
        private System.Collections.Generic.IList<Telerik.Windows.Controls.RadRibbonButton> BeamShapeTTemplates()
        {
            if (this.Host.Model.IsExtremeReinf)
            {
                System.Collections.Generic.List<Telerik.Windows.Controls.RadRibbonButton> list =
                    new System.Collections.Generic.List<Telerik.Windows.Controls.RadRibbonButton>();
                // The first entry is the simple template, which has no Cut count in its name; the
                // remaining three follow the Cut/NonUniform pattern.
                list.Add(
                    this.nbSectionTemplate(
                        WsLibCssService.ReinfSectItem_GUID.TSectSimpleZDown.ToString(),
                        Resources.Strings.STemplateTsectsimple));
                list.Add(
                    this.nbSectionTemplate(
                        WsLibCssService.ReinfSectItem_GUID.TSect4CutZDown.ToString(), Resources.Strings.STemplateTsect4));
                list.Add(
                    this.nbSectionTemplate(
                        WsLibCssService.ReinfSectItem_GUID.TSect2CutNonUniformZDown.ToString(),
                        Resources.Strings.STemplateTsect2NonUni));
                list.Add(
                    this.nbSectionTemplate(
                        WsLibCssService.ReinfSectItem_GUID.TSect4CutNonUniformZDown.ToString(),
                        Resources.Strings.STemplateTsect4NonUni));
                return list;
            }
            else
            {
                // The plain branch mirrors the four ZDown entries above one for one.
                System.Collections.Generic.List<Telerik.Windows.Controls.RadRibbonButton> list =
                    new System.Collections.Generic.List<Telerik.Windows.Controls.RadRibbonButton>();
                list.Add(
                    this.nbSectionTemplate(
                        WsLibCssService.ReinfSectItem_GUID.TSectSimple.ToString(),
                        Resources.Strings.STemplateTsectsimple));
                list.Add(
                    this.nbSectionTemplate(
                        WsLibCssService.ReinfSectItem_GUID.TSect4Cut.ToString(), Resources.Strings.STemplateTsect4));
                list.Add(
                    this.nbSectionTemplate(
                        WsLibCssService.ReinfSectItem_GUID.TSect2CutNonUniform.ToString(),
                        Resources.Strings.STemplateTsect2NonUni));
                list.Add(
                    this.nbSectionTemplate(
                        WsLibCssService.ReinfSectItem_GUID.TSect4CutNonUniform.ToString(),
                        Resources.Strings.STemplateTsect4NonUni));
                return list;
            }
        }

        /// <summary>
        /// T-section with a haunch at the top flange: two buttons, the 2Cut template followed by
        /// its NonUniform counterpart. The flag again picks between the ZDown and plain members.
        /// </summary>
        private System.Collections.Generic.IList<Telerik.Windows.Controls.RadRibbonButton> BeamShapeTTopFlangeHaunchTemplates()
        {
            if (this.Host.Model.IsExtremeReinf)
            {
                System.Collections.Generic.List<Telerik.Windows.Controls.RadRibbonButton> list =
                    new System.Collections.Generic.List<Telerik.Windows.Controls.RadRibbonButton>();
                // Entry 0 is uniform and entry 1 is NonUniform, in both branches.
                list.Add(
                    this.nbSectionTemplate(
                        WsLibCssService.ReinfSectItem_GUID.TSectHaunchFlange2CutZDown.ToString(),
                        Resources.Strings.STemplateTsectHaunchFlange2));
                list.Add(
                    this.nbSectionTemplate(
                        WsLibCssService.ReinfSectItem_GUID.TSectHaunchFlange2CutNonUniformZDown.ToString(),
                        Resources.Strings.STemplateTsectHaunchFlange2NonUni));
                return list;
            }
            else
            {
                System.Collections.Generic.List<Telerik.Windows.Controls.RadRibbonButton> list =
                    new System.Collections.Generic.List<Telerik.Windows.Controls.RadRibbonButton>();
                list.Add(
                    this.nbSectionTemplate(
                        WsLibCssService.ReinfSectItem_GUID.TSectHaunchFlange2Cut.ToString(),
                        Resources.Strings.STemplateTsectHaunchFlange2));
                list.Add(
                    this.nbSectionTemplate(
                        WsLibCssService.ReinfSectItem_GUID.TSectHaunchFlange2CutNonUniform.ToString(),
                        Resources.Strings.STemplateTsectHaunchFlange2NonUni));
                return list;
            }
        }

        /// <summary>
        /// T-section with a haunch at the wall: the same two-button layout as the top-flange haunch
        /// builder, built from the TSectHaunchWall members with the STemplateTsectHaunchWall2
        /// labels.
        /// </summary>
        private System.Collections.Generic.IList<Telerik.Windows.Controls.RadRibbonButton> BeamShapeTWallHaunchTemplates()
        {
            if (this.Host.Model.IsExtremeReinf)
            {
                System.Collections.Generic.List<Telerik.Windows.Controls.RadRibbonButton> list =
                    new System.Collections.Generic.List<Telerik.Windows.Controls.RadRibbonButton>();
                // The ZDown members for the wall haunch are used in the same order as in the plain
                // branch below, 2Cut then 2CutNonUniform.
                list.Add(
                    this.nbSectionTemplate(
                        WsLibCssService.ReinfSectItem_GUID.TSectHaunchWall2CutZDown.ToString(),
                        Resources.Strings.STemplateTsectHaunchWall2));
                list.Add(
                    this.nbSectionTemplate(
                        WsLibCssService.ReinfSectItem_GUID.TSectHaunchWall2CutNonUniformZDown.ToString(),
                        Resources.Strings.STemplateTsectHaunchWall2NonUni));
                return list;
            }
            else
            {
                System.Collections.Generic.List<Telerik.Windows.Controls.RadRibbonButton> list =
                    new System.Collections.Generic.List<Telerik.Windows.Controls.RadRibbonButton>();
                list.Add(
                    this.nbSectionTemplate(
                        WsLibCssService.ReinfSectItem_GUID.TSectHaunchWall2Cut.ToString(),
                        Resources.Strings.STemplateTsectHaunchWall2));
                list.Add(
                    this.nbSectionTemplate(
                        WsLibCssService.ReinfSectItem_GUID.TSectHaunchWall2CutNonUniform.ToString(),
                        Resources.Strings.STemplateTsectHaunchWall2NonUni));
                return list;
            }
        }
        #endregion

        #region Beam Shape T Chamfer 1 and 2 - GUIDs of reinf. templates for templates
        /// <summary>
        /// T-section with chamfer type 1: four buttons, 2Cut, 2CutVarB, 2CutNonUniform and
        /// 2CutVarBNonUniform. Entries 0 and 2 reuse STemplateTsectsimple and
        /// STemplateTsect2NonUni, which BeamShapeTTemplates also uses. A button's label alone
        /// therefore does not say which shape builder produced it; the GUID string does.
        /// </summary>
        private System.Collections.Generic.IList<Telerik.Windows.Controls.RadRibbonButton> BeamShapeTChamferTemplates()
        {
            if (this.Host.Model.IsExtremeReinf)
            {
                System.Collections.Generic.List<Telerik.Windows.Controls.RadRibbonButton> list =
                    new System.Collections.Generic.List<Telerik.Windows.Controls.RadRibbonButton>();

                // The VarB entries sit at odd positions (1 and 3), each following its non-VarB
                // counterpart.
                list.Add(
               this.nbSectionTemplate(
                   WsLibCssService.ReinfSectItem_GUID.TChamfer1Sect2CutZDown.ToString(),
                   Resources.Strings.STemplateTsectsimple));
                list.Add(
                    this.nbSectionTemplate(
                        WsLibCssService.ReinfSectItem_GUID.TChamfer1Sect2CutVarBZDown.ToString(),
                        Resources.Strings.STemplateTsectVarB));
                list.Add(
                    this.nbSectionTemplate(
                        WsLibCssService.ReinfSectItem_GUID.TChamfer1Sect2CutNonUniformZDown.ToString(),
                        Resources.Strings.STemplateTsect2NonUni));
                list.Add(
                        this.nbSectionTemplate(
                            WsLibCssService.ReinfSectItem_GUID.TChamfer1Sect2CutVarBNonUniformZDown.ToString(),
                            Resources.Strings.STemplateTsectVarBNonUni));
                return list;
            }
            else
            {
                System.Collections.Generic.List<Telerik.Windows.Controls.RadRibbonButton> list =
                    new System.Collections.Generic.List<Telerik.Windows.Controls.RadRibbonButton>();
                // The plain branch keeps the order 2Cut, VarB, NonUniform, VarB NonUniform, so
                // positions match the ZDown branch.
                list.Add(
               this.nbSectionTemplate(
                   WsLibCssService.ReinfSectItem_GUID.TChamfer1Sect2Cut.ToString(),
                   Resources.Strings.STemplateTsectsimple));
                list.Add(
                    this.nbSectionTemplate(
                        WsLibCssService.ReinfSectItem_GUID.TChamfer1Sect2CutVarB.ToString(),
                        Resources.Strings.STemplateTsectVarB));
                list.Add(
                    this.nbSectionTemplate(
                        WsLibCssService.ReinfSectItem_GUID.TChamfer1Sect2CutNonUniform.ToString(),
                        Resources.Strings.STemplateTsect2NonUni));
                list.Add(
                        this.nbSectionTemplate(
                            WsLibCssService.ReinfSectItem_GUID.TChamfer1Sect2CutVarBNonUniform.ToString(),
                            Resources.Strings.STemplateTsectVarBNonUni));
                return list;
            }
        }
        /// <summary>
        /// T-section with chamfer type 2: two buttons, 2Cut then 2CutNonUniform. The labels are
        /// STemplateTsectHaunchWall2 and STemplateTsectHaunchWall2NonUni, the same as in
        /// BeamShapeTWallHaunchTemplates. Buttons from the two builders therefore show identical
        /// text and differ only in their TChamfer2 versus TSectHaunchWall GUID strings.
        /// </summary>
        private System.Collections.Generic.IList<Telerik.Windows.Controls.RadRibbonButton> BeamShapeTChamfer2Templates()
        {
            if (this.Host.Model.IsExtremeReinf)
            {
                System.Collections.Generic.List<Telerik.Windows.Controls.RadRibbonButton> list =
                    new System.Collections.Generic.List<Telerik.Windows.Controls.RadRibbonButton>();
                // In the extreme branch both entries use the TChamfer2 ZDown members, in the same
                // order as the plain branch.
                list.Add(
                    this.nbSectionTemplate(
                        WsLibCssService.ReinfSectItem_GUID.TChamfer2Sect2CutZDown.ToString(),
                        Resources.Strings.STemplateTsectHaunchWall2));
                list.Add(
                    this.nbSectionTemplate(
                        WsLibCssService.ReinfSectItem_GUID.TChamfer2Sect2CutNonUniformZDown.ToString(),
                        Resources.Strings.STemplateTsectHaunchWall2NonUni));
                return list;
            }
            else
            {
                // The plain branch uses TChamfer2Sect2Cut and TChamfer2Sect2CutNonUniform with the
                // same two labels.
                System.Collections.Generic.List<Telerik.Windows.Controls.RadRibbonButton> list =
                    new System.Collections.Generic.List<Telerik.Windows.Controls.RadRibbonButton>();
                list.Add(
                    this.nbSectionTemplate(
                        WsLibCssService.ReinfSectItem_GUID.TChamfer2Sect2Cut.ToString(),
                        Resources.Strings.STemplateTsectHaunchWall2));
                list.Add(
                    this.nbSectionTemplate(
                        WsLibCssService.ReinfSectItem_GUID.TChamfer2Sect2CutNonUniform.ToString(),
                        Resources.Strings.STemplateTsectHaunchWall2NonUni));
                return list;
            }
        }
        #endregion
    }

}
