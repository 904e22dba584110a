/*
 * Every report section for one connection is built from dependencies gathered once in the
 * constructor. The constructor stores the injected services and then derives five per-connection
 * helpers: image storage, row images, design images, clipping-box images and viewport settings.
 * Each call to Create builds one section and passes it only the subset it needs, so many sections
 * share the same service instances; image-producing sections share one imageStorageService in
 * particular. The helpers are built at the end of the constructor, so they are ready before any
 * Create call. Nullable reference annotations are switched off for the whole file.
 */
#nullable disable
using System;
using System.Globalization;
using SyneLin.OpenModel;
using PrideZa.Connections.PresentationLogic.Factories;
using PrideZa.Connections.PresentationLogic.Services;
using PrideZa.Connections.Report.DTOs;
using PrideZa.Connections.Report.Formulas;
using PrideZa.Connections.Report.Intentions;
using PrideZa.Connections.Report.Providers;
using PrideZa.Connections.Report.Sections;
using PrideZa.Connections.Report.Services;
using PrideZa.Connections.Report.Tables;
using PrideZa.Connections.Report.Tools;
using PrideZa.ConnectionBasicTypes.SharedSettings;
using PrideZa.ConnectionChecks.ConnectionPlugIn.Factories;
using PrideZa.Models.Connection;
using PrideZa.Public;
using PrideZa.Services.Connections.GalleryProvider.Services;

namespace PrideZa.Connections.Report.Factories;

