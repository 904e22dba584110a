// Sub-namespaces of AnalysisModel that files name in a using directive. Their types, where the
// callers use any, are declared in their own files.
namespace AnalysisModel.BarAnalysisTypes { }
namespace AnalysisModel.Misc { }
namespace AnalysisModel.ResultData { }
namespace AnalysisModel.UniFEMGen { }
