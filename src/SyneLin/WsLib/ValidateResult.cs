using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SyneLin.WsLib
{
    /// <summary>
    /// Outcome of validating the data of a library item. The library items name its fields in
    /// several ways; each alias below reads and writes the same field.
    /// </summary>
    [DataContract]
    public class ValidateResult
    {
        /// <summary>A new result, not yet valid.</summary>
        public static ValidateResult get => new ValidateResult();

        public static ValidateResult New() => new ValidateResult();

        public static ValidateResult Create() => new ValidateResult();

        /// <summary>True when the data is valid.</summary>
        [DataMember]
        public bool IsValid { get; set; }

        public bool Valid { get => IsValid; set => IsValid = value; }

        public bool IsOK { get => IsValid; set => IsValid = value; }

        public bool IsOk { get => IsValid; set => IsValid = value; }

        /// <summary>Why the data is not valid.</summary>
        [DataMember]
        public string Message { get; set; }

        public string ErrorMessage { get => Message; set => Message = value; }

        public string ErrMsg { get => Message; set => Message = value; }

        public string Msg { get => Message; set => Message = value; }

        public string Title { get => Message; set => Message = value; }

        public string ErrorTooltip { get => Message; set => Message = value; }

        /// <summary>The validated data, set when it is valid.</summary>
        [DataMember]
        public LibItemData Data { get; set; }

        public LibItemData ResData { get => Data; set => Data = value; }

        /// <summary>Ids of the parameters the editor hides, with true for hidden; null leaves it undecided.</summary>
        [DataMember]
        public Dictionary<int, bool?> UnVisibility { get; set; } = new Dictionary<int, bool?>();

        public void SetResultOK(bool isValid) => IsValid = isValid;

        public void SetMessage(string message) => Message = message;

        /// <summary>Keeps <paramref name="data"/> as the validated data.</summary>
        public void WriteLine(LibItemData data) => Data = data;

        /// <summary>Keeps <paramref name="data"/> as the validated data.</summary>
        public void DeleteIncorrectFile(LibItemData data) => Data = data;
    }
}
