using System.Linq;
using PrideZa.License.Tools;

namespace PrideZa.License.Auth
{
    /// <summary>
    /// Login token which can be passed.
    /// </summary>
    public class RefreshToken : IAnonymizableToken
    {
        /// <summary>
        /// The value is set only by the public constructor; the private constructor leaves it null.
        /// </summary>
        private readonly string plainTextValue;
        /// <summary>
        /// Creates empty pref token.
        /// </summary>
        private RefreshToken()
        {
        }

        /// <summary>
        /// Construct refresh token from text value stored.
        /// </summary>
        /// <param name="plainTextValue"></param>
        public RefreshToken(string plainTextValue)
        {
            this.plainTextValue = plainTextValue;
        }

        /// <inheritdoc />
        public string PlainTextValue
        {
            get
            {
                return this.plainTextValue;
            }
        }

        /// <inheritdoc />
        public string AnonymizedValue
        {
            get
            {
                // The anonymized form is produced by StringTools from this token, so callers never
                // need the plain text for logging.
                return StringTools.Anonymize(this);
            }
        }
    }
}
