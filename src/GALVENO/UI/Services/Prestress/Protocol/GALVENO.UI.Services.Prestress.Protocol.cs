using System;
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;
using System.Security;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Markup;
using System.Xml.Serialization;
using System.Xml.XPath;

namespace GALVENO.UI.Services.Prestress.Protocol
{
    /// <summary>
    /// 2D presenters types
    /// </summary>
    [System.Obsolete]
    public enum TendonDesignerScene2DPresenters {

        /// <remarks />
        NoResult,

        /// <remarks />
        DesignBeamGeometry,

        /// <remarks />
        Positions,

        /// <remarks />
        TendonGeometry,

        /// <remarks />
        EquivalentLoad,

        /// <remarks />
        Losses,

        /// <remarks />
        TendonGeometryWithGridX,

        /// <remarks />
        TendonGeometryWithGridYZ,
    }

    /// <summary>
    /// Types of tendon designer excell tables
    /// </summary>
    [System.Obsolete]
    public enum TendonDesignerTableTypes
    {
        /// <remarks />
        NoSet,

        /// <remarks />
        PointTable,

        /// <remarks />
        LineTable,

        /// <remarks />
        TendonPointGridXTable,

        /// <remarks />
        TendonPointGridYZTable,

        /// <remarks />
        TendonDetailParametersTable,

        /// <remarks />
        TendonCoordinate3DTable
    }
}
