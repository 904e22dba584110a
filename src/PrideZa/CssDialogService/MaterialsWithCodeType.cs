/*
 * Bundles a list of service-side material records with the design code type. The static factory
 * reads the project's material container and converts each material using the project's country
 * code. It then derives the code type from that same country code, so both values always come from
 * one project.
 */
using SyneLin.WsLibCssService;
using SyneLin.WsLibCssService.Service;
using System.Collections.Generic;
using CI.ProjectData;
using GALVENO.StructModel.Libraries.Material;
using System.Linq;

namespace PrideZa.CssDialogService
{
    public interface IMaterials
    {
        IReadOnlyList<MaterialData> Materials { get; }
        CodeType CodeType { get; }
    }

    public class MaterialsWithCodeType: IMaterials
    {
        public IReadOnlyList<MaterialData> Materials { get; }
        public CodeType CodeType { get; }

        /// <summary>
        /// Stores the given list as is, without copying it.
        /// </summary>
        public MaterialsWithCodeType(IReadOnlyList<MaterialData> materials, CodeType codeType)
        {
            Materials = materials;
            CodeType = codeType;
        }

        public static MaterialsWithCodeType GetMaterialsWithCodeType(IIdeaApplicationState state)
        {
            // The query is materialised with ToList below, so the result is a snapshot taken at
            // call time.
            var materials = state.Storage.GetContainer<IMaterial>();
            var wsMaterials = materials.Select(x => WsSMMaterialConverter.CreateWsFromSm(x, state.Project.ProjectInfo.CountryCode)).ToList();
            // The code type comes from the same country code that was passed to every conversion
            // above.
            var codeType = state.Project.ProjectInfo.CountryCode.ToCodeType();
            return new MaterialsWithCodeType(wsMaterials, codeType);
        }
    }
}
