namespace SyneLin.WsLibCssService
{
    /// <summary>
    /// Design code of a project. The names of one code's editions and spellings share its value; a
    /// draft and each national annex have their own.
    /// </summary>
    public enum CodeType
    {
        ECEN = 0,
        EC = ECEN,
        EN = ECEN,
        EUROCODE = ECEN,
        EN1993 = ECEN,
        EurocodeCenEn = ECEN,
        EN1993_18_2005 = ECEN,
        ECEN_2004_Amendment2005 = ECEN,
        ECEN_1993_1_8 = ECEN,
        CSN_EN1993_1_8 = ECEN,
        EC2 = ECEN,

        AISC = 1,
        Aisc = AISC,
        AISC360_10 = AISC,
        AISC10 = AISC,
        AISC360_16 = AISC,
        AISC360v16 = AISC,
        IDEACODE_AISC360_10_LRFD = AISC,
        ACI = AISC,
        ACI_318 = AISC,

        CAN = 2,
        CISC = CAN,
        CsaAisc = CAN,
        CAN3_S16_01 = CAN,
        CAN_S167_2019 = CAN,
        CAN344_19 = CAN,

        AUS = 3,
        AUSTRALIAN = AUS,
        AS4100 = AUS,
        AS4100_1998 = AUS,
        AS4100_20 = AUS,
        AusAS4100S2v2016 = AUS,

        RUS = 4,
        SNIP = RUS,
        SNIP_2011 = RUS,
        SP = RUS,
        SP16_13330_2017 = RUS,
        RusSP63 = RUS,

        CHN = 5,
        ChinaStandard = CHN,
        GB_50017_2003 = CHN,
        GB50017_2003 = CHN,
        GB50017_17 = CHN,

        IND = 6,
        IS800 = IND,
        IS800_2007 = IND,
        Is800_2007 = IND,
        IND_EC3 = IND,
        IndMoRTH = IND,

        HKG = 7,
        HK = HKG,
        HK_2011 = HKG,
        HKG2011 = HKG,
        HKSG_60_2004 = HKG,
        HKG_CodePractice2011 = HKG,

        SIA = 8,
        SIA263 = SIA,

        ISO = 9,
        TUR = 10,
        BRA = 11,
        ASD = 12,
        EuroCode_AUS = 13,
        EU_DRAFT_2023_Base = 14,
        EurocodeCenEnNl = 15,
        EurocodeCenEnFr = 16,
        EurocodeCenEnDe = 17,
        EN1993_NA_UK = 18,
        CUSTOM = 19,
        UNKNOWN = 20,
    }
}
