/*
 * Small static helpers: one creates char arrays, two wrap reference casts, several classes each
 * hold one process-wide static reference, and an enum names 32-bit trust-check result codes.
 */
using System.Windows.Shapes;
using PrideZa.License.Auth;
using PrideZa.License.Tools;
namespace Licensing{
    internal sealed class CharArrayFactory{
        /// <summary>
        /// A zero length yields an empty array, and a negative length throws OverflowException.
        /// </summary>
        internal static char[]CreateCharArray(int length){return new char[length];}
    }

    internal sealed class PathCaster{
        /// <summary>
        /// A null argument comes back as null, and any other object that is not a Path throws
        /// InvalidCastException.
        /// </summary>
        internal static Path CastToPath(object value){return(Path)value;}
    }

    internal sealed class NotifyPropertyChangedCaster{
        /// <summary>
        /// Same cast rules as CastToPath: null stays null, and a wrong type throws.
        /// </summary>
        internal static System.ComponentModel.INotifyPropertyChanged CastToNotifyPropertyChanged(object value){return(System.ComponentModel.INotifyPropertyChanged)value;}
    }

    internal sealed class ProviderHolder{
        /// <summary>
        /// This field and the static fields in the holders below start as null and are shared by
        /// every caller, with no synchronization shown.
        /// </summary>
        internal static ILicenseProvider Provider;
    }

    internal sealed class StreamHolder{
        internal static System.IO.MemoryStream Stream;
    }

    internal sealed class OptionsHolder{
        internal static IConfigurationOptionsV2 Options;
    }

    internal sealed class ValuesHolder{
        internal static System.Object[]Values;
    }

    internal sealed class TextHolder{
        internal static string Text;
    }

    internal sealed class ObjectHolder{
        internal static System.Object Value;
    }

    internal sealed class TokenHolder{
        internal static AccessToken Token;
    }

    /// <summary>
    /// The uint backing lets codes with the high bit set, such as 0x800B0100, be written without
    /// unchecked casts; only Success is zero.
    /// </summary>
    internal enum TrustResultCode:uint{
        Success      =0x00000000,
        ObjectNotFound      =0x80092004,
        SelfSignedCertificate=0x80092007,
        SignatureOrFileCorrupt     =0x80096010,
        ProviderUnknown      =0x800B0001,
        ActionUnknown      =0x800B0002,
        SubjectFormUnknown      =0x800B0003,
        SubjectNotTrusted      =0x800B0004,
        FileNotSigned       =0x800B0100,
        SubjectCertExpired  =0x800B0101,
        UntrustedRoot   =0x800B0109,
        SubjectCertificateRevoked       =0x800B010C,
        SubjectExplicitlyDistrusted        =0x800B0111
    }

    internal sealed class StoreHolder{
        internal static SignInWindow Store;
    }
}
