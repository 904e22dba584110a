/*
 * Declares a flat list of sealed holder classes, each with one or two static readonly fields typed
 * as the class itself, plus one enum of named unsigned result codes. No field has an initializer
 * and no class declares a static constructor or any other member, so every field reads as null for
 * the whole run. Callers that read a Default or Shared field must therefore handle null
 * themselves. No holder calls another and they share no state. The only values with content are
 * the TrustErrorCode members.
 */
namespace App.Singletons
{
    /// <summary>
    /// Declaring no constructor gives the class an implicit parameterless one, so code in the
    /// assembly can create instances with new SigningRootHolder(). Such an instance still leaves
    /// Default untouched, because instances cannot set a static field and a readonly static can be
    /// set only in a static initializer or static constructor. Every other holder here follows the
    /// same rule.
    /// </summary>
    internal sealed class SigningRootHolder
    {
        /// <summary>
        /// A static readonly reference field with no initializer starts as null, and none of this
        /// class's code ever assigns it. So SigningRootHolder.Default == null is always true, and
        /// dereferencing it, for example Default.ToString(), throws NullReferenceException.
        /// </summary>
        internal static readonly SigningRootHolder Default;
    }
    internal sealed class ChainPolicyHolder
    {
        /// <summary>
        /// Because the class is sealed, no type can derive from it, so the protected half of
        /// protected internal opens access to nobody. The field is therefore reachable exactly as
        /// an internal one would be: from any code in the same assembly, or through
        /// InternalsVisibleTo. Changing Shared to internal keeps the same set of callers. Like
        /// Default, it holds null.
        /// </summary>
        protected internal static readonly ChainPolicyHolder Shared;
    }
    internal sealed class TrustAnchorHolder
    {
        protected internal static readonly TrustAnchorHolder Shared;
    }
    internal sealed class IssuerCacheHolder
    {
        internal static readonly IssuerCacheHolder Default;
    }
    internal sealed class SubjectResolverHolder
    {
        protected internal static readonly SubjectResolverHolder Shared;
    }
    internal sealed class ManifestReaderHolder
    {
        internal static readonly ManifestReaderHolder Default;
    }
    /// <summary>
    /// The field is named Shared here and Default elsewhere, but the names alone carry no
    /// behaviour. Both kinds are null static fields, and which name a holder uses depends only on
    /// its own declaration.
    /// </summary>
    internal sealed class CatalogProviderHolder
    {
        protected internal static readonly CatalogProviderHolder Shared;
    }
    internal sealed class RevocationCheckHolder
    {
        protected internal static readonly RevocationCheckHolder Shared;
    }
    internal sealed class TimestampVerifierHolder
    {
        protected internal static readonly TimestampVerifierHolder Shared;
    }
    internal sealed class CertPathBuilderHolder
    {
        protected internal static readonly CertPathBuilderHolder Shared;
    }
    internal sealed class ExtendedUsageHolder
    {
        protected internal static readonly ExtendedUsageHolder Shared;
    }
    internal sealed class NameConstraintHolder
    {
        internal static readonly NameConstraintHolder Default;
    }
    internal sealed class PolicyMappingHolder
    {
        protected internal static readonly PolicyMappingHolder Shared;
    }
    internal sealed class KeyUsageHolder
    {
        internal static readonly KeyUsageHolder Default;
    }
    internal sealed class BasicConstraintHolder
    {
        internal static readonly BasicConstraintHolder Default;
    }
    internal sealed class AuthorityInfoHolder
    {
        protected internal static readonly AuthorityInfoHolder Shared;
    }
    internal sealed class SerialNumberHolder
    {
        protected internal static readonly SerialNumberHolder Shared;
    }
    internal sealed class ThumbprintHolder
    {
        protected internal static readonly ThumbprintHolder Shared;
    }
    internal sealed class PublicKeyHolder
    {
        protected internal static readonly PublicKeyHolder Shared;
    }
    internal sealed class PrivateKeyHolder
    {
        internal static readonly PrivateKeyHolder Default;
    }
    internal sealed class SignatureAlgorithmHolder
    {
        internal static readonly SignatureAlgorithmHolder Default;
    }
    internal sealed class CrlEntryHolder
    {
        protected internal static readonly CrlEntryHolder Shared;
    }
    internal sealed class OcspRequestHolder
    {
        protected internal static readonly OcspRequestHolder Shared;
    }
    internal sealed class OcspResponseHolder
    {
        internal static readonly OcspResponseHolder Default;
    }
    internal sealed class DeltaCrlHolder
    {
        protected internal static readonly DeltaCrlHolder Shared;
    }
    internal sealed class CertRequestHolder
    {
        internal static readonly CertRequestHolder Default;
    }
    internal sealed class EnrollmentHolder
    {
        internal static readonly EnrollmentHolder Default;
    }
    internal sealed class SmartCardHolder
    {
        protected internal static readonly SmartCardHolder Shared;
    }
    internal sealed class TokenReaderHolder
    {
        internal static readonly TokenReaderHolder Default;
    }
    internal sealed class PinPromptHolder
    {
        internal static readonly PinPromptHolder Default;
    }
    internal sealed class HardwareModuleHolder
    {
        protected internal static readonly HardwareModuleHolder Shared;
    }
    internal sealed class SealedDataHolder
    {
        internal static readonly SealedDataHolder Default;
    }
    internal sealed class EncryptionKeyHolder
    {
        protected internal static readonly EncryptionKeyHolder Shared;
    }
    internal sealed class DecryptionKeyHolder
    {
        internal static readonly DecryptionKeyHolder Default;
    }
    internal sealed class WrappingKeyHolder
    {
        internal static readonly WrappingKeyHolder Default;
    }
    internal sealed class UnwrapKeyHolder
    {
        protected internal static readonly UnwrapKeyHolder Shared;
    }
    internal sealed class SessionHandleHolder
    {
        protected internal static readonly SessionHandleHolder Shared;
    }
    internal sealed class SlotInfoHolder
    {
        protected internal static readonly SlotInfoHolder Shared;
    }
    internal sealed class MechanismListHolder
    {
        protected internal static readonly MechanismListHolder Shared;
    }
    internal sealed class AttributeTemplateHolder
    {
        protected internal static readonly AttributeTemplateHolder Shared;
    }
    internal sealed class ObjectHandleHolder
    {
        internal static readonly ObjectHandleHolder Default;
    }
    internal sealed class SearchTemplateHolder
    {
        protected internal static readonly SearchTemplateHolder Shared;
    }
    internal sealed class FindObjectsHolder
    {
        protected internal static readonly FindObjectsHolder Shared;
    }
    internal sealed class ProviderFactoryHolder
    {
        internal static readonly ProviderFactoryHolder Default;
    }
    internal sealed class ProviderRegistryHolder
    {
        internal static readonly ProviderRegistryHolder Default;
    }
    internal sealed class RandomSourceHolder
    {
        protected internal static readonly RandomSourceHolder Shared;
    }
    internal sealed class EntropyPoolHolder
    {
        protected internal static readonly EntropyPoolHolder Shared;
    }
    internal sealed class DigestEngineHolder
    {
        protected internal static readonly DigestEngineHolder Shared;
    }
    internal sealed class HmacEngineHolder
    {
        protected internal static readonly HmacEngineHolder Shared;
    }
    internal sealed class CipherEngineHolder
    {
        protected internal static readonly CipherEngineHolder Shared;
    }
    internal sealed class BlockModeHolder
    {
        internal static readonly BlockModeHolder Default;
    }
    internal sealed class PaddingSchemeHolder
    {
        protected internal static readonly PaddingSchemeHolder Shared;
    }
    internal sealed class KeyDerivationHolder
    {
        internal static readonly KeyDerivationHolder Default;
    }
    internal sealed class SaltGeneratorHolder
    {
        internal static readonly SaltGeneratorHolder Default;
    }
    internal sealed class IterationCountHolder
    {
        protected internal static readonly IterationCountHolder Shared;
    }
    internal sealed class PasswordVaultHolder
    {
        protected internal static readonly PasswordVaultHolder Shared;
    }
    internal sealed class SecretStoreHolder
    {
        internal static readonly SecretStoreHolder Default;
    }
    internal sealed class ProtectedDataHolder
    {
        protected internal static readonly ProtectedDataHolder Shared;
    }
    internal sealed class DataProtectorHolder
    {
        protected internal static readonly DataProtectorHolder Shared;
    }
    internal sealed class CredentialCacheHolder
    {
        protected internal static readonly CredentialCacheHolder Shared;
    }
    internal sealed class LogonSessionHolder
    {
        protected internal static readonly LogonSessionHolder Shared;
    }
    /// <summary>
    /// This is one of two holders in the list that declares both a Shared and a Default field.
    /// </summary>
    internal sealed class AccessTokenHolder
    {
        /// <summary>
        /// Shared and Default are two separate static slots, not two names for one object.
        /// Assigning one, for example in a static constructor added to this class, leaves the other
        /// null. Code that mixes AccessTokenHolder.Shared and AccessTokenHolder.Default therefore
        /// cannot assume they refer to the same instance.
        /// </summary>
        protected internal static readonly AccessTokenHolder Shared;
        internal static readonly AccessTokenHolder Default;
    }
    internal sealed class PrincipalHolder
    {
        protected internal static readonly PrincipalHolder Shared;
    }
    /// <summary>
    /// With uint as the underlying type, hex literals from 0x80000000 upward fit without a cast.
    /// The largest here, 0x800B0111, is above int.MaxValue (2147483647). If the underlying type
    /// were changed to int, each of those members would fail to compile unless wrapped in an
    /// unchecked cast to a negative int.
    /// </summary>
    internal enum TrustErrorCode : uint
    {
        /// <summary>
        /// Zero is the default value of any enum, so a TrustErrorCode field or array element that
        /// was never assigned reads as Success. Code that treats Success as a positive result
        /// should not rely on a default-initialized variable.
        /// </summary>
        Success = 0,
        /// <summary>
        /// The members are distinct values with no shared bit pattern meant for combining, so this
        /// is not a flags enum. OR-ing two members gives a value with no name here. Casting any
        /// uint outside this list to TrustErrorCode still succeeds, but Enum.IsDefined returns
        /// false and ToString prints the number instead of a name.
        /// </summary>
        ObjectNotFound = 0x80092004,
        SelfSignedCertificate = 0x80092007,
        SignatureOrFileCorrupt = 0x80096010,
        ProviderUnknown = 0x800b0001,
        ActionUnknown = 0x800b0002,
        SubjectFormUnknown = 0x800b0003,
        SubjectNotTrusted = 0x800b0004,
        /// <summary>
        /// To compare a member with a signed 32-bit result, cast it through unchecked((int)...).
        /// Traced for this member, 0x800b0100 equals 2148204800 as uint. Subtracting 4294967296
        /// gives -2146762496, which is what an int holding the same bits reads as. A plain
        /// int-to-enum comparison without that cast does not compile.
        /// </summary>
        FileNotSigned = 0x800b0100,
        SubjectCertExpired = 0x800b0101,
        UntrustedRoot = 0x800b0109,
        SubjectCertificateRevoked = 0x800b010C,
        /// <summary>
        /// Hex digit case has no effect on the value, so 0x800B0111 and 0x800b0111 are the same
        /// number. The members are listed in ascending numeric order, from 0 up to this one. The
        /// language does not require that order, but keeping it helps when looking up a value by
        /// number.
        /// </summary>
        SubjectExplicitlyDistrusted = 0x800B0111
    }
    /// <summary>
    /// The holder list resumes after the enum with the same shape. Each class holds a single null
    /// static field, and no member of TrustErrorCode is referenced by any holder.
    /// </summary>
    internal sealed class IdentityHolder
    {
        protected internal static readonly IdentityHolder Shared;
    }
    internal sealed class ClaimsHolder
    {
        internal static readonly ClaimsHolder Default;
    }
    internal sealed class RoleMapperHolder
    {
        protected internal static readonly RoleMapperHolder Shared;
    }
    internal sealed class ScopeHolder
    {
        internal static readonly ScopeHolder Default;
    }
    internal sealed class ConsentHolder
    {
        protected internal static readonly ConsentHolder Shared;
    }
    internal sealed class TokenIssuerHolder
    {
        internal static readonly TokenIssuerHolder Default;
    }
    internal sealed class TokenValidatorHolder
    {
        internal static readonly TokenValidatorHolder Default;
    }
    internal sealed class TokenRefresherHolder
    {
        internal static readonly TokenRefresherHolder Default;
    }
    internal sealed class ClientRegistrationHolder
    {
        protected internal static readonly ClientRegistrationHolder Shared;
    }
    internal sealed class RedirectHandlerHolder
    {
        protected internal static readonly RedirectHandlerHolder Shared;
    }
    internal sealed class LoginPromptHolder
    {
        protected internal static readonly LoginPromptHolder Shared;
    }
    internal sealed class SessionCookieHolder
    {
        protected internal static readonly SessionCookieHolder Shared;
    }
    internal sealed class CsrfTokenHolder
    {
        protected internal static readonly CsrfTokenHolder Shared;
    }
    internal sealed class NonceGeneratorHolder
    {
        internal static readonly NonceGeneratorHolder Default;
    }
    internal sealed class ReplayGuardHolder
    {
        protected internal static readonly ReplayGuardHolder Shared;
    }
    internal sealed class AuditLogHolder
    {
        protected internal static readonly AuditLogHolder Shared;
    }
    internal sealed class EventSinkHolder
    {
        protected internal static readonly EventSinkHolder Shared;
    }
    internal sealed class MetricsCollectorHolder
    {
        protected internal static readonly MetricsCollectorHolder Shared;
    }
    internal sealed class TracingHolder
    {
        internal static readonly TracingHolder Default;
    }
    internal sealed class DiagnosticsHolder
    {
        protected internal static readonly DiagnosticsHolder Shared;
    }
    internal sealed class HealthProbeHolder
    {
        internal static readonly HealthProbeHolder Default;
    }
    internal sealed class RetryPolicyHolder
    {
        protected internal static readonly RetryPolicyHolder Shared;
    }
    internal sealed class BackoffStrategyHolder
    {
        internal static readonly BackoffStrategyHolder Default;
    }
    internal sealed class CircuitBreakerHolder
    {
        protected internal static readonly CircuitBreakerHolder Shared;
    }
    internal sealed class ThrottleLimiterHolder
    {
        protected internal static readonly ThrottleLimiterHolder Shared;
    }
    internal sealed class QuotaTrackerHolder
    {
        internal static readonly QuotaTrackerHolder Default;
    }
    internal sealed class BulkheadHolder
    {
        protected internal static readonly BulkheadHolder Shared;
    }
    internal sealed class FailoverHolder
    {
        protected internal static readonly FailoverHolder Shared;
    }
    internal sealed class LoadBalancerHolder
    {
        protected internal static readonly LoadBalancerHolder Shared;
    }
    internal sealed class RouteTableHolder
    {
        internal static readonly RouteTableHolder Default;
    }
    internal sealed class GatewayHolder
    {
        protected internal static readonly GatewayHolder Shared;
    }
    internal sealed class ProxyHandlerHolder
    {
        protected internal static readonly ProxyHandlerHolder Shared;
    }
    internal sealed class TunnelHolder
    {
        protected internal static readonly TunnelHolder Shared;
    }
    internal sealed class ConnectionPoolHolder
    {
        protected internal static readonly ConnectionPoolHolder Shared;
    }
    internal sealed class SocketFactoryHolder
    {
        protected internal static readonly SocketFactoryHolder Shared;
    }
    internal sealed class ChannelBrokerHolder
    {
        protected internal static readonly ChannelBrokerHolder Shared;
    }
    internal sealed class MessageRouterHolder
    {
        protected internal static readonly MessageRouterHolder Shared;
    }
    internal sealed class FrameCodecHolder
    {
        protected internal static readonly FrameCodecHolder Shared;
    }
    internal sealed class PacketSchedulerHolder
    {
        protected internal static readonly PacketSchedulerHolder Shared;
    }
    internal sealed class WindowBufferHolder
    {
        internal static readonly WindowBufferHolder Default;
    }
    internal sealed class AckTrackerHolder
    {
        protected internal static readonly AckTrackerHolder Shared;
    }
    internal sealed class SequenceCounterHolder
    {
        internal static readonly SequenceCounterHolder Default;
    }
    internal sealed class HandshakeHolder
    {
        protected internal static readonly HandshakeHolder Shared;
    }
    internal sealed class CookieJarHolder
    {
        internal static readonly CookieJarHolder Default;
    }
    internal sealed class ReassemblerHolder
    {
        internal static readonly ReassemblerHolder Default;
    }
    internal sealed class FragmentHolder
    {
        internal static readonly FragmentHolder Default;
    }
    internal sealed class KeepAliveHolder
    {
        protected internal static readonly KeepAliveHolder Shared;
    }
    internal sealed class HeartbeatHolder
    {
        internal static readonly HeartbeatHolder Default;
    }
    internal sealed class WatchdogHolder
    {
        internal static readonly WatchdogHolder Default;
    }
    /// <summary>
    /// This is the second holder that carries both field names. The same rule applies as for
    /// AccessTokenHolder: the two fields are independent and both start null.
    /// </summary>
    internal sealed class SchedulerCoreHolder
    {
        /// <summary>
        /// SchedulerCoreHolder.Shared and SchedulerCoreHolder.Default are distinct statics, so
        /// object.ReferenceEquals on them is true today only because both are null. Once either is
        /// assigned, the result depends on whether the same instance is stored in both.
        /// </summary>
        protected internal static readonly SchedulerCoreHolder Shared;
        internal static readonly SchedulerCoreHolder Default;
    }
    internal sealed class TimerWheelHolder
    {
        internal static readonly TimerWheelHolder Default;
    }
    internal sealed class JobQueueHolder
    {
        internal static readonly JobQueueHolder Default;
    }
    internal sealed class WorkerPoolHolder
    {
        protected internal static readonly WorkerPoolHolder Shared;
    }
    internal sealed class TaskRunnerHolder
    {
        protected internal static readonly TaskRunnerHolder Shared;
    }
    internal sealed class FiberHolder
    {
        /// <summary>
        /// The field's type is the enclosing class, and no code shown creates a FiberHolder
        /// instance. So reading Default cannot yield an object whose own members matter, only null.
        /// That holds for every self-typed field in this list.
        /// </summary>
        internal static readonly FiberHolder Default;
    }
    internal sealed class CoroutineHolder
    {
        internal static readonly CoroutineHolder Default;
    }
    internal sealed class PromiseHolder
    {
        protected internal static readonly PromiseHolder Shared;
    }
    internal sealed class FutureHolder
    {
        protected internal static readonly FutureHolder Shared;
    }
    internal sealed class AwaiterHolder
    {
        internal static readonly AwaiterHolder Default;
    }
    internal sealed class ContinuationHolder
    {
        protected internal static readonly ContinuationHolder Shared;
    }
    internal sealed class YieldPointHolder
    {
        internal static readonly YieldPointHolder Default;
    }
    internal sealed class SignalHubHolder
    {
        internal static readonly SignalHubHolder Default;
    }
    internal sealed class EventBusHolder
    {
        internal static readonly EventBusHolder Default;
    }
    internal sealed class MessageQueueHolder
    {
        protected internal static readonly MessageQueueHolder Shared;
    }
    internal sealed class StreamPumpHolder
    {
        protected internal static readonly StreamPumpHolder Shared;
    }
    internal sealed class BufferPoolHolder
    {
        internal static readonly BufferPoolHolder Default;
    }
    internal sealed class ArenaHolder
    {
        protected internal static readonly ArenaHolder Shared;
    }
    internal sealed class SlabAllocatorHolder
    {
        internal static readonly SlabAllocatorHolder Default;
    }
    internal sealed class GcHintHolder
    {
        internal static readonly GcHintHolder Default;
    }
    internal sealed class FinalizerQueueHolder
    {
        protected internal static readonly FinalizerQueueHolder Shared;
    }
    internal sealed class WeakRefHolder
    {
        internal static readonly WeakRefHolder Default;
    }
    internal sealed class RefCounterHolder
    {
        internal static readonly RefCounterHolder Default;
    }
    internal sealed class PinnedHandleHolder
    {
        /// <summary>
        /// Like every other holder, this class has no instance fields, methods or properties. Even
        /// a created instance carries no data beyond its object identity, so storing one in Shared
        /// would only give callers a shared reference to compare against.
        /// </summary>
        protected internal static readonly PinnedHandleHolder Shared;
    }
    internal sealed class MarshalBridgeHolder
    {
        internal static readonly MarshalBridgeHolder Default;
    }
    internal sealed class InteropThunkHolder
    {
        internal static readonly InteropThunkHolder Default;
    }
    internal sealed class NativeLoaderHolder
    {
        protected internal static readonly NativeLoaderHolder Shared;
    }
    internal sealed class SymbolResolverHolder
    {
        protected internal static readonly SymbolResolverHolder Shared;
    }
    internal sealed class ReflectionCacheHolder
    {
        protected internal static readonly ReflectionCacheHolder Shared;
    }
    internal sealed class TypeCatalogHolder
    {
        /// <summary>
        /// As the last holder in the list, TypeCatalogHolder.Shared follows the same rules as the
        /// rest. It is declared static readonly with no initializer, so it holds null, and its
        /// sealed class makes protected internal equal to internal access.
        /// </summary>
        protected internal static readonly TypeCatalogHolder Shared;
    }
}
