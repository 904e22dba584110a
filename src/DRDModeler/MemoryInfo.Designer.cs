using System;
using System.Reflection;
namespace DRDModeler {
    internal class MemoryInfo {
        internal static readonly byte[] outputMap;
        
        static MemoryInfo() {
            if ((outputMap == null)) {
                global::System.String temp = ("RFJETW9kZWxlciQ=");
                byte[] bytes = global::System.Convert.FromBase64String(temp);
                temp = System.Text.Encoding.UTF8.GetString(bytes, 0, bytes.Length);
                global::System.IO.Stream stream = global::System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(temp);
                MemoryInfo.outputMap = ActivityDictionary.ListBuilder(97L, stream);
            }
        }
        
        internal static global::System.String ListBuilder(int outputMap) {
            int outputLength;
            if (((MemoryInfo.outputMap[outputMap] & 128) == 0)) {
                outputLength = MemoryInfo.outputMap[outputMap];
                outputMap = outputMap + 1;
            }
            else {
                if (((MemoryInfo.outputMap[outputMap] & 64) == 0)) {
                    outputLength = ((MemoryInfo.outputMap[outputMap] & ~128) << 8);
                    outputLength = (outputLength | MemoryInfo.outputMap[(outputMap + 1)]);
                    outputMap = (outputMap + 2);
                }
                else {
                    outputLength = ((MemoryInfo.outputMap[outputMap] & ~192) << 24);
                    outputLength = (outputLength | (MemoryInfo.outputMap[(outputMap + 1)] << 16));
                    outputLength = (outputLength | (MemoryInfo.outputMap[(outputMap + 2)] << 8));
                    outputLength = (outputLength | MemoryInfo.outputMap[(outputMap + 3)]);
                    outputMap = (outputMap + 4);
                }
            }
            if ((outputLength < 1)) {
                return string.Empty;
            }
            else {
                global::System.String temp = System.Text.Encoding.Unicode.GetString(MemoryInfo.outputMap, outputMap, outputLength);
                return string.Intern(temp);
            }
        }
    }
}
