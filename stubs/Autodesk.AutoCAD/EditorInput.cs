// Stands in for the AutoCAD API's command-line prompts (host program's API, not rebuilt): the user's
// answer is what a test put in Editor.FileNameAnswer (none means the prompt was cancelled).
namespace Autodesk.AutoCAD.EditorInput
{
    public enum PromptStatus { OK, Cancel }

    public class PromptFileNameResult
    {
        internal PromptFileNameResult(PromptStatus status, string stringResult) { Status = status; StringResult = stringResult; }
        public PromptStatus Status { get; }
        public string StringResult { get; }
    }

    public class Editor
    {
        public string FileNameAnswer { get; set; }
        public PromptFileNameResult GetFileNameForOpen(string message)
            => FileNameAnswer == null ? new PromptFileNameResult(PromptStatus.Cancel, null) : new PromptFileNameResult(PromptStatus.OK, FileNameAnswer);
    }
}
