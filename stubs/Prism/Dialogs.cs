// Stands in for Prism's dialog contracts (Prism.Services.Dialogs): the service interface, the
// results and the parameters passed to and from a dialog.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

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
        int Count { get; }

        IEnumerable<string> Keys { get; }

        void Add(string key, object value);

        bool ContainsKey(string key);

        T GetValue<T>(string key);

        IEnumerable<T> GetValues<T>(string key);

        bool TryGetValue<T>(string key, out T value);
    }

    public class DialogParameters : IDialogParameters, IEnumerable<KeyValuePair<string, object>>
    {
        private readonly List<KeyValuePair<string, object>> _entries = new List<KeyValuePair<string, object>>();

        public int Count => _entries.Count;

        public IEnumerable<string> Keys => _entries.Select(e => e.Key).Distinct();

        public object this[string key] => _entries.FirstOrDefault(e => e.Key == key).Value;

        public void Add(string key, object value) => _entries.Add(new KeyValuePair<string, object>(key, value));

        public bool ContainsKey(string key) => _entries.Any(e => e.Key == key);

        public T GetValue<T>(string key)
        {
            foreach (var e in _entries)
                if (e.Key == key)
                    return Convert<T>(e.Value);
            return default;
        }

        public IEnumerable<T> GetValues<T>(string key) => _entries.Where(e => e.Key == key).Select(e => Convert<T>(e.Value)).ToList();

        public bool TryGetValue<T>(string key, out T value)
        {
            foreach (var e in _entries)
                if (e.Key == key)
                {
                    value = Convert<T>(e.Value);
                    return true;
                }
            value = default;
            return false;
        }

        private static T Convert<T>(object value)
        {
            if (value == null) return default;
            if (value is T typed) return typed;
            Type target = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
            if (target.IsEnum) return (T)Enum.Parse(target, value.ToString());
            return (T)System.Convert.ChangeType(value, target, System.Globalization.CultureInfo.InvariantCulture);
        }

        public IEnumerator<KeyValuePair<string, object>> GetEnumerator() => _entries.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public interface IDialogResult
    {
        IDialogParameters Parameters { get; }

        ButtonResult Result { get; }
    }

    public class DialogResult : IDialogResult
    {
        public DialogResult() : this(ButtonResult.None) { }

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
        void Show(string name, IDialogParameters parameters, Action<IDialogResult> callback);

        void ShowDialog(string name, IDialogParameters parameters, Action<IDialogResult> callback);
    }
}
