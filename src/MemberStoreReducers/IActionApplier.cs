/*
 * Defines a single-method contract for applying a Redux action to an untyped context, with a
 * ChangeLogger passed alongside.
 */
namespace MemberStoreReducers
{
    using global::System;

    internal interface IActionApplier
    {
        void Apply(Redux.IAction action, object context, PrideZa.SMemberStore.States.ChangeLogger changelog);
    }
}
