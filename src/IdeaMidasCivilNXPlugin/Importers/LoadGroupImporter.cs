/*
 * Creates load groups from a string id with fixed factors, using a concomitant relation and group
 * type A. The id "ungrouped" gets only the gamma factors. Any other id, such as "grouped" used by
 * LoadCaseImporter, gets the same gammas plus psi factors and Dzeta, and is named after the id.
 */
namespace IdeaMidasCivilNXPlugin.Importers
{
    #nullable enable
    using BimApi = PrideZa.BimApi;
    using BimApiLink = PrideZa.BimApiLink;
    using IdeaMidasCivilNXPlugin.Identifiers;
    using SyneLin.OpenModel;
    using PrideZa.BimApiLink.BimApi;
    using PrideZa.BimApiLink.Importers;
    using PrideZa.Diagnostics;

    internal class LoadGroupImporter : StringIdentifierImporter<BimApi.IIdeaLoadGroup>
    {
        private static readonly IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("ideamidascivilnxplugin.importers.loadgroupimporter");

        public override BimApi.IIdeaLoadGroup Create(string id)
        {
            ideaLogger.LogDebug($"Creating load group with id '{id}'");
            // "ungrouped" is the group LoadCaseImporter assigns to combination-derived load cases;
            // this branch returns without the information log.
            if (id == "ungrouped")
            {
                BimApiLink.BimApi.IdeaLoadGroup ideaLoadGroupUng = new BimApiLink.BimApi.IdeaLoadGroup(id)
                {
                    Name = "ungrouped",
                    Relation = SyneLin.OpenModel.Loading.Relation.ConcomitantRelation,
                    GroupType = SyneLin.OpenModel.Loading.LoadGroupType.TypeA,
                    GammaQ = 1.5,
                    GammaGInf = 1.0,
                    GammaGSup = 1.35
                };
                return ideaLoadGroupUng;
            }

            // Every other id falls through here, so any new group id silently gets these default
            // factors.
            BimApiLink.BimApi.IdeaLoadGroup ideaLoadGroup = new BimApiLink.BimApi.IdeaLoadGroup(id)
            {
                Name = id,
                Relation = SyneLin.OpenModel.Loading.Relation.ConcomitantRelation,
                GroupType = SyneLin.OpenModel.Loading.LoadGroupType.TypeA,
                Psi0 = 0.7,
                Psi1 = 0.5,
                Psi2 = 0.3,
                GammaGInf = 1.0,
                GammaGSup = 1.35,
                GammaQ = 1.5,
                Dzeta = 0.85
            };

            ideaLogger.LogInformation($"Created load group with id '{id}'");
            return ideaLoadGroup;
        }
    }
}