/// <summary>
/// Maps each report item to the section object that renders it. One instance serves a single
/// connection, since the connection id, model and results are fixed at construction.
/// </summary>
internal class ReportSectionFactory : IReportSectionFactory
{
    /// <summary>
    /// Sections use this culture for their text, and every Image2DSettings built in Create also
    /// takes it with a name. Sizes are set per item: 200×200 for detailed cross sections and
    /// 600×400 for the stiffness and capacity charts. The overall check image passes null settings
    /// instead.
    /// </summary>
    private readonly CultureInfo cultureInfo;
    /// <summary>
    /// Passed to nearly every section. Create also reads captions from it by key, such as
    /// "AxonometricView" or "StrainCheck", so a renamed key changes the caption of the matching
    /// image section.
    /// </summary>
    private readonly IConnectionChecksResourceProvider connectionChecksResourceProvider;
    /// <summary>
    /// Geometry source for the sections. Create reads Beams, AllConnectors, ConnectorGrids and Name
    /// from it, and it also feeds both image creators built in the constructor.
    /// </summary>
    private readonly SyneLin.Connections.Model.IConnectionModel connectionModel;
    /// <summary>
    /// Besides being passed through, it drives one choice in Create: DesignMembersForcesAndSupports
    /// gets true only when this equals AnalysisCheckType.Resistance. For example, Resistance gives
    /// true and any other analysis type gives false.
    /// </summary>
    private readonly ConModeler.ConnectionPlugIn.ConnectionHeaderData.AnalysisCheckType analysisType;
    /// <summary>
    /// Read without null checks by the check sections. The two stiffness image items read
    /// Stiffnesess and StiffnesessAxial from it, and the capacity image item reads TotalCapacity,
    /// each passing that collection's Values.
    /// </summary>
    private readonly ConModeler.ConnectionPlugIn.CheckResultsData resultsData;
    /// <summary>
    /// Goes to most check sections and to the viewport settings factory built in the constructor.
    /// The report setup therefore shapes both the check tables and the views of the design and
    /// check images.
    /// </summary>
    private readonly ConModeler.ConnectionPlugIn.ReportSetupData reportSetupData;
    /// <summary>
    /// Passed only to the check sections for plates, bolts, preloaded bolts, pins, anchors, anchors
    /// in compression, welds, concrete blocks and base plate shear. The local deformation and
    /// timber bolt checks do not receive it.
    /// </summary>
    private readonly ICodeObjFactory codeObjFactory;
    /// <summary>
    /// Kept apart from the constructor's "storage" argument. Only the two gallery sections,
    /// CheckGalleryImage and DesignGalleryImage, receive it.
    /// </summary>
    private readonly IBlobStorage galleryStorage;
    /// <summary>
    /// One renderer is shared by both image creators and by the strain, stress, overall,
    /// temperature, buckling and gallery check images, so all of them draw through the same
    /// instance.
    /// </summary>
    private readonly IModelImageRenderer modelImageRenderer;
    /// <summary>
    /// Supplies table managers to the summary and the check sections, including CheckBuckling,
    /// which receives it without report setup data.
    /// </summary>
    private readonly ITableManagerProvider tableManagerProvider;
    /// <summary>
    /// Built in the constructor from the connection id and the storage argument. Every section that
    /// stores images, including user notes, charts, design, check and bill-of-material images,
    /// writes through this single instance.
    /// </summary>
    private readonly IImageStorageService imageStorageService;
    /// <summary>
    /// Built in the constructor. Only the bolt, preloaded bolt, anchor and anchor-in-compression
    /// checks receive it, for images tied to table rows.
    /// </summary>
    private readonly IImagesForRowsProvider imagesForRowsProvider;
    /// <summary>
    /// Reaches fire design settings, cost estimation, the bill-of-material sections and the check
    /// images. The two image creators receive it too.
    /// </summary>
    private readonly ISteelSettingsProvider steelSettingsProvider;
    /// <summary>
    /// Built in the constructor together with this connection's calculation cases. The four
    /// fixed-view design images, DesignMaterialsWithImage and DesignGalleryImage use it.
    /// </summary>
    private readonly IDesignImageCreator designImageCreator;
    /// <summary>
    /// Its CalcCases are handed to the design image creator once, at construction. The check
    /// images, the buckling image and the check gallery also receive the whole object.
    /// </summary>
    private readonly ConModeler.ConnectionPlugIn.IConItemFEM conItemFem;
    /// <summary>
    /// Only CheckGalleryImage receives it.
    /// </summary>
    private readonly ConModeler.ConnectionPlugIn.IConItemChecks conItemChecks;
    /// <summary>
    /// Built in the constructor without calculation cases. It serves ClippingBoxImages,
    /// BillOfMaterialComplete and DesignGalleryImage.
    /// </summary>
    private readonly IClippingBoxImageCreator clippingBoxImageCreator;
    /// <summary>
    /// Given to the sections that render result presentations: the strain, stress, overall and
    /// temperature check images, the buckling image and the check gallery.
    /// </summary>
    private readonly IResultsDataFactory resultsDataFactory;
    /// <summary>
    /// Shared 2D renderer. It is used by the row image provider, detailed cross sections, check
    /// images, the buckling image, the check gallery and all three bill-of-material sections.
    /// </summary>
    private readonly IScene2DRenderer scene2DRenderer;
    /// <summary>
    /// The same collector instance reaches every check section that takes one, from plates through
    /// fatigue welds and stiffness. CheckSummary and CheckBuckling do not receive it.
    /// </summary>
    private readonly ISymbolExplanationCollector symbolExplanationCollector;
    /// <summary>
    /// Its DataContract supplies loads, forces, beams, materials, bolt assemblies, cross sections
    /// and header data to many sections. It is dereferenced without null checks, so a missing
    /// contract fails in those sections.
    /// </summary>
    private readonly IConnectionDataModel connectionDataModel;
    /// <summary>
    /// Passed to CheckStiffness and ConnectionSummary only.
    /// </summary>
    private readonly SyneLin.Common.TypeReport typeReport;
    /// <summary>
    /// Passed only to the two gallery sections, together with galleryStorage.
    /// </summary>
    private readonly IGalleryProviderService galleryProviderService;
    /// <summary>
    /// Used by the two gallery sections only.
    /// </summary>
    private readonly IConnectionDrawingSetupFactory connectionDrawingSetupFactory;
    /// <summary>
    /// Only CheckGalleryImage receives it.
    /// </summary>
    private readonly ICheckSetupDataFactory checkSetupDataFactory;
    /// <summary>
    /// Used by the two gallery sections for their custom views, while fixed views come from
    /// viewportSettingsFactory.
    /// </summary>
    private readonly ICustomViewportSettingsFactory customViewportSettingsFactory;
    /// <summary>
    /// Passed alongside view settings to the design images, check images, buckling image, materials
    /// image and both gallery sections.
    /// </summary>
    private readonly IViewportSettingsStrategyFactory viewportSettingsStrategyFactory;
    /// <summary>
    /// Serves the rotational and axial stiffness images and the total capacity image. The
    /// CartesianChartFactory shown in this document builds and renders each chart through its
    /// dispatcher and returns a task that yields an image stream.
    /// </summary>
    private readonly ICartesianChartFactory cartesianChartFactory;
    /// <summary>
    /// Only CheckGalleryImage receives it.
    /// </summary>
    private readonly ConModeler.ConnectionPlugIn.IConItemWeldPresentationFactory conItemWeldPresentationFactory;
    /// <summary>
    /// Only CheckGalleryImage receives it, as its final argument.
    /// </summary>
    private readonly ConModeler.ConnectionPlugIn.PaletteSettingData paletteSettingData;
    /// <summary>
    /// Built in the constructor. CreateDesign gives the four fixed design views, CreateCheck the
    /// strain, stress, overall, temperature and buckling views, and Create the axonometric
    /// "Design_Materials" view.
    /// </summary>
    private readonly IStandardViewportSettingsFactory viewportSettingsFactory;

