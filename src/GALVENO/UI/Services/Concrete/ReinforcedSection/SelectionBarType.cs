/*
 * Enum of the bar kinds a selection can cover; All is zero, so it is the default value.
 */
namespace GALVENO.UI.Services.Concrete.ReinforcedSection
{
    public enum SelectionBarType
    {
        /// <summary>Стержни и хомуты</summary>
        All,

        /// <summary>Стержни</summary>
        LongBar,

        /// <summary>Хомуты</summary>
        BentUpBars
    }
}
