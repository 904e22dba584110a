using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace SyneLin.OpenModel.Message
{
    public enum MessageNumber
    {
        InvalidValue,
        InvalidReference,
        ReferencedObjectNotFound,
        DataNotCorrect,
        CPNotProcessedByConAPM,
        DifferentMaterialsInAuxLine,
        PROPERTY_IS_EMPTY,
        TEMPERATURE_RANGE_MINMAX,
        PROPORTIONAL_DIMENSION_OUT_OF_RANGE,
        X_COORDINATES_OF_VERTICES_IGNORED,
        GR_WrnMaterialCurveValue,
        GR_WrnMaterialCurveNotDefined,
        GR_WrnMaterialCurveNotLinear,
        GR_WrnMaterialCurveNotPositiveStrain,
        GR_WrnMaterialCurveNotPositiveStress,
        GR_WrnMaterialDiagramRange,
        GR_WrnMaterialDiagramScale,
        GR_WrnMatTempNotDecrease,
    }
}
