/*
 * Holds the workspace-wide settings of the Workspace control, such as lights, clipping planes,
 * display-mode settings, selection, anti-aliasing and renderer queries, and sends most changes
 * through UpdateWorkspace. UpdateWorkspace does nothing while SuspendUpdate(true) is in effect. It
 * does work only when the render context aiod exists and the control is in design mode: it
 * rebuilds the scene, runs the near/far plane adjustment between the two design-time handlers held
 * in ahgg and ahgh, then invalidates. Those handler fields are changed with lock-free
 * compare-and-swap loops. Many properties come with ShouldSerializeX/ResetX pairs, which the
 * component model finds by name to decide what a designer saves and how it resets a value.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Threading;
using System.Xml.Serialization;
using devDept.Velsadex.Camera;
using devDept.Velsadex.Entities;
using devDept.Geometry;
using devDept.Graphics;

namespace devDept.Velsadex.Control
{
    public abstract partial class Workspace : WorkspaceBase, IWorkspace, IWorkspaceInternal, ISupportWorkManager
    {
        /// <summary>
        /// Registers a as the set-viewports handler only while none is attached. Later calls are
        /// ignored until ahgg becomes null again, so this path never chains a second handler.
        /// </summary>
        internal void SetViewportsForDesignTime(DesignTimeFuncHandler a)
        {
            if (ahgg == null)
            {
                AddSetViewportsHandler(a);
            }
        }
        /// <summary>
        /// Same rule as SetViewportsForDesignTime, applied to the restore handler in ahgh.
        /// UpdateWorkspace calls that handler after the near/far plane adjustment.
        /// </summary>
        internal void RestoreViewportsForDesignTime(DesignTimeFuncHandler a)
        {
            if (ahgh == null)
            {
                AddRestoreViewportsHandler(a);
            }
        }
        /// <summary>
        /// Adds a to ahgg without a lock. It reads the current delegate, builds the combined one,
        /// and publishes it with CompareExchange only if the field still holds the value that was
        /// read. If another thread changed the field in the meantime, the loop retries from the
        /// value CompareExchange returned, so neither thread's change is lost.
        /// </summary>
        private void AddSetViewportsHandler(DesignTimeFuncHandler a)
        {
            DesignTimeFuncHandler func = ahgg;
            DesignTimeFuncHandler func2;
            do
            {
                // Snapshot compared against by CompareExchange. The loop ends only when the field
                // still held this exact instance at the moment of the swap.
                func2 = func;
                DesignTimeFuncHandler value = (DesignTimeFuncHandler)Delegate.Combine(func2, a);
                func = Interlocked.CompareExchange(ref ahgg, value, func2);
            }
            while (func != func2);
        }
        /// <summary>
        /// Lock-free counterpart of AddSetViewportsHandler that uses Delegate.Remove. Removing a
        /// handler that is not in the list leaves the delegate as it was, and removing the last one
        /// leaves ahgg null.
        /// </summary>
        private void RemoveSetViewportsHandler(DesignTimeFuncHandler a)
        {
            DesignTimeFuncHandler func = ahgg;
            DesignTimeFuncHandler func2;
            do
            {
                func2 = func;
                DesignTimeFuncHandler value = (DesignTimeFuncHandler)Delegate.Remove(func2, a);
                func = Interlocked.CompareExchange(ref ahgg, value, func2);
            }
            while (func != func2);
        }
        /// <summary>
        /// Same compare-and-swap loop as AddSetViewportsHandler, applied to ahgh.
        /// </summary>
        private void AddRestoreViewportsHandler(DesignTimeFuncHandler a)
        {
            DesignTimeFuncHandler func = ahgh;
            DesignTimeFuncHandler func2;
            do
            {
                func2 = func;
                DesignTimeFuncHandler value = (DesignTimeFuncHandler)Delegate.Combine(func2, a);
                func = Interlocked.CompareExchange(ref ahgh, value, func2);
            }
            while (func != func2);
        }
        /// <summary>
        /// Same compare-and-swap loop as RemoveSetViewportsHandler, applied to ahgh.
        /// </summary>
        private void RemoveRestoreViewportsHandler(DesignTimeFuncHandler a)
        {
            DesignTimeFuncHandler func = ahgh;
            DesignTimeFuncHandler func2;
            do
            {
                func2 = func;
                DesignTimeFuncHandler value = (DesignTimeFuncHandler)Delegate.Remove(func2, a);
                func = Interlocked.CompareExchange(ref ahgh, value, func2);
            }
            while (func != func2);
        }
        /// <summary>
        /// While suspend is true, every UpdateWorkspace call returns at once, including the ones
        /// made by the property setters below. The previous and new flag values are logged before
        /// the flag changes.
        /// </summary>
        public void SuspendUpdate(bool suspend)
        {
            Diagnostic.Logger.Instance.Warn(InstanceId, string.Format(ResourceStrings.nra(-90244236), ahgi, suspend), (Exception)null);
            ahgi = suspend;
        }
        /// <summary>
        /// Every setter in this file that asks for a redraw ends up here. Outside design mode, or
        /// before a render context exists, the call has no effect.
        /// </summary>
        public void UpdateWorkspace()
        {
            if (ahgi)
            {
                return;
            }
            // Design-mode refresh order: rebuild the scene, call the set handler, fit the near and
            // far planes, call the restore handler, then invalidate. The plane adjustment is
            // bracketed by the two handlers.
            if (aiod != null && IsDesignMode())
            {
                UpdateDesignModeScene();
                if (ahgg != null)
                {
                    ahgg();
                }
                // aibz() is used as an index into the viewport list, so the planes are adjusted
                // only when it points at an existing viewport. For example, -1 or a value equal to
                // ajog.Count skips the step.
                if (aibz() >= 0 && aibz() < ajog.Count)
                {
                    AdjustNearAndFarPlanes();
                }
                if (ahgh != null)
                {
                    ahgh();
                }
                Invalidate();
            }
        }
        /// <summary>
        /// Passes the entity list from ahxd() and two values from the bounding-box settings to
        /// ahgr.lio. This happens only when a render context exists and at least one viewport uses
        /// a shadow type other than None.
        /// </summary>
        internal void ProcessShadowMaps()
        {
            if (aiod != null && HasShadowingViewports())
            {
                ahgr.lio(RendererVersion, ahxd(), ahgj.adnz, ahgj.adny, this);
            }
        }
        /// <summary>
        /// Returns early when there are no viewports or no render context. After that, work happens
        /// only if ahxd() yields entities, some viewport casts shadows, and both ahvr() and ahvq()
        /// hold.
        /// </summary>
        internal void RegenerateVisibleEntities()
        {
            if (ajog.Count == 0 || aiod == null)
            {
                return;
            }
            IList<Entity> list = ahxd();
            if (list.Count > 0 && HasShadowingViewports() && ahvr() && ahvq())
            {
                // Makes the same lio call as ProcessShadowMaps, then calls ahll(). A failure in
                // either step is not rethrown: its text goes to ahlo, and ahbw subscribers receive
                // the message, stack trace and the context's GraphicsDataWithError.
                try
                {
                    ahgr.lio(RendererVersion, list, ahgj.adnz, ahgj.adny, this);
                    ahll();
                }
                catch (Exception ex)
                {
                    ahlo(ex.ToString());
                    if (ahbw != null)
                    {
                        ahbw(this, new ErrorOccurredEventArgs(ex.ToString(), ex.StackTrace, aiod.GraphicsDataWithError));
                    }
                }
            }
        }
        /// <summary>
        /// Throws VelsadexException when the workspace has no viewports; call this before code that
        /// indexes ajog.
        /// </summary>
        internal void EnsureViewportsExist()
        {
            if (ajog.Count == 0)
            {
                throw new VelsadexException(ResourceStrings.nra(-90244220));
            }
        }
        /// <summary>
        /// Returns the stored instance itself. The caller shares it with the workspace, which
        /// passes its adnz and adny values to the shadow-map calls.
        /// </summary>
        internal BoundingBoxSettings GetBoundingBoxSettings()
        {
            return ahgj;
        }
        /// <summary>
        /// Disposes the previous settings before replacing them. a must not be null, because its
        /// ParentWorkspace is set to this workspace right away, and a redraw is requested
        /// afterwards.
        /// </summary>
        internal void SetBoundingBoxSettings(BoundingBoxSettings a)
        {
            if (ahgj != null)
            {
                ahgj.Dispose();
            }
            ahgj = a;
            ahgj.ParentWorkspace = this;
            UpdateWorkspace();
        }
        /// <summary>
        /// Each call builds a fresh BoundingBoxSettings, so two workspaces never receive the same
        /// instance from here.
        /// </summary>
        internal static BoundingBoxSettings CreateBoundingBoxSettings()
        {
            return new BoundingBoxSettings();
        }
        [Category("Workspace - User Interface")]
        public ButtonSettings ButtonStyle
        {
            get
            {
                return ahgk;
            }
            // Detaches the outgoing settings by clearing their adop back-reference, then points
            // the new settings' adop at this workspace. A null value is accepted and simply leaves
            // nothing attached. When a render context exists, ahma(null) runs before the redraw.
            set
            {
                if (ahgk != null)
                {
                    ahgk.adop = null;
                }
                ahgk = value;
                if (ahgk != null)
                {
                    ahgk.adop = this;
                }
                if (aiod != null)
                {
                    ahma(null);
                }
                UpdateWorkspace();
            }
        }
        /// <summary>
        /// Calls adph() on the current settings, so ahgk must be set whenever the designer asks
        /// whether to save this property.
        /// </summary>
        internal bool ShouldSerializeButtonStyle()
        {
            return ahgk.adph();
        }
        /// <summary>
        /// Goes through the ButtonStyle setter, so the old settings are detached and the new ones
        /// attached before ahma and the redraw run again here.
        /// </summary>
        internal void ResetButtonStyle()
        {
            ButtonStyle = new ButtonSettings();
            if (aiod != null)
            {
                ahma(null);
            }
            UpdateWorkspace();
        }
        [Description("If true, curve direction is displayed.")]
        [Category("Workspace")]
        public bool ShowCurveDirection
        {
            get
            {
                return ahgl;
            }
            set
            {
                ahgl = value;
                UpdateWorkspace();
            }
        }
        /// <summary>
        /// The property defaults to false, so it is saved only when it is true.
        /// </summary>
        private bool ShouldSerializeShowCurveDirection()
        {
            return ahgl;
        }
        private void ResetShowCurveDirection()
        {
            ahgl = false;
            UpdateWorkspace();
        }
        /// <summary>
        /// ahgm is indexed from 0 to 7 by the GetLightN/SetLightN pairs below, so it must hold at
        /// least eight entries.
        /// </summary>
        internal LightSettings GetLight0()
        {
            return ahgm[0];
        }
        /// <summary>
        /// Each SetLightN replaces its slot, then calls ApplyLightSettings to push the change to
        /// the context and redraw.
        /// </summary>
        internal void SetLight0(LightSettings a)
        {
            ahgm[0] = a;
            ApplyLightSettings();
        }
        /// <summary>
        /// When a render context exists, light attributes are reprocessed (with both flags false)
        /// before the redraw. Without a context, only UpdateWorkspace runs, and that call does
        /// nothing outside design mode.
        /// </summary>
        private void ApplyLightSettings()
        {
            if (aiod != null)
            {
                aiod.ProcessLightAttributes(false, false);
            }
            UpdateWorkspace();
        }
        /// <summary>
        /// Builds the light from the vector (1, 1, -1), the colors RGB(204, 204, 204) and RGB(63,
        /// 63, 63), and three true flags.
        /// </summary>
        internal static LightSettings CreateKeyLightSettings()
        {
            return new LightSettings(new Vector3D(1.0, 1.0, -1.0), Color.FromArgb(204, 204, 204), Color.FromArgb(63, 63, 63), true, true, true);
        }
        /// <summary>
        /// Matches CreateBackLightSettings except that the vector's z component is -1 here instead
        /// of +1.
        /// </summary>
        internal static LightSettings CreateFillLightSettings()
        {
            return new LightSettings(new Vector3D(-1.0, 0.5, -1.0), Color.FromArgb(63, 63, 63), Color.Black, true, true, false);
        }
        internal static LightSettings CreateBackLightSettings()
        {
            return new LightSettings(new Vector3D(-1.0, 0.5, 1.0), Color.FromArgb(63, 63, 63), Color.Black, true, true, false);
        }
        /// <summary>
        /// Uses the vector (1, 1, 1), RGB(79, 79, 79) and black. The first two flags are true and
        /// the third is false.
        /// </summary>
        internal static LightSettings CreateTopLightSettings()
        {
            return new LightSettings(new Vector3D(1.0, 1.0, 1.0), Color.FromArgb(79, 79, 79), Color.Black, true, true, false);
        }
        /// <summary>
        /// This and the three Alt variants below build identical settings: Vector3D.AxisY, white
        /// twice, then flags true, false, false.
        /// </summary>
        internal static LightSettings CreateOverheadLightSettings()
        {
            return new LightSettings(Vector3D.AxisY, Color.White, Color.White, true, false, false);
        }
        internal static LightSettings CreateOverheadLightSettingsAlt1()
        {
            return new LightSettings(Vector3D.AxisY, Color.White, Color.White, true, false, false);
        }
        internal static LightSettings CreateOverheadLightSettingsAlt2()
        {
            return new LightSettings(Vector3D.AxisY, Color.White, Color.White, true, false, false);
        }
        internal static LightSettings CreateOverheadLightSettingsAlt3()
        {
            return new LightSettings(Vector3D.AxisY, Color.White, Color.White, true, false, false);
        }
        internal LightSettings GetLight1()
        {
            return ahgm[1];
        }
        internal void SetLight1(LightSettings a)
        {
            ahgm[1] = a;
            ApplyLightSettings();
        }
        internal LightSettings GetLight2()
        {
            return ahgm[2];
        }
        internal void SetLight2(LightSettings a)
        {
            ahgm[2] = a;
            ApplyLightSettings();
        }
        internal LightSettings GetLight3()
        {
            return ahgm[3];
        }
        internal void SetLight3(LightSettings a)
        {
            ahgm[3] = a;
            ApplyLightSettings();
        }
        internal LightSettings GetLight4()
        {
            return ahgm[4];
        }
        internal void SetLight4(LightSettings a)
        {
            ahgm[4] = a;
            ApplyLightSettings();
        }
        internal LightSettings GetLight5()
        {
            return ahgm[5];
        }
        internal void SetLight5(LightSettings a)
        {
            ahgm[5] = a;
            ApplyLightSettings();
        }
        internal LightSettings GetLight6()
        {
            return ahgm[6];
        }
        internal void SetLight6(LightSettings a)
        {
            ahgm[6] = a;
            ApplyLightSettings();
        }
        internal LightSettings GetLight7()
        {
            return ahgm[7];
        }
        internal void SetLight7(LightSettings a)
        {
            ahgm[7] = a;
            ApplyLightSettings();
        }
        internal Color GetBackgroundColor()
        {
            return ahgn;
        }
        /// <summary>
        /// Stores the color and requests a redraw. Nothing is sent to the render context here.
        /// </summary>
        internal void SetBackgroundColor(Color a)
        {
            ahgn = a;
            UpdateWorkspace();
        }
        internal Material GetDefaultMaterial()
        {
            return ahap.DefaultMaterial;
        }
        /// <summary>
        /// The material lives on ahap. The null-conditional call lets this run before a render
        /// context exists. Once one exists, materials are reprocessed before the redraw.
        /// </summary>
        internal void SetDefaultMaterial(Material a)
        {
            ahap.DefaultMaterial = a;
            aiod?.ProcessMaterial();
            UpdateWorkspace();
        }
        /// <summary>
        /// Default depth offset of 0.0. SetDepthOffset does not request a redraw, so a new value
        /// only shows on the next update.
        /// </summary>
        internal static double GetDefaultDepthOffset()
        {
            return 0.0;
        }
        internal double GetDepthOffset()
        {
            return ahgo;
        }
        internal void SetDepthOffset(double a)
        {
            ahgo = a;
        }
        internal double GetLineSpacing()
        {
            return ahgp;
        }
        internal void SetLineSpacing(double a)
        {
            ahgp = a;
        }
        /// <summary>
        /// Default of 0.2 for the line spacing kept in ahgp. Like the depth offset, setting it does
        /// not trigger a redraw.
        /// </summary>
        internal static double GetDefaultLineSpacing()
        {
            return 0.2;
        }
        /// <summary>
        /// Requests the redraw first, then casts a to ClippingPlane, so a must be that type or the
        /// cast throws. It then sets the plane's workspace back-reference and lets the plane
        /// correct its default layer name.
        /// </summary>
        private void AttachClippingPlane(ClippingPlaneBase a)
        {
            UpdateWorkspace();
            ClippingPlane clippingPlane = (ClippingPlane)a;
            clippingPlane.workspace = this;
            clippingPlane.CheckAndFixDefaultLayerName();
        }
        /// <summary>
        /// ahgq is indexed from 0 to 5 by the GetClippingPlaneN/SetClippingPlaneN pairs, so it must
        /// hold at least six planes. Each getter casts its entry to ClippingPlane.
        /// </summary>
        internal ClippingPlane GetClippingPlane0()
        {
            return (ClippingPlane)ahgq[0];
        }
        internal void SetClippingPlane0(ClippingPlane a)
        {
            // The plane is stored before AttachClippingPlane runs, and that method reads it back
            // from the same slot.
            ahgq[0] = a;
            AttachClippingPlane(ahgq[0]);
        }
        internal ClippingPlane GetClippingPlane1()
        {
            return (ClippingPlane)ahgq[1];
        }
        internal void SetClippingPlane1(ClippingPlane a)
        {
            ahgq[1] = a;
            AttachClippingPlane(ahgq[1]);
        }
        internal ClippingPlane GetClippingPlane2()
        {
            return (ClippingPlane)ahgq[2];
        }
        internal void SetClippingPlane2(ClippingPlane a)
        {
            ahgq[2] = a;
            AttachClippingPlane(ahgq[2]);
        }
        internal ClippingPlane GetClippingPlane3()
        {
            return (ClippingPlane)ahgq[3];
        }
        internal void SetClippingPlane3(ClippingPlane a)
        {
            ahgq[3] = a;
            AttachClippingPlane(ahgq[3]);
        }
        internal ClippingPlane GetClippingPlane4()
        {
            return (ClippingPlane)ahgq[4];
        }
        internal void SetClippingPlane4(ClippingPlane a)
        {
            ahgq[4] = a;
            AttachClippingPlane(ahgq[4]);
        }
        internal ClippingPlane GetClippingPlane5()
        {
            return (ClippingPlane)ahgq[5];
        }
        internal void SetClippingPlane5(ClippingPlane a)
        {
            ahgq[5] = a;
            AttachClippingPlane(ahgq[5]);
        }
        /// <summary>
        /// Looks up the display-mode settings for each viewport's agor through ahrb, and stops at
        /// the first one whose shadow type is not None. With no viewports it returns false.
        /// </summary>
        internal bool HasShadowingViewports()
        {
            for (int i = 0; i < ajog.Count; i++)
            {
                if (ahrb(ajog[i].agor).adwk != shadowType.None)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Runs the semi-transparent pass and the hidden-line silhouette preprocessing only when at
        /// least one viewport needs them. The silhouette step receives Entities.baseList with no
        /// parents and the workspace's blocks.
        /// </summary>
        internal void PrepareSemiTransparentAndSilhouettes()
        {
            if (AnyViewportNeedsSemiTransparent())
            {
                ProcessSemiTransparent();
            }
            if (AnyViewportInHiddenLines())
            {
                HiddenLinesView.PreProcessSilhouettesForDraw(Entities.baseList, new PreProcessSilhouettesParams
                {
                    Parents = null,
                    Blocks = Blocks
                });
            }
        }
        /// <summary>
        /// Prepares for display mode a only the work the viewports have not already triggered. The
        /// semi-transparent pass runs when no viewport needed it, accurate transparency is on, and
        /// a needs it. Silhouettes are preprocessed when no viewport is in HiddenLines but a is.
        /// </summary>
        internal void PrepareForDisplayMode(displayType a)
        {
            if (!AnyViewportNeedsSemiTransparent() && AccurateTransparency && NeedsSemiTransparent(a))
            {
                ProcessSemiTransparent();
            }
            if (!AnyViewportInHiddenLines() && a == displayType.HiddenLines)
            {
                HiddenLinesView.PreProcessSilhouettesForDraw(Entities, new PreProcessSilhouettesParams
                {
                    Parents = null,
                    Blocks = Blocks
                });
            }
        }
        /// <summary>
        /// Trace: Wireframe gives false. HiddenLines gives true only when the hidden-lines
        /// ColorMethod differs from its enum default. Every other mode gives true.
        /// </summary>
        private bool NeedsSemiTransparent(displayType a)
        {
            return a != displayType.Wireframe && (a != displayType.HiddenLines || ahhg.ColorMethod != default(hiddenLinesColorMethodType));
        }
        /// <summary>
        /// Tests each viewport's agor field against HiddenLines and returns at the first match.
        /// </summary>
        private bool AnyViewportInHiddenLines()
        {
            foreach (object viewport in ajog)
            {
                if (((Viewport)viewport).agor == displayType.HiddenLines)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Always false while AccurateTransparency is off. Otherwise it is true as soon as one
        /// viewport's DisplayMode passes NeedsSemiTransparent.
        /// </summary>
        private bool AnyViewportNeedsSemiTransparent()
        {
            if (AccurateTransparency)
            {
                foreach (Viewport viewport in ajog)
                {
                    if (NeedsSemiTransparent(viewport.DisplayMode))
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        internal BorderSettings GetBorderSettings()
        {
            return ahgs;
        }
        /// <summary>
        /// Stores the settings, runs ahkw(), then requests a redraw.
        /// </summary>
        internal void SetBorderSettings(BorderSettings a)
        {
            ahgs = a;
            ahkw();
            UpdateWorkspace();
        }
        [Category("Workspace")]
        [Description("Backface color, shared by all viewports.")]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal BackfaceSettings SharedBackfaceSettings
        {
            get
            {
                return ahgt;
            }
            set
            {
                ahgt = value;
                UpdateWorkspace();
            }
        }
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public AmbientOcclusionSettings AmbientOcclusion
        {
            get
            {
                return ahgu;
            }
            // Disposes and clears the context's aoCompositing before storing the new settings, so
            // no compositing object built for the old settings stays attached. This setter reads
            // aiod without a null check, so a render context must exist.
            set
            {
                ((CompositingBase)aiod.aoCompositing)?.Dispose();
                aiod.aoCompositing = null;
                ahgu = value;
                UpdateWorkspace();
            }
        }
        [Category("Ambient Occlusion")]
        [Description("Ambient Occlusion settings, shared by all viewports.")]
        public bool EnableAmbientOcclusion
        {
            // Reads false when no AmbientOcclusion settings are set. The setter silently does
            // nothing in that case.
            get
            {
                return AmbientOcclusion?.Enabled ?? false;
            }
            set
            {
                if (AmbientOcclusion != null)
                {
                    AmbientOcclusion.Enabled = value;
                }
            }
        }
        /// <summary>
        /// Saved only when the value differs from AmbientOcclusionSettings.DefaultEnabled. The
        /// reset below writes that same default back through the property.
        /// </summary>
        private bool ShouldSerializeEnableAmbientOcclusion()
        {
            return !(EnableAmbientOcclusion == AmbientOcclusionSettings.DefaultEnabled);
        }
        private void ResetEnableAmbientOcclusion()
        {
            EnableAmbientOcclusion = AmbientOcclusionSettings.DefaultEnabled;
        }
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public SelectionSettings Selection
        {
            get
            {
                return ahgv;
            }
            set
            {
                ahgv = value;
                UpdateWorkspace();
            }
        }
        [Description("Color of selected entities, shared by all viewports.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Obsolete("Use SelectionSettings Workspace.Selection instead.")]
        [Category("Workspace - Selection")]
        [Browsable(false)]
        public Color SelectionColor
        {
            // Forwards to Selection.Color, so Selection must be set. The serialize and reset
            // methods compare against SelectionSettings.aflz().
            get
            {
                return Selection.Color;
            }
            set
            {
                Selection.Color = value;
            }
        }
        private bool ShouldSerializeSelectionColor()
        {
            return Selection.Color != SelectionSettings.aflz();
        }
        private void ResetSelectionColor()
        {
            Selection.Color = SelectionSettings.aflz();
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Obsolete("Use SelectionSettings Workspace.Selection instead.")]
        [Browsable(false)]
        [Description("Color of dynamic selection, shared by all viewports.")]
        [Category("Workspace - Selection")]
        public Color SelectionColorDynamic
        {
            // Forwards to Selection.ColorDynamic. The default used for saving and resetting comes
            // from SelectionSettings.afmc().
            get
            {
                return Selection.ColorDynamic;
            }
            set
            {
                Selection.ColorDynamic = value;
            }
        }
        private bool ShouldSerializeSelectionColorDynamic()
        {
            return Selection.ColorDynamic != SelectionSettings.afmc();
        }
        internal void ResetSelectionColorDynamic()
        {
            Selection.ColorDynamic = SelectionSettings.afmc();
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Description("The line weight scale factor for selected entities, shared by all viewports.")]
        [Obsolete("Use SelectionSettings Workspace.Selection instead.")]
        [Category("Workspace - Selection")]
        [Browsable(false)]
        public float SelectionLineWeightScaleFactor
        {
            // Forwards to Selection.LineWeightScaleFactor. The default used for saving and
            // resetting comes from SelectionSettings.afmf().
            get
            {
                return Selection.LineWeightScaleFactor;
            }
            set
            {
                Selection.LineWeightScaleFactor = value;
            }
        }
        private bool ShouldSerializeSelectionLineWeightScaleFactor()
        {
            return Selection.LineWeightScaleFactor != SelectionSettings.afmf();
        }
        internal void ResetSelectionLineWeightScaleFactor()
        {
            Selection.LineWeightScaleFactor = SelectionSettings.afmf();
        }
        [Category("Workspace - Display Settings")]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [Description("Display Settings for Wireframe mode, shared by all viewports.")]
        internal DisplayModeSettings WireframeDisplaySettings
        {
            get
            {
                return ahgw;
            }
            set
            {
                ahgw = value;
                UpdateWorkspace();
            }
        }
        /// <summary>
        /// The Create* factories for the display-mode settings each return a new instance with
        /// default construction.
        /// </summary>
        internal static DisplayModeSettings CreateDisplayModeSettings()
        {
            return new DisplayModeSettings();
        }
        internal static DisplayModeSettingsShaded CreateDisplayModeSettingsShaded()
        {
            return new DisplayModeSettingsShaded();
        }
        internal static DisplayModeSettingsFlat CreateDisplayModeSettingsFlat()
        {
            return new DisplayModeSettingsFlat();
        }
        [Description("Display Settings for Shaded mode, shared by all viewports.")]
        [Category("Workspace - Display Settings")]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal DisplayModeSettingsShaded ShadedDisplaySettings
        {
            get
            {
                return ahgx;
            }
            set
            {
                ahgx = value;
                UpdateWorkspace();
            }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [Description("Display Settings for Flat mode, shared by all viewports.")]
        [Category("Workspace - Display Settings")]
        internal DisplayModeSettingsFlat FlatDisplaySettings
        {
            get
            {
                return ahgy;
            }
            set
            {
                ahgy = value;
                UpdateWorkspace();
            }
        }
        internal static DisplayModeSettingsRendered CreateDisplayModeSettingsRendered()
        {
            return new DisplayModeSettingsRendered();
        }
        [Description("Display Settings for Rendered mode, shared by all viewports.")]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [Category("Workspace - Display Settings")]
        internal DisplayModeSettingsRendered RenderedDisplaySettings
        {
            get
            {
                return ahgz;
            }
            set
            {
                ahgz = value;
                UpdateWorkspace();
            }
        }
        [Description("Coordinate system orientation mode.")]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [Category("Workspace")]
        internal orientationType OrientationMode
        {
            get
            {
                return ahha;
            }
            set
            {
                // changed must be captured before ahha is overwritten. It later gates the
                // per-viewport callbacks, so setting the same value again skips them.
                bool changed = ahha != value;
                ahha = value;
                // With no viewports, the new value is stored and nothing else runs.
                if (ajog.Count == 0)
                {
                    return;
                }
                // When the render context supports shaders, ahmj() runs before any camera is
                // touched.
                if (aiod != null && aiod.ShadersSupported)
                {
                    ahmj();
                }
                if (IsDesignMode())
                {
                    // In design mode, each camera gets an extra quarter turn about X: +90 degrees
                    // when the new mode is the enum's default member, -90 otherwise. The turn is
                    // multiplied onto the left of the camera's current rotation.
                    Quaternion rotation = ((ahha == default(orientationType)) ? new Quaternion(Vector3D.AxisX, 90.0) : new Quaternion(Vector3D.AxisX, -90.0));
                    foreach (Viewport item in ajog)
                    {
                        item.Camera.Rotation = rotation * item.Camera.Rotation;
                    }
                }
                // Shadow maps are rebuilt after the cameras turn, and before each viewport's agph
                // callback receives fresh compile and regen parameters plus the new mode.
                ProcessShadowMaps();
                foreach (Viewport item2 in ajog)
                {
                    if (item2.agph != null & changed && aiod != null)
                    {
                        item2.agph(item2, new CompileParams(this), new RegenParams(Entities), OrientationMode);
                    }
                }
                // Zoom-fit comes after the rotation so the rotated cameras frame the scene. A
                // redraw follows.
                if (IsDesignMode())
                {
                    ZoomFit();
                    UpdateWorkspace();
                }
            }
        }
        [Description("Frame per second rate text visibility status.")]
        [Category("Workspace")]
        public bool ShowFps
        {
            get
            {
                return ahhb;
            }
            set
            {
                ahhb = value;
                UpdateWorkspace();
            }
        }
        /// <summary>
        /// ShowFps defaults to false, so it is saved only when true.
        /// </summary>
        private bool ShouldSerializeShowFps()
        {
            return ahhb;
        }
        internal void ResetShowFps()
        {
            ahhb = false;
            UpdateWorkspace();
        }
        /// <summary>
        /// Forwards to ahac.Units.
        /// </summary>
        [Obsolete("Use CurrentBlock.Units instead.")]
        internal Geometry.linearUnitsType Units
        {
            get
            {
                return ahac.Units;
            }
            set
            {
                ahac.Units = value;
            }
        }
        internal float GetLineWeightScale()
        {
            return ahhc;
        }
        /// <summary>
        /// Stores the scale only. No redraw is requested.
        /// </summary>
        internal void SetLineWeightScale(float a)
        {
            ahhc = a;
        }
        [Description("Wait cursor mode. Controls if and when the wait cursor is displayed.")]
        [Category("Workspace")]
        public waitCursorType WaitCursorMode
        {
            get
            {
                return ahhd;
            }
            set
            {
                ahhd = value;
            }
        }
        /// <summary>
        /// The default is RegenAndBoundingBox, and only other values are saved.
        /// </summary>
        private bool ShouldSerializeWaitCursorMode()
        {
            return ahhd != waitCursorType.RegenAndBoundingBox;
        }
        internal void ResetWaitCursorMode()
        {
            ahhd = waitCursorType.RegenAndBoundingBox;
        }
        /// <summary>
        /// The value lives on ahap. Its description ties it to viewport initialization, and
        /// changing it here does not touch an existing render context.
        /// </summary>
        [Description("If true, OpenGL accelerated hardware modes are requested during viewport initialization. Set to false if the OpenGL hardware acceleration causes display problems.")]
        [Category("Workspace - Initialization")]
        public bool AskForHardwareAcceleration
        {
            get
            {
                return ahap.askForHwAcc;
            }
            set
            {
                ahap.askForHwAcc = value;
            }
        }
        private bool ShouldSerializeAskForHardwareAcceleration()
        {
            return ahap.askForHwAcc != GetDefaultAskForHardwareAcceleration();
        }
        internal void ResetAskForHardwareAcceleration()
        {
            ahap.askForHwAcc = GetDefaultAskForHardwareAcceleration();
        }
        /// <summary>
        /// Hardware acceleration is requested by default, so only false is saved.
        /// </summary>
        private static bool GetDefaultAskForHardwareAcceleration()
        {
            return true;
        }
        [Category("Workspace - Initialization")]
        [Description("Asks for the Direct3D feature level 9_3.")]
        public bool AskForDirect3DLevel9_3
        {
            get
            {
                return ahap.askForLevel9_3;
            }
            set
            {
                ahap.askForLevel9_3 = value;
            }
        }
        /// <summary>
        /// Default false, so it is saved only when set to true.
        /// </summary>
        private bool ShouldSerializeAskForDirect3DLevel9_3()
        {
            return ahap.askForLevel9_3;
        }
        internal void ResetAskForDirect3DLevel9_3()
        {
            ahap.askForLevel9_3 = false;
        }
        [Category("Workspace - Initialization")]
        [Description("If true, Full Screen Anti-Aliasing modes are requested during viewport initialization. The number of samples can be set with the AntiAliasingSamples property.")]
        public bool AskForAntiAliasing
        {
            get
            {
                return ahap.askForAntiAliasing;
            }
            set
            {
                ahap.askForAntiAliasing = value;
            }
        }
        /// <summary>
        /// Default false, so it is saved only when set to true.
        /// </summary>
        private bool ShouldSerializeAskForAntiAliasing()
        {
            return ahap.askForAntiAliasing;
        }
        internal void ResetAskForAntiAliasing()
        {
            ahap.askForAntiAliasing = false;
        }
        [Category("Workspace")]
        [Description("Gets or sets a value indicating if full screen anti-aliasing is enabled. Available only if AskForAntiAliasing property is set to true in the constructor.")]
        public bool AntiAliasing
        {
            get
            {
                return ahap.AntiAliasing;
            }
            // Stores the flag on ahap. When a render context exists, anti-aliasing is updated on
            // it before the redraw.
            set
            {
                ahap.AntiAliasing = value;
                if (aiod != null)
                {
                    aiod.UpdateAntialiasing();
                }
                UpdateWorkspace();
            }
        }
        private bool ShouldSerializeAntiAliasing()
        {
            return AntiAliasing;
        }
        internal void ResetAntiAliasing()
        {
            AntiAliasing = false;
            UpdateWorkspace();
        }
        [Category("Workspace - Initialization")]
        [Description("Gets or sets the number of desired samples for Full Screen Anti-Aliasing. The Full Screen Anti-alasing can be set with the AskForAntiAliasing property.")]
        public antialiasingSamplesNumberType AntiAliasingSamples
        {
            get
            {
                return ahap.antialiasingSamples;
            }
            set
            {
                ahap.antialiasingSamples = value;
            }
        }
        /// <summary>
        /// The default sample count is _4x. Any other value is saved, and the reset restores _4x.
        /// </summary>
        private bool ShouldSerializeAntiAliasingSamples()
        {
            return AntiAliasingSamples != antialiasingSamplesNumberType._4x;
        }
        private void ResetAntiAliasingSamples()
        {
            AntiAliasingSamples = antialiasingSamplesNumberType._4x;
        }
        [Category("Workspace - OpenGL")]
        [Description("The company responsible for this GL implementation. This name does not change from release to release.")]
        public string RendererVendor
        {
            // Returns an empty string on Direct3D. Only an OpenGL context reports a vendor name.
            // This getter, like the other renderer queries below, reads aiod without a null check.
            get
            {
                if (!aiod.IsDirect3D)
                {
                    return aiod.VendorName;
                }
                return string.Empty;
            }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public Version ShadingLanguageVersion
        {
            get
            {
                // On Direct3D this returns new Version(), which is 0.0. Otherwise aiod is cast to
                // OglRenderContext to read the real value.
                if (!aiod.IsDirect3D)
                {
                    return ((OglRenderContext)aiod).ShadingLanguageVersion;
                }
                return new Version();
            }
        }
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string OpenglExtensions
        {
            get
            {
                // Returns an empty string on Direct3D. Otherwise the extension string is read from
                // the OpenGL context.
                if (aiod.IsDirect3D)
                {
                    return string.Empty;
                }
                return ((OglRenderContext)aiod).OpenglExtensions;
            }
        }
        [Description("The maximum texture size allowed on current OpenGL implementation (in pixel).")]
        [Category("Workspace - Graphics")]
        public int MaxTextureSize
        {
            get
            {
                return aiod.MaxTextureSize();
            }
        }
        [Description("Name of the renderer. This name is typically specific to a particular configuration of a hardware platform. It does not change from release to release.")]
        [Category("Workspace - Graphics")]
        public string RendererName
        {
            // TrimEnd(new char[1]) trims trailing '\0' characters, so padding after the name does
            // not appear in the returned string.
            get
            {
                return aiod.RendererName.TrimEnd(new char[1]);
            }
        }
        [Category("Workspace - Graphics")]
        [Description("Renderer version.")]
        public Version RendererVersion
        {
            get
            {
                return aiod.RendererVersion;
            }
        }
        internal int GetTessellationLevel()
        {
            return ahhe;
        }
        /// <summary>
        /// Stores the level, then calls ahor() and ahok(), in that order. No UpdateWorkspace call
        /// is made here.
        /// </summary>
        internal void SetTessellationLevel(int a)
        {
            ahhe = a;
            ahor();
            ahok();
        }
        /// <summary>
        /// Default tessellation level of 10.
        /// </summary>
        internal static int GetDefaultTessellationLevel()
        {
            return 10;
        }
        [Category("Workspace - Performance")]
        [Description("Gets or sets the maximum number of pattern repetitions allowed between two vertices of a curve.")]
        public int MaxPatternRepetitions
        {
            get
            {
                return ahac.MaxPatternRepetitions;
            }
            set
            {
                ahac.MaxPatternRepetitions = value;
            }
        }
        /// <summary>
        /// The limit lives on ahac. The default is 1000, and only other values are saved.
        /// </summary>
        private bool ShouldSerializeMaxPatternRepetitions()
        {
            return MaxPatternRepetitions != 1000;
        }
        internal void ResetMaxPatternRepetitions()
        {
            MaxPatternRepetitions = 1000;
        }
        [Category("Workspace - Performance")]
        [Description("Gets or sets the maximum number of hatch pattern lines allowed for an Hatch.")]
        public int MaxHatchPatternLines
        {
            get
            {
                return ahac.MaxHatchPatternLines;
            }
            set
            {
                ahac.MaxHatchPatternLines = value;
            }
        }
        /// <summary>
        /// The default is 1,000,000 lines, and only other values are saved.
        /// </summary>
        private bool ShouldSerializeMaxHatchPatternLines()
        {
            return MaxHatchPatternLines != 1000000;
        }
        internal void ResetMaxHatchPatternLines()
        {
            MaxHatchPatternLines = 1000000;
        }
        [Description("Gets or sets the modality used by IsInFrustum() method.")]
        [Category("Workspace - Performance")]
        public perspectiveFitType IsInFrustumMode
        {
            get
            {
                return ahhf;
            }
            set
            {
                ahhf = value;
            }
        }
        /// <summary>
        /// The default is the enum's default member, and only other values are saved.
        /// </summary>
        private bool ShouldSerializeIsInFrustumMode()
        {
            return ahhf != default(perspectiveFitType);
        }
        internal void ResetIsInFrustumMode()
        {
            ahhf = default(perspectiveFitType);
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [Category("Workspace - Display Settings")]
        [Description("Hidden Lines settings.")]
        internal HiddenLinesSettings HiddenLines
        {
            get
            {
                return ahhg;
            }
            // Once a render context exists, the user-interface elements are recompiled after the
            // settings are swapped, and before the redraw.
            set
            {
                ahhg = value;
                if (aiod != null)
                {
                    CompileUserInterfaceElements();
                }
                UpdateWorkspace();
            }
        }
        /// <summary>
        /// Each call returns new HiddenLinesSettings built with default construction.
        /// </summary>
        internal static HiddenLinesSettings CreateHiddenLinesSettings()
        {
            return new HiddenLinesSettings();
        }
    }
}
