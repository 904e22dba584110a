/*
 * Carries the reason a token is invalid and a recovery type, exposed by RecoveryType. All
 * overloads funnel into the four-argument constructor, which logs at Warning and tags the
 * exception with NoAction.
 */
using PrideZa.AppErrorHandler;
using PrideZa.Diagnostics;
using System;

namespace PrideZa.License.Tools
{
    public class InvalidTokenException : SupportCenterLinkedException
    {
        private readonly InvalidTokenRecoveryType _recoveryType;

        public InvalidTokenException(string invalidityReasonMessage, InvalidTokenRecoveryType recoveryType, JwtTokenBase jwtToken, Exception innerException)
            : base(invalidityReasonMessage, innerException)
        {
            _recoveryType = recoveryType;

            // Assigns a new list holding only the NoAction tag.
            SupportCentrumTags = new System.Collections.Generic.List<PrideZa.SupportCenterConnector.SupportCenterTag>()
            {
                LicenseExceptionSupportCenterTags.NoAction
            };

            base.LogLevel = LogLevel.Warning;

            // The token's ToString text goes into Data only when a token is given. The overload
            // that takes an inner exception always passes null here.
            if (jwtToken != null)
            {
                Data.Add(nameof(jwtToken), jwtToken.ToString());
            }
        }

        public InvalidTokenException(string invalidityReasonMessage, InvalidTokenRecoveryType recoveryType, JwtTokenBase jwtToken)
            : this(invalidityReasonMessage, recoveryType, jwtToken, null)
        { }

        public InvalidTokenException(string invalidityReasonMessage, InvalidTokenRecoveryType recoveryType, Exception innerException)
            : this(invalidityReasonMessage, recoveryType, null, innerException)
        { }

        public InvalidTokenRecoveryType RecoveryType => _recoveryType;
    }
}
