/*
 * Carries one validation result: its text, its severity and, when the three-argument constructor
 * is used, an issue category; neither constructor sets WallName.
 */
namespace PrideZa.Services.Detail
{
    public class DetailValidationMessage
    {
        public ValidationMessageType MessageType { get; set; }
        public ValidationIssueType IssueType { get; set; }
        public string Message { get; set; }
        public string WallName { get; set; }

        /// <summary>
        /// Leaves IssueType at its enum default.
        /// </summary>
        public DetailValidationMessage(string message, ValidationMessageType messageType)
        {
            Message = message;
            MessageType = messageType;
        }

        public DetailValidationMessage(string message, ValidationMessageType messageType, ValidationIssueType issueType)
        {
            Message = message;
            MessageType = messageType;
            IssueType = issueType;
        }
    }
}
