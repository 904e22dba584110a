/*
 * Defines a serializable enum of three value choices, implicitly numbered 0 to 2.
 */
using System;

namespace SyneLin.DRDesignCalculator.Result.Element2D.Helper;

[Serializable]
public enum Element2DValueType
{
    InItegrationPoints,

    AverageInNodes,

    AverageInElement,
}
