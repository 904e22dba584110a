namespace SyneLin.Common
{
    /// <summary>
    /// Data access model of a plug-in's data <typeparamref name="D"/>.
    /// </summary>
    public interface IDalModel<D>
    {
    }
}