    /// <summary>
    /// The storage passed as "storage" is not kept. It feeds only the image storage service and the
    /// row image provider built below, both tied to connectionId. Gallery images use the separate
    /// galleryStorage.
    /// </summary>
    public ReportSectionFactory(
        CultureInfo cultureInfo,
        IConnectionChecksResourceProvider connectionChecksResourceProvider,
        SyneLin.Connections.Model.IConnectionModel connectionModel,
        ConModeler.ConnectionPlugIn.ConnectionHeaderData.AnalysisCheckType analysisType,
        ConModeler.ConnectionPlugIn.CheckResultsData resultsData,
        ConModeler.ConnectionPlugIn.ReportSetupData reportSetupData,
        ICodeObjFactory codeObjFactory,
        IBlobStorage storage,
        IBlobStorage galleryStorage,
        IModelImageRenderer modelImageRenderer,
        ITableManagerProvider tableManagerProvider,
        Guid connectionId,
        ISteelSettingsProvider steelSettingsProvider,
        ConModeler.ConnectionPlugIn.IConItemFEM conItemFem,
        ConModeler.ConnectionPlugIn.IConItemChecks conItemChecks,
        IResultsDataFactory resultsDataFactory,
        IScene2DRenderer scene2DRenderer,
        ISymbolExplanationCollector symbolExplanationCollector,
        IConnectionDataModel connectionDataModel,
        SyneLin.Common.TypeReport typeReport,
        IGalleryProviderService galleryProviderService,
        IConnectionDrawingSetupFactory connectionDrawingSetupFactory,
        ICheckSetupDataFactory checkSetupDataFactory,
        ICustomViewportSettingsFactory customViewportSettingsFactory,
        IViewportSettingsStrategyFactory viewportSettingsStrategyFactory,
        ICartesianChartFactory cartesianChartFactory,
        ConModeler.ConnectionPlugIn.IConItemWeldPresentationFactory conItemWeldPresentationFactory,
        ConModeler.ConnectionPlugIn.PaletteSettingData paletteSettingData)
    {
        // The same culture later reaches the row image provider and the viewport settings factory
        // built at the end of this constructor.
        this.cultureInfo = cultureInfo;
        this.connectionChecksResourceProvider = connectionChecksResourceProvider;
        this.connectionModel = connectionModel;
        // Must be assigned before the image creators below are built, because they read this field
        // rather than the parameter.
        this.analysisType = analysisType;
        this.resultsData = resultsData;
        this.reportSetupData = reportSetupData;
        this.codeObjFactory = codeObjFactory;
        // Only this second storage is kept; the first one is used below and then dropped.
        this.galleryStorage = galleryStorage;
        // Read by the creators below through this field, so the assignment has to stay above them.
        this.modelImageRenderer = modelImageRenderer;
        this.tableManagerProvider = tableManagerProvider;
        this.steelSettingsProvider = steelSettingsProvider;
        // The design image creator below reads CalcCases through this field at construction time,
        // so later changes to the case list on a new object would not be seen.
        this.conItemFem = conItemFem;
        this.conItemChecks = conItemChecks;
        this.resultsDataFactory = resultsDataFactory;
        this.scene2DRenderer = scene2DRenderer;
        this.symbolExplanationCollector = symbolExplanationCollector;
        // Both image creators below read this field as well.
        this.connectionDataModel = connectionDataModel;
        this.typeReport = typeReport;
        this.galleryProviderService = galleryProviderService;
        this.connectionDrawingSetupFactory = connectionDrawingSetupFactory;
        this.checkSetupDataFactory = checkSetupDataFactory;
        this.customViewportSettingsFactory = customViewportSettingsFactory;
        this.viewportSettingsStrategyFactory = viewportSettingsStrategyFactory;
        // Assigned here and used only inside Create; the factory itself is not called during
        // construction.
        this.cartesianChartFactory = cartesianChartFactory;
        this.conItemWeldPresentationFactory = conItemWeldPresentationFactory;
        // This is the last injected assignment. The five helpers below are built only after all
        // the fields are set.
        this.paletteSettingData = paletteSettingData;

        // These helpers are built here rather than injected because they need the connection id,
        // the storage or this connection's model and calculation cases. They must be created after
        // the fields above, since several read those fields.
        imageStorageService = new ImageStorageService(connectionId, storage);
        // A second consumer of the same storage and id. It renders through scene2DRenderer and
        // formats with cultureInfo, both taken from parameters, so it does not depend on field
        // order.
        imagesForRowsProvider = new ImagesForRowsProvider(storage, connectionId, scene2DRenderer, cultureInfo);
        // Design images and clipping-box images share one model renderer and one analysis type, so
        // both render the same connection state.
        designImageCreator = new DesignImageCreator(this.connectionModel, this.modelImageRenderer, this.analysisType, this.connectionDataModel, this.conItemFem.CalcCases, this.steelSettingsProvider!);
        // Takes the same inputs as the design image creator except the calculation cases.
        // Clipping-box images are therefore built without the FEM case list.
        clippingBoxImageCreator = new ClippingBoxImageCreator(this.connectionModel, this.modelImageRenderer, this.analysisType, this.connectionDataModel, this.steelSettingsProvider!);
        // The viewport settings factory depends on this report's setup data and culture. Every
        // design and check image below takes its view settings from it.
        viewportSettingsFactory = new StandardViewportSettingsFactory(this.reportSetupData, cultureInfo);
    }

