namespace Harpoon {
	using System.IO;
	using Newtonsoft.Json;
	using Newtonsoft.Json.Bson;

	/// <summary>
	/// Base of the data that the stores keep: written as BSON, read from BSON or JSON.
	/// </summary>
	public class DataObject {
		public byte[] ToBSON() {
			using (MemoryStream stream = new MemoryStream())
			using (BsonDataWriter writer = new BsonDataWriter(stream)) {
				new JsonSerializer().Serialize(writer, this);
				writer.Flush();
				return stream.ToArray();
			}
		}

		public static T FromBSON<T>(byte[] BsonData) {
			using (MemoryStream stream = new MemoryStream(BsonData))
			using (BsonDataReader reader = new BsonDataReader(stream)) {
				return new JsonSerializer().Deserialize<T>(reader);
			}
		}

		public static T FromJSON<T>(string JsonData) {
			return JsonConvert.DeserializeObject<T>(JsonData);
		}

		public virtual double timePlayed() {
			return 0;
		}
	}
}
