// Stands in for Prism's dialog contracts (Prism.Services.Dialogs): the service interface, the
// results and the parameters passed to and from a dialog.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Prism.Services.Dialogs
{
    public enum ButtonResult
    {
        None,
        OK,
        Cancel,
        Abort,
        Retry,
        Ignore,
        Yes,
        No
    }

    public interface IDialogParameters
    {
        void Add(string key, object value);

        T GetValue<T>(string key);
    }

    /// <summary>Named values; GetValue returns the first value under the key, converted to T, or default when there is none.</summary>
    public class DialogParameters : IDialogParameters
    {
        private readonly List<KeyValuePair<string, object>> _entries = new List<KeyValuePair<string, object>>();

        public void Add(string key, object value) => _entries.Add(new KeyValuePair<string, object>(key, value));

        public T GetValue<T>(string key)
        {
            foreach (var e in _entries)
            {
                if (e.Key != key) continue;
                if (e.Value == null) return default;
                if (e.Value is T typed) return typed;
                Type target = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
                if (target.IsEnum) return (T)Enum.Parse(target, e.Value.ToString());
                return (T)Convert.ChangeType(e.Value, target, CultureInfo.InvariantCulture);
            }
            return default;
        }
    }

    public interface IDialogResult
    {
        IDialogParameters Parameters { get; }

        ButtonResult Result { get; }
    }

    public class DialogResult : IDialogResult
    {
        public DialogResult(ButtonResult result) : this(result, new DialogParameters()) { }

        public DialogResult(ButtonResult result, IDialogParameters parameters)
        {
            Result = result;
            Parameters = parameters ?? new DialogParameters();
        }

        public IDialogParameters Parameters { get; }

        public ButtonResult Result { get; }
    }

    public interface IDialogService
    {
        void ShowDialog(string name, IDialogParameters parameters, Action<IDialogResult> callback);
    }
}
