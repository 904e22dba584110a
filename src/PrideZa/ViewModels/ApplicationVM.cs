/*
 * Defines enums naming application modules and products, both numbered implicitly from zero in
 * declaration order.
 */
namespace PrideZa.ViewModels
{
    enum Module
    {
        /// <summary>
        /// Detail is zero, so default(Module) yields Detail.
        /// </summary>
        Detail,
        Connection,
        Member,
        Rcs,
        Gcss,
        Beam,
        Column,
        Frame,
        Slab,
        Corbel,
        Bim,
        Checkbot,
        ImportAxis,
        ImportMidasCivil,
        ImportMidasGen,
        ImportRFEM,
        ImportNexis,
        ImportSEN,
        ImportCommon,
        ImportRobot,
        ImportSAP2000,
        InstallLink,
    }
    enum Product
    {
        /// <summary>
        /// Home is zero, so it is the default Product.
        /// </summary>
        Home,
        Concrete,
        Steel,
        Bim,
    }
}
