/*
 * Wraps a material record with an edited flag, and reads the material and its id through the
 * record's IdMprl.
 */
using SyneLin.WsLibCssService;

namespace PrideZa.CssDialogService
{
    public class MyMaterialData
    {
        public MyMaterialData(MaterialData material)
        {
            Data = material;
        }

        /// <summary>
        /// Wraps bare Mprl data in a new record whose only set member is IdMprl.
        /// </summary>
        public MyMaterialData(MaterialMprlData materialMprlData)
            : this(new MaterialData() { IdMprl = materialMprlData })
        { }

        public bool Edited { get; set; } = false;

        public MaterialData Data { get; }

        public MaterialMprlData Material => Data.IdMprl;

        /// <summary>
        /// Reads through Material, so the record's IdMprl must be set.
        /// </summary>
        public int Id => Material.Id;
    }
}
