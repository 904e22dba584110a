namespace SyneLin.Connections.Data
{
    using System;

    [Flags]
    public enum PlateSizeMethodTypes : uint
    {
        Default = 0,

        IsSymmetry = 1,

        ToProfile = 2,

        Rectangle = 4,

        Circle = 8,

        ToProfileSymmetrical = IsSymmetry | ToProfile,

        RectangleSymmetrical = IsSymmetry | Rectangle,

        /// <summary>
        /// 6 is ToProfile | Rectangle, so HasFlag(ToProfile) is true for TopOfSteel.
        /// </summary>
        TopOfSteel = 6,
    }
}
