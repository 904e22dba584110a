/*
 * Small shared helpers: platform and XML element names come from the shared StringEncoder, license
 * statuses are checked against a fixed list, and the remaining methods are pure conversions with
 * no state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Xml;

namespace SyneLin.LTools
{
    internal static class AppUtils
    {
        static StringEncoder enc = new StringEncoder();

        private static List<Shafer.LicenseStatus> _licenseAquiredList = new List<Shafer.LicenseStatus>
        {
            Shafer.LicenseStatus.PROD_AUTHORIZED,
            Shafer.LicenseStatus.PROD_CONCURRENT,
            Shafer.LicenseStatus.PROD_NETWORK,
            Shafer.LicenseStatus.PROD_NETWORK_LTCO,
            Shafer.LicenseStatus.PROD_ABL,
            Shafer.LicenseStatus.PROD_ABL_CONCURRENT,
            Shafer.LicenseStatus.PROD_LTCO_AUTHORIZED,
            Shafer.LicenseStatus.PROD_LTCO_CONCURRENT,
            Shafer.LicenseStatus.PROD_LTCO_ACCOUNT,
            Shafer.LicenseStatus.PROD_LTCO_ACCOUNT_CONCURRENT,
        };

        public static string GetBuildPlatform()
        {
            // IntPtr.Size is 8 in a 64-bit process and 4 in a 32-bit one, so the result follows
            // the running process, not the operating system.
            if (IntPtr.Size == 8)
            {
                return enc.Decrypt(() => new byte[] { 0x6A, 0x13, 0x22, 0x15, 0x22, 0x17 }, 18);
            }
            else
            {
                return enc.Decrypt(() => new byte[] { 0x6D, 0x16, 0x2F, 0x18, 0x2F, 0x1A }, 21);
            }
        }

        //to check in StaticaApp if License if accepted - ACCOUNT, AUTHORIZED, CONCURENT,....
        public static bool LicenseAcquired(Shafer.LicenseStatus licenseStatus)
        {
            // Only the ten statuses in _licenseAquiredList count as acquired; every other status
            // gives false.
            if (_licenseAquiredList.Contains(licenseStatus))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        //Create XML with Tag for controller
        public static string ConstructXMLVariableTag(Dictionary<string, string> ValuePair, string TagName)
        {
            {
                XmlDocument doc = new XmlDocument();
                XmlElement rootNode = doc.CreateElement(enc.Decrypt(() => new byte[] { 0x71, 0x16, 0x76, 0x18, 0x6D, 0x1A, 0x7A, 0x1C }, 21));
                doc.AppendChild(rootNode);

                // The result nests as <R><TagName><Key>Value</Key>...</TagName></R>, R being the
                // decoded root name, with no XML declaration.
                XmlElement toolNode = doc.CreateElement(TagName);
                rootNode.AppendChild(toolNode);
                {
                    foreach (var item in ValuePair)
                    {
                        // CreateElement sits outside the try, so a key that is not a valid XML
                        // name throws to the caller, while a failure inside the try returns the
                        // exception text in place of XML.
                        XmlElement resultNode = doc.CreateElement(item.Key);
                        try
                        {
                            resultNode.InnerText = item.Value;
                            toolNode.AppendChild(resultNode);
                        }
                        catch (Exception e)
                        {
                            return e.ToString();
                        }
                    }
                }
                return doc.OuterXml;
            }
        }

        public static uint CalculateSecurityOffSet(uint SecurityRandom, uint X, uint Y, uint Z)
        {
            // Arithmetic is unsigned and wraps at 2^32 before the modulo, and a Z of zero throws;
            // e.g. SecurityRandom 7, X 10, Y 3, Z 5 gives 10 + (21 % 5) = 11.
            return X + ((SecurityRandom * Y) % Z);
        }

        public static byte[] StringToBytes(string value)
        {
            // A null value yields an empty array instead of throwing.
            return Encoding.UTF8.GetBytes(value ?? "");
        }

    }


}
