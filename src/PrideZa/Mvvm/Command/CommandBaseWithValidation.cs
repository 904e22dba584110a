/*
 * Command base that also implements IDataErrorInfo and reports no errors by default.
 */
using System.ComponentModel;

namespace PrideZa.Mvvm.Command
{
    public abstract class CommandBaseWithValidation : CommandBase, IDataErrorInfo
    {
        public virtual string Error { get { return null; } }

        public virtual string this[string columnName] { get { return string.Empty; } }

    }
}
