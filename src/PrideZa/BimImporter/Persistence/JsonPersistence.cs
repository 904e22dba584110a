namespace PrideZa.BimImporter.Persistence
{
	using System.IO;
	using System.Text;
	using Newtonsoft.Json;
	using Newtonsoft.Json.Linq;
	using PrideZa.Plugin;

	/// <summary>
	/// Persistence kept as one JSON document, read from and written back to a file of the model.
	/// </summary>
	public class JsonPersistence : IPersistence
	{
		private readonly IPluginLogger logger;
		private JObject data = new JObject();

		public JsonPersistence(IPluginLogger logger)
		{
			this.logger = logger;
		}

		public void Load(TextReader reader)
		{
			using (var jsonReader = new JsonTextReader(reader) { CloseInput = false })
			{
				this.data = JToken.ReadFrom(jsonReader) as JObject ?? new JObject();
			}

			this.logger?.LogDebug("Persistence loaded");
		}

		public void Save(TextWriter writer)
		{
			using (var jsonWriter = new JsonTextWriter(writer) { CloseOutput = false, Formatting = Formatting.Indented })
			{
				this.data.WriteTo(jsonWriter);
			}

			this.logger?.LogDebug("Persistence saved");
		}

		public void Read(Stream stream)
		{
			using (var reader = new StreamReader(stream, Encoding.UTF8, true, 4096, true))
			{
				this.Load(reader);
			}
		}

		public void Write(Stream stream)
		{
			using (var writer = new StreamWriter(stream, new UTF8Encoding(false), 4096, true))
			{
				this.Save(writer);
			}
		}
	}
}
