using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Resources;

namespace Licensing
{
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [DebuggerNonUserCode]
    internal sealed class LicensingStrings
    {
        private static ResourceManager resourceMan;

        private static CultureInfo resourceCulture;

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    ResourceManager resourceManager = new ResourceManager("IDEA_Connection.Properties.Resources", typeof(LicensingStrings).Assembly);
                    resourceMan = resourceManager;
                }
                return resourceMan;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        internal static string ApplicationsRunningErrorMessage
        {
            get
            {
                return ResourceManager.GetString("ApplicationsRunningErrorMessage", resourceCulture);
            }
        }

        internal static string ApplicationsRunningErrorTitle
        {
            get
            {
                return ResourceManager.GetString("ApplicationsRunningErrorTitle", resourceCulture);
            }
        }

        internal static string BadCredentials
        {
            get
            {
                return ResourceManager.GetString("BadCredentials", resourceCulture);
            }
        }

        internal static string CantParseExpiryDate
        {
            get
            {
                return ResourceManager.GetString("CantParseExpiryDate", resourceCulture);
            }
        }

        internal static string FeaturesEmptyError
        {
            get
            {
                return ResourceManager.GetString("FeaturesEmptyError", resourceCulture);
            }
        }

        internal static string GeneralServerError
        {
            get
            {
                return ResourceManager.GetString("GeneralServerError", resourceCulture);
            }
        }

        internal static string LicenseError
        {
            get
            {
                return ResourceManager.GetString("LicenseError", resourceCulture);
            }
        }

        internal static string LicenseExpire
        {
            get
            {
                return ResourceManager.GetString("LicenseExpire", resourceCulture);
            }
        }

        internal static string LicenseExpired
        {
            get
            {
                return ResourceManager.GetString("LicenseExpired", resourceCulture);
            }
        }

        internal static string NoSeatError
        {
            get
            {
                return ResourceManager.GetString("NoSeatError", resourceCulture);
            }
        }

        internal static string PasswordEmptyError
        {
            get
            {
                return ResourceManager.GetString("PasswordEmptyError", resourceCulture);
            }
        }

        internal static string PasswordMinLengthError
        {
            get
            {
                return ResourceManager.GetString("PasswordMinLengthError", resourceCulture);
            }
        }

        internal static string ServiceNotAvailable
        {
            get
            {
                return ResourceManager.GetString("ServiceNotAvailable", resourceCulture);
            }
        }

        internal static string SigningOutError
        {
            get
            {
                return ResourceManager.GetString("SigningOutError", resourceCulture);
            }
        }

        internal static string UnexpectedError
        {
            get
            {
                return ResourceManager.GetString("UnexpectedError", resourceCulture);
            }
        }

        internal static string UserNameEmptyError
        {
            get
            {
                return ResourceManager.GetString("UserNameEmptyError", resourceCulture);
            }
        }

        internal LicensingStrings()
        {
        }
    }
}
