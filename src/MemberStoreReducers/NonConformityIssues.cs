/*
 * Defines three INonConformityIssue implementations that differ only in their description and
 * fixed severity. One reports Ok; the other two report Error, and one of those wraps a message
 * passed in by the caller. In all three, Details is a plain settable string that starts as null.
 * Setting Severity or calling GetNonConformity throws the exception built by
 * InstanceHolder027.CreateException. As a result, each issue is read-only apart from Details and
 * has no linked non-conformity.
 */
using GALVENO.Services.NonConformity;


namespace MemberStoreReducers
{
    internal class EmptyNonConformityIssue : INonConformityIssue
    {
        private string details = null;
        public EmptyNonConformityIssue()
        {
        }
        public string Description
        {
            get
            {
                return SingletonHolder110.GetDescription();
            }
        }
        public string Details
        {
            get
            {
                return this.details;
            }
            set
            {
                this.details = value;
            }
        }
        public NonConformitySeverity Severity
        {
            get
            {
                // Fixed Ok severity, which makes this the only one of the three classes that does
                // not report Error.
                return NonConformitySeverity.Ok;
            }
            set
            {
                // Severity is fixed per class, so any assignment throws instead of being ignored.
                throw InstanceHolder027.CreateException();
            }
        }

        public INonConformity GetNonConformity()
        {
            throw InstanceHolder027.CreateException();
        }
    }
    internal class MessageNonConformityIssue : INonConformityIssue
    {
        private string details = null;
        /// <summary>
        /// Starts empty but is overwritten by the constructor, which stores whatever it is passed,
        /// null included.
        /// </summary>
        private string message = string.Empty;
        public MessageNonConformityIssue(string message)
        {
            this.message = message;
        }
        public string Description
        {
            get
            {
                // Built on each read by formatting label 635 with the text from InstanceHolder050
                // and this issue's message.
                return InstanceHolder016.Format(DiffLabelProvider.GetString(635), InstanceHolder050.GetText(), this.message);
            }
        }
        public string Details
        {
            get
            {
                return this.details;
            }
            set
            {
                this.details = value;
            }
        }
        public NonConformitySeverity Severity
        {
            get
            {
                return NonConformitySeverity.Error;
            }
            set
            {
                throw InstanceHolder027.CreateException();
            }
        }

        public INonConformity GetNonConformity()
        {
            throw InstanceHolder027.CreateException();
        }
    }
    internal class DefaultNonConformityIssue : INonConformityIssue
    {
        private string details = null;

        public DefaultNonConformityIssue()
        {
        }
        public string Description
        {
            get
            {
                // The description comes wholly from Marker089 and carries no per-instance data.
                return Marker089.GetDescription();
            }
        }
        public string Details
        {
            get
            {
                return this.details;
            }
            set
            {
                this.details = value;
            }
        }
        public NonConformitySeverity Severity
        {
            get
            {
                return NonConformitySeverity.Error;
            }
            set
            {
                throw InstanceHolder027.CreateException();
            }
        }
        public INonConformity GetNonConformity()
        {
            throw InstanceHolder027.CreateException();
        }
    }
}
