namespace SyneLin.Connections.Data
{
    /// <summary>Groups of weld types: partial penetration, full penetration butt and fillet welds.</summary>
    public static class WeldTypeCodeExtensions
    {
        /// <summary>True for a partial joint penetration weld.</summary>
        public static bool IsPJP(this WeldTypeCode weldType)
        {
            switch (weldType)
            {
                case WeldTypeCode.PartialPenetration:
                case WeldTypeCode.PartialPen:
                case WeldTypeCode.PartPenetrWeld:
                case WeldTypeCode.PartialPenetrationButtWeld:
                case WeldTypeCode.ButtPartialPenetration:
                case WeldTypeCode.FilletPartialPenetration:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>True for a full penetration butt weld.</summary>
        public static bool IsButtWeld(this WeldTypeCode weldType)
        {
            switch (weldType)
            {
                case WeldTypeCode.Butt:
                case WeldTypeCode.ButtWeld:
                case WeldTypeCode.WeldTypeButt:
                case WeldTypeCode.eButt:
                case WeldTypeCode.ButtFullPenetration:
                case WeldTypeCode.ButtWeldWithBackingStrip:
                case WeldTypeCode.FullPenetration:
                case WeldTypeCode.FilletFullPenetration:
                case WeldTypeCode.SingleBevelButtWeld:
                case WeldTypeCode.UndefinedButt:
                case WeldTypeCode.BWeldBeveled:
                case WeldTypeCode.BWeldDividedDoubleBeveled:
                case WeldTypeCode.BWeldDividedSingleBeveled:
                case WeldTypeCode.BWeldHalfVeeSided:
                case WeldTypeCode.KFillet:
                case WeldTypeCode.KConcave:
                case WeldTypeCode.KSmooth:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>True for a fillet weld of any shape.</summary>
        public static bool IsWeldTypeOneOfFilletWelds(this WeldTypeCode weldType)
        {
            switch (weldType)
            {
                case WeldTypeCode.Fillet:
                case WeldTypeCode.FilletWeld:
                case WeldTypeCode.FilletRear:
                case WeldTypeCode.FilletAdvanced:
                case WeldTypeCode.FilletConcave:
                case WeldTypeCode.FilletClosedAtBothEnds:
                case WeldTypeCode.FilletWithBackingStrip:
                case WeldTypeCode.SingleFillet:
                case WeldTypeCode.DoubleFillet:
                case WeldTypeCode.DblFilletWeld:
                case WeldTypeCode.StraightLinedFillet:
                case WeldTypeCode.UndefinedFillet:
                case WeldTypeCode.AtoSideAFillet:
                case WeldTypeCode.BtoSideAFillet:
                case WeldTypeCode.wcStartSeamFillet:
                case WeldTypeCode.wcEndSeamFillet:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>True for a fillet weld on one side of the joint.</summary>
        public static bool IsOneSideFillet(this WeldTypeCode weldType)
        {
            switch (weldType)
            {
                case WeldTypeCode.Fillet:
                case WeldTypeCode.FilletWeld:
                case WeldTypeCode.SingleFillet:
                case WeldTypeCode.FilletRear:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>True for a partial penetration weld from one side of the joint.</summary>
        public static bool IsOneSidePJP(this WeldTypeCode weldType)
        {
            switch (weldType)
            {
                case WeldTypeCode.PartialPenetration:
                case WeldTypeCode.PartialPen:
                case WeldTypeCode.PartPenetrWeld:
                case WeldTypeCode.PartialPenetrationButtWeld:
                    return true;
                default:
                    return false;
            }
        }
    }
}
