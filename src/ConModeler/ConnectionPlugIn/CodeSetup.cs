/*
 * Registers the code-specific setup item types with the base factory and maps each supported
 * CodeType to a fixed GUID string. GetTypeID turns that string into a Guid by way of
 * CodeSetupGUID.GetID. Both rely on the same CodeType-to-constant table, so a code added in one
 * place needs a matching entry in the other.
 */
using SyneLin.WsLib.PlugIn;
using SyneLin.WsLibCssService;
using System;
using Unity;

namespace ConModeler.ConnectionPlugIn
{
    public class CodeSetupFactory : WsLibFactory<CodeSetupItem>
    {
        public CodeSetupFactory(IUnityContainer container)
            : base(container)
        {
        }

        /// <summary>
        /// Registers eight setup item types with the base factory, one for each design code family
        /// listed.
        /// </summary>
        protected override void Initialize()
        {
            RegisterType(typeof(CodeSetupItemEN));
            RegisterType(typeof(CodeSetupItemAISC));
            RegisterType(typeof(CodeSetupItemCanada));
            RegisterType(typeof(CodeSetupItemAUS));
            RegisterType(typeof(CodeSetupItemRUS));
            RegisterType(typeof(CodeSetupItemCHN));
            RegisterType(typeof(CodeSetupItemIND));
            RegisterType(typeof(CodeSetupItemHKG));
        }

        /// <summary>
        /// For a CodeType that has no case in GetID, the null string reaches new Guid(string),
        /// which throws ArgumentNullException.
        /// </summary>
        public Guid GetTypeID(CodeType code)
        {
            return new Guid(CodeSetupGUID.GetID(code));
        }
    }

    public static class CodeSetupGUID
    {
        /// <summary>
        /// Each constant is a fixed identifier string in the format Guid parses. GetID hands out
        /// these constants by code type.
        /// </summary>
        public const string IDCodeSetupEN = "BF5D5D1E-C485-4BA9-BD97-4329E696A866";
        public const string IDCodeSetupSIA = "DCF6C9A1-B8F4-4FBB-9E34-5A4EB5317152";
        public const string IDCodeSetupAISC = "64D0B918-C78B-4EF8-82E7-943FAC8026AF";
        public const string IDCodeSetupCanada = "CC711792-2227-47FD-B029-AB19E9B70C0E";
        public const string IDCodeSetupAUS = "A2D4D0A0-5294-4F8F-95A0-D20B44D63A53";
        public const string IDCodeSetupRUS = "64844CE9-87B8-42D7-BDDA-ADFBF7AC14A8";
        public const string IDCodeSetupCHN = "9378DC99-72C4-435D-9D57-8C8FB117E500";
        public const string IDCodeSetupIND = "D48806D4-8D0E-43A5-872E-B7245CB5F7E2";
        public const string IDCodeSetupHKG = "3EB4438C-EA18-4553-A214-A3E9585443B2";
        
        /// <summary>
        /// Maps each listed CodeType to its constant. Any other code yields null, so callers must
        /// check for null or expect the Guid constructor in GetTypeID to throw.
        /// </summary>
        public static string GetID(CodeType code)
        {
            switch (code)
            {
                case CodeType.CSN_EN1993_1_8:
                    return IDCodeSetupEN;
                case CodeType.SIA263:
                    return IDCodeSetupSIA;
                case CodeType.AISC360v16:
                    return IDCodeSetupAISC;
                case CodeType.CAN_S167_2019:
                    return IDCodeSetupCanada;
                case CodeType.AS4100_1998:
                    return IDCodeSetupAUS;
                case CodeType.SP16_13330_2017:
                    return IDCodeSetupRUS;
                case CodeType.GB50017_2003:
                    return IDCodeSetupCHN;
                case CodeType.IS800:
                    return IDCodeSetupIND;
                case CodeType.HKG_CodePractice2011:
                    return IDCodeSetupHKG;
                default:
                    return null;
            }
        }
    }
}