    /// <summary>
    /// Builds a new section object on every call; nothing is cached, so asking twice for the same
    /// item gives two independent sections. An item with no case here throws
    /// SwitchExpressionException.
    /// </summary>
    public IReportSection Create(ItemSection reportSection)
    {
        // Sections read resultsData and connectionDataModel without null checks, except the
        // stiffness and capacity image cases, which use null-conditional access. A missing results
        // object therefore fails in most check sections but reaches the image sections as null.
        return reportSection switch
        {
            ItemSection.UserNote => new Sections.UserNote(imageStorageService, connectionDataModel.DataContract.HeaderData.ReportCommentary, false),
            ItemSection.LateralTorsionalRestraint => new Sections.LateralTorsionalRestraint(
                cultureInfo, connectionModel, connectionChecksResourceProvider),
            ItemSection.CrossSectionsBrief => new Sections.CrossSectionsBrief(
                cultureInfo, connectionModel.Beams.Values, connectionChecksResourceProvider),
            ItemSection.CrossSectionsDetailed => new Sections.CrossSectionsDetailed(
                connectionModel.Beams.Values, connectionChecksResourceProvider, this.scene2DRenderer, this.imageStorageService,
                new Image2DSettings(cultureInfo, "CrossSection") { Width = 200, Height = 200 }),
            ItemSection.Fasteners => new Sections.Fasteners(
                cultureInfo,
                connectionModel.AllConnectors.Values,
                connectionModel.ConnectorGrids.Values,
                connectionChecksResourceProvider),
            ItemSection.LoadEffects => new Sections.LoadEffects(
                cultureInfo,
                connectionDataModel.DataContract.Loads,
                connectionDataModel.DataContract.Forces,
                connectionDataModel.DataContract.Beams,
                connectionModel,
                connectionDataModel.DataContract.HeaderData.AnalysisCheck,
                connectionDataModel.DataContract.HeaderData.CheckEquilibrium,
                connectionChecksResourceProvider),
            ItemSection.UnbalancedForces => new Sections.UnbalancedForces(
                cultureInfo,
                connectionDataModel.DataContract.Loads,
                connectionDataModel.DataContract.Forces,
                connectionDataModel.DataContract.Beams,
                connectionModel,
                connectionDataModel.DataContract.HeaderData.AnalysisCheck,
                connectionDataModel.DataContract.HeaderData.CheckEquilibrium,
                connectionChecksResourceProvider),
            ItemSection.FoundationBlock => new Sections.FoundationBlock(
                cultureInfo, connectionModel, connectionDataModel.DataContract.BoltAssembly, connectionDataModel.DataContract.CrossSections, connectionChecksResourceProvider, SectionType.TopLevel),
            ItemSection.FireDesignSettings => new Sections.FireDesignSettings(
                connectionDataModel.DataContract.HeaderData.FdCalcMode, analysisType, connectionChecksResourceProvider, steelSettingsProvider),
            ItemSection.DesignMembersHeader => new Sections.DesignMembersHeader(connectionChecksResourceProvider),
            ItemSection.DesignMembersGeometry => new Sections.DesignMembersGeometry(cultureInfo, connectionChecksResourceProvider, connectionModel),
            ItemSection.DesignMembersForcesAndSupports => new Sections.DesignMembersForcesAndSupports(
                cultureInfo, connectionChecksResourceProvider, connectionModel, analysisType == ConModeler.ConnectionPlugIn.ConnectionHeaderData.AnalysisCheckType.Resistance),
            ItemSection.CheckHeader => new CheckHeader(
                connectionChecksResourceProvider, resultsData),
            ItemSection.CheckSummary => new CheckSummary(
                cultureInfo, connectionChecksResourceProvider, resultsData, tableManagerProvider),
            ItemSection.CheckPlates => new CheckPlates(
                cultureInfo,
                connectionChecksResourceProvider,
                resultsData,
                analysisType,
                reportSetupData,
                codeObjFactory,
                tableManagerProvider,
                symbolExplanationCollector),
            ItemSection.CheckPlatesLocalDeformation => new CheckPlatesLocalDeformation(
                cultureInfo,
                connectionChecksResourceProvider,
                resultsData,
                analysisType,
                reportSetupData,
                tableManagerProvider,
                symbolExplanationCollector),
            ItemSection.CheckTimberBolts => new CheckTimberBolts(
                cultureInfo,
                connectionChecksResourceProvider,
                resultsData,
                analysisType,
                reportSetupData,
                tableManagerProvider,
                symbolExplanationCollector),
            ItemSection.CheckBolts => new CheckBolts(
                cultureInfo,
                connectionChecksResourceProvider,
                resultsData,
                analysisType,
                reportSetupData,
                codeObjFactory,
                connectionModel,
                imagesForRowsProvider,
                tableManagerProvider,
                symbolExplanationCollector),
            ItemSection.CheckPreloadedBolts => new CheckPreloadedBolts(
                cultureInfo,
                connectionChecksResourceProvider,
                resultsData,
                analysisType,
                reportSetupData,
                codeObjFactory,
                connectionModel,
                imagesForRowsProvider,
                tableManagerProvider,
                symbolExplanationCollector),
            ItemSection.CheckPins => new CheckPins(
                cultureInfo,
                connectionChecksResourceProvider,
                resultsData,
                analysisType,
                reportSetupData,
                codeObjFactory,
                tableManagerProvider,
                symbolExplanationCollector),
            ItemSection.CheckAnchors => new CheckAnchors(
                cultureInfo,
                connectionChecksResourceProvider,
                resultsData,
                analysisType,
                reportSetupData,
                codeObjFactory,
                connectionModel,
                imagesForRowsProvider,
                tableManagerProvider,
                symbolExplanationCollector,
                connectionDataModel.DataContract.HeaderData.DesignCode),
            ItemSection.CheckAnchorsInCompression => new CheckAnchorsInCompression(
                cultureInfo,
                connectionChecksResourceProvider,
                resultsData,
                analysisType,
                reportSetupData,
                codeObjFactory,
                connectionModel,
                imagesForRowsProvider,
                tableManagerProvider,
                symbolExplanationCollector,
                connectionDataModel.DataContract.HeaderData.DesignCode),
            ItemSection.CheckWelds => new CheckWelds(
                cultureInfo,
                connectionChecksResourceProvider,
                resultsData,
                analysisType,
                reportSetupData,
                codeObjFactory,
                tableManagerProvider,
                symbolExplanationCollector),
            ItemSection.CheckConcreteBlocks => new CheckConcreteBlocks(
                cultureInfo,
                connectionChecksResourceProvider,
                resultsData,
                analysisType,
                reportSetupData,
                codeObjFactory,
                tableManagerProvider,
                symbolExplanationCollector),
            ItemSection.CheckBasePlatesShear => new CheckBasePlatesShear(
                cultureInfo,
                connectionChecksResourceProvider,
                resultsData,
                analysisType,
                reportSetupData,
                codeObjFactory,
                tableManagerProvider,
                symbolExplanationCollector),
            ItemSection.CheckBuckling => new CheckBuckling(
                cultureInfo,
                connectionChecksResourceProvider,
                resultsData,
                analysisType,
                tableManagerProvider),
            ItemSection.CheckStiffness => new CheckStiffness(
                cultureInfo,
                connectionChecksResourceProvider,
                resultsData,
                analysisType,
                reportSetupData,
                symbolExplanationCollector,
                typeReport),
            ItemSection.CheckRotationalStiffnessImage => new CheckStiffnessImage(
                resultsData?.Stiffnesess?.Values, imageStorageService,
                new Image2DSettings(cultureInfo, "check-stiffness-rot") { Width = 600, Height = 400 },
                this.connectionChecksResourceProvider,
                this.cartesianChartFactory),
            ItemSection.CheckAxialStiffnessImage => new CheckStiffnessImage(
                resultsData?.StiffnesessAxial?.Values, imageStorageService,
                new Image2DSettings(cultureInfo, "check-stiffness-axial") { Width = 600, Height = 400 },
                this.connectionChecksResourceProvider,
                this.cartesianChartFactory),
            ItemSection.CheckTotalCapacity => new CheckTotalCapacity(
                cultureInfo,
                connectionChecksResourceProvider,
                resultsData,
                analysisType),
            ItemSection.CheckTotalCapacityImage => new CheckTotalCapacityImage(
                resultsData?.TotalCapacity?.Values, imageStorageService,
                new Image2DSettings(cultureInfo, "check-total-capacity") { Width = 600, Height = 400 },
                this.connectionChecksResourceProvider,
                this.cartesianChartFactory),
            ItemSection.CheckFatigueSections => new CheckFatigueSections(
                cultureInfo,
                connectionChecksResourceProvider,
                resultsData,
                analysisType,
                reportSetupData,
                symbolExplanationCollector,
                tableManagerProvider),
            ItemSection.CheckFatigueWeldSections => new CheckFatigueWeldSections(
                cultureInfo,
                connectionChecksResourceProvider,
                resultsData,
                analysisType,
                reportSetupData,
                symbolExplanationCollector,
                tableManagerProvider),
            ItemSection.DesignImageIsometric => new DesignImage(
                connectionModel.Name,
                connectionChecksResourceProvider.GetString("AxonometricView"),
                designImageCreator,
                viewportSettingsFactory.CreateDesign(CI.GraphicModel.ViewType.Axonometric),
                imageStorageService,
                this.viewportSettingsStrategyFactory),
            ItemSection.DesignImageRight => new DesignImage(
                connectionModel.Name,
                connectionChecksResourceProvider.GetString("XdirectionView"),
                designImageCreator,
                viewportSettingsFactory.CreateDesign(CI.GraphicModel.ViewType.Right),
                imageStorageService,
                this.viewportSettingsStrategyFactory),
            ItemSection.DesignImageFront => new DesignImage(
                connectionModel.Name,
                connectionChecksResourceProvider.GetString("YdirectionView"),
                designImageCreator,
                viewportSettingsFactory.CreateDesign(CI.GraphicModel.ViewType.Front),
                imageStorageService,
                this.viewportSettingsStrategyFactory),
            ItemSection.DesignImageTop => new DesignImage(
                connectionModel.Name,
                connectionChecksResourceProvider.GetString("ZdirectionView"),
                designImageCreator,
                viewportSettingsFactory.CreateDesign(CI.GraphicModel.ViewType.Top),
                imageStorageService,
                this.viewportSettingsStrategyFactory),
            ItemSection.CheckImageStrain => new CheckImage(
                connectionChecksResourceProvider.GetString("StrainCheck"),
                connectionModel,
                connectionDataModel,
                modelImageRenderer,
                resultsData,
                analysisType,
                steelSettingsProvider,
                ConModeler.ConnectionPlugIn.eResultNodesElements.Surface,
                ConModeler.ConnectionPlugIn.eSelectedPresentation.eeqStrainCheck,
                conItemFem,
                resultsDataFactory,
                scene2DRenderer,
                imageStorageService,
                viewportSettingsFactory.CreateCheck("Strain", CI.GraphicModel.DisplayTypeMode.Default, false),
                this.viewportSettingsStrategyFactory,
                new Image2DSettings(cultureInfo, "CheckStrain2D")),
            ItemSection.CheckImageStress => new CheckImage(
                connectionChecksResourceProvider.GetString("EquivalentStress"),
                connectionModel,
                connectionDataModel,
                modelImageRenderer,
                resultsData,
                analysisType,
                steelSettingsProvider,
                ConModeler.ConnectionPlugIn.eResultNodesElements.Beam,
                ConModeler.ConnectionPlugIn.eSelectedPresentation.eeqStressCheck,
                conItemFem,
                resultsDataFactory,
                scene2DRenderer,
                imageStorageService,
                viewportSettingsFactory.CreateCheck("Stress", CI.GraphicModel.DisplayTypeMode.Default, false),
                this.viewportSettingsStrategyFactory,
                new Image2DSettings(cultureInfo, "CheckStress2D")),
            ItemSection.CheckImageOverall => new CheckImage(
                connectionChecksResourceProvider.GetString("OverallCheck"),
                connectionModel,
                connectionDataModel,
                modelImageRenderer,
                resultsData,
                analysisType,
                steelSettingsProvider,
                ConModeler.ConnectionPlugIn.eResultNodesElements.Beam,
                ConModeler.ConnectionPlugIn.eSelectedPresentation.eOverallCheck,
                conItemFem,
                resultsDataFactory,
                scene2DRenderer,
                imageStorageService,
                viewportSettingsFactory.CreateCheck("Overall", CI.GraphicModel.DisplayTypeMode.Edges, false),
                this.viewportSettingsStrategyFactory,
                null),
            ItemSection.CheckGalleryImage => new CheckGalleryImage(
                cultureInfo,
                galleryStorage,
                galleryProviderService,
                imageStorageService,
                connectionDrawingSetupFactory,
                checkSetupDataFactory,
                customViewportSettingsFactory,
                viewportSettingsStrategyFactory,
                steelSettingsProvider,
                connectionModel,
                connectionDataModel,
                analysisType,
                conItemFem,
                conItemChecks,
                resultsDataFactory,
                modelImageRenderer,
                scene2DRenderer,
                conItemWeldPresentationFactory,
                paletteSettingData),
            ItemSection.TemperatureDistributionImage => new CheckImage(
                connectionChecksResourceProvider.GetString("TemperatureDistribution"),
                connectionModel,
                connectionDataModel,
                modelImageRenderer,
                resultsData,
                analysisType,
                steelSettingsProvider,
                ConModeler.ConnectionPlugIn.eResultNodesElements.Beam,
                ConModeler.ConnectionPlugIn.eSelectedPresentation.eTemperature,
                conItemFem,
                resultsDataFactory,
                scene2DRenderer,
                imageStorageService,
                viewportSettingsFactory.CreateCheck("TemperatureDistribution", CI.GraphicModel.DisplayTypeMode.Edges, false),
                this.viewportSettingsStrategyFactory,
new Image2DSettings(cultureInfo, "TemperatureDistribution")),

            ItemSection.ClippingBoxImages => new ClippingBoxImages(
                connectionDataModel,
                connectionModel,
                clippingBoxImageCreator,
                imageStorageService),
            ItemSection.PrequalifiedConnection => new PrequalifiedConnection(
                cultureInfo, resultsData, connectionChecksResourceProvider, analysisType, connectionDataModel.DataContract.HeaderData.DesignCode),
            ItemSection.CostEstimation => new CostEstimation(
                cultureInfo, resultsData, connectionChecksResourceProvider, steelSettingsProvider),

            ItemSection.BillOfMaterialTables => new BillOfMaterialTables(
                imageStorageService, cultureInfo, scene2DRenderer,
                connectionModel,
                connectionDataModel, steelSettingsProvider, connectionChecksResourceProvider),

            ItemSection.BillOfMaterialTablesAndImages => new BillOfMaterialTablesAndImages(
                imageStorageService, cultureInfo, scene2DRenderer,
                connectionModel,
                connectionDataModel, steelSettingsProvider, connectionChecksResourceProvider),

            ItemSection.BillOfMaterialComplete => new BillOfMaterialComplete(
                imageStorageService, cultureInfo, scene2DRenderer,
                clippingBoxImageCreator,
                connectionDataModel, connectionModel, steelSettingsProvider,
                connectionChecksResourceProvider),

            ItemSection.ConnectionSummary => new ConnectionSummary(connectionChecksResourceProvider, connectionDataModel.DataContract.HeaderData, typeReport),
            ItemSection.ItemChapterTitle => new ItemChapterTitle(connectionChecksResourceProvider, connectionDataModel.DataContract.HeaderData.Name),
            ItemSection.CheckBucklingImage => new CheckBucklingImage(
                             connectionChecksResourceProvider.GetString("FirstBucklingMode"),
                             connectionModel,
                             connectionDataModel,
                             modelImageRenderer,
                             resultsData,
                             analysisType,
                             steelSettingsProvider,
                             conItemFem,
                             resultsDataFactory,
                             scene2DRenderer,
                             imageStorageService,
                             viewportSettingsFactory.CreateCheck("Buckling", CI.GraphicModel.DisplayTypeMode.Default, false),
                             this.viewportSettingsStrategyFactory,
                             new Image2DSettings(cultureInfo, "CheckBuckling2D")),
            ItemSection.DesignMaterialsWithImage => new DesignMaterialsWithImage(
                             designImageCreator,
                             viewportSettingsFactory.Create(CI.GraphicModel.ViewType.Axonometric, "Design_Materials", false),
                             imageStorageService,
                             connectionChecksResourceProvider,
                             connectionDataModel.DataContract.Materials.Values,
                             connectionModel,
                             connectionDataModel.DataContract.BoltAssembly,
                             connectionDataModel.DataContract.CrossSections,
                             this.viewportSettingsStrategyFactory,
                             cultureInfo),
            ItemSection.DesignHeader => new DesignHeader(
                             connectionChecksResourceProvider),
            ItemSection.DesignGalleryImage => new DesignGalleryImage(
                             galleryStorage,
                             galleryProviderService,
                             designImageCreator,
                             clippingBoxImageCreator,
                             imageStorageService,
                             connectionDrawingSetupFactory,
                             customViewportSettingsFactory,
                             viewportSettingsStrategyFactory,
                             connectionDataModel),
            _ => throw new System.Runtime.CompilerServices.SwitchExpressionException(nameof(reportSection)),
        };
    }
}
