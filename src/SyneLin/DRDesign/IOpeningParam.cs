namespace SyneLin.DRDesign
{
    /// <summary>
    /// Input of an opening in a wall: its shape and sizes [m] and where it is placed on the
    /// member part it cuts.
    /// </summary>
    public interface IOpeningParam
    {
        int Id { get; }

        string Name { get; }

        int TypeNo { get; }

        WallShapeCode ShapeCode { get; }

        double Width { get; }

        double Height { get; }

        /// <summary>Diameter of a circular opening.</summary>
        double FiOrDiam { get; }

        double Xplc { get; }

        double Yplc { get; }

        double Zplc { get; }

        double Xsize { get; }

        double Ysize { get; }

        double Zsize { get; }

        double OffsetStart { get; }

        double OffsetEnd { get; }

        /// <summary>The member part the opening is placed on.</summary>
        MemberPart Direction { get; }

        double GetPositionSketch { get; }

        double GetXPlus { get; }

        double GetZPlus { get; }

        int Side { get; }

        int ZScaler { get; }
    }
}
