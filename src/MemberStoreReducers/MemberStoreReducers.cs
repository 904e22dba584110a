/*
 * Defines an on/off enum and a read-only selected-item interface.
 */
namespace MemberStoreReducers
{
  internal enum ToggleState : uint
  {
    /// <summary>
    /// Zero, so a default ToggleState is Disabled.
    /// </summary>
    Disabled = 0U,
    Enabled = 1U
  }
}
namespace MemberStoreReducers
{
  internal interface ISelectionHolder
  {
    PrideZa.SMemberStore.States.SelectedItem SelectedItem
    {
      get;
    }
  }
}
