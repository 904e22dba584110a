using System;
using System.IO;
using System.Runtime.Serialization;
using System.Xml;

namespace SyneLin.Common
{
    /// <summary>
    /// Writes and reads a value of type <typeparamref name="T"/> as binary XML of its data contract.
    /// </summary>
    public static class DataSerializer<T>
    {
        public static byte[] WriteBIN(T value) => DataSerializer.WriteBIN(value, typeof(T));

        public static T ReadBIN(byte[] data) => (T)DataSerializer.ReadBIN(data, typeof(T));
    }

    /// <summary>
    /// Binary data-contract serialization of a value whose type is given at run time.
    /// </summary>
    public static class DataSerializer
    {
        public static byte[] WriteBIN(object value, Type type)
        {
            var serializer = new DataContractSerializer(type);
            using (var stream = new MemoryStream())
            {
                using (var writer = XmlDictionaryWriter.CreateBinaryWriter(stream))
                {
                    serializer.WriteObject(writer, value);
                }

                return stream.ToArray();
            }
        }

        public static object ReadBIN(byte[] data, Type type)
        {
            if (data == null || data.Length == 0)
            {
                return null;
            }

            var serializer = new DataContractSerializer(type);
            using (var reader = XmlDictionaryReader.CreateBinaryReader(data, XmlDictionaryReaderQuotas.Max))
            {
                return serializer.ReadObject(reader);
            }
        }
    }
}
