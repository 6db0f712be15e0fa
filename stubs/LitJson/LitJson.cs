// Stand-in for LitJson (not served on NuGet): JsonMapper, JsonData and JsonWriter, as far as the game calls them,
// handing the work on to Newtonsoft.Json.
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace LitJson
{
	public delegate void ExporterFunc<T>(T obj, JsonWriter writer);

	public delegate TValue ImporterFunc<TJson, TValue>(TJson input);

	public class JsonWriter
	{
		readonly Newtonsoft.Json.JsonWriter writer;

		internal JsonWriter(Newtonsoft.Json.JsonWriter writer)
		{
			this.writer = writer;
		}

		public void Write(double number)
		{
			writer.WriteValue(number);
		}
	}

	public class JsonData
	{
		readonly JToken token;

		internal JsonData(JToken token)
		{
			this.token = token;
		}

		public JsonData this[string prop]
		{
			get
			{
				JToken value = ((JObject)token)[prop];
				if (value == null) throw new KeyNotFoundException(prop);
				return new JsonData(value);
			}
		}

		public static explicit operator int(JsonData data)
		{
			return data.token.Value<int>();
		}

		public static explicit operator string(JsonData data)
		{
			return data.token.Value<string>();
		}
	}

	public static class JsonMapper
	{
		static readonly List<JsonConverter> converters = new List<JsonConverter>();

		static JsonSerializerSettings Settings
		{
			get { return new JsonSerializerSettings { Converters = converters }; }
		}

		public static string ToJson(object obj)
		{
			return JsonConvert.SerializeObject(obj, Settings);
		}

		public static T ToObject<T>(string json)
		{
			return JsonConvert.DeserializeObject<T>(json, Settings);
		}

		public static JsonData ToObject(string json)
		{
			return new JsonData(JToken.Parse(json));
		}

		public static void RegisterExporter<T>(ExporterFunc<T> exporter)
		{
			// Converters sit in one list that Newtonsoft scans in order, so a second exporter for
			// a type is never used; LitJson keeps the latest.
			converters.Add(new Exporter<T>(exporter));
		}

		public static void RegisterImporter<TJson, TValue>(ImporterFunc<TJson, TValue> importer)
		{
			converters.Add(new Importer<TJson, TValue>(importer));
		}

		class Exporter<T> : JsonConverter
		{
			readonly ExporterFunc<T> exporter;

			public Exporter(ExporterFunc<T> exporter)
			{
				this.exporter = exporter;
			}

			public override bool CanRead { get { return false; } }

			public override bool CanConvert(Type objectType)
			{
				return objectType == typeof(T);
			}

			public override void WriteJson(Newtonsoft.Json.JsonWriter writer, object value, JsonSerializer serializer)
			{
				exporter((T)value, new JsonWriter(writer));
			}

			public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
			{
				throw new NotSupportedException();
			}
		}

		class Importer<TJson, TValue> : JsonConverter
		{
			readonly ImporterFunc<TJson, TValue> importer;

			public Importer(ImporterFunc<TJson, TValue> importer)
			{
				this.importer = importer;
			}

			public override bool CanWrite { get { return false; } }

			public override bool CanConvert(Type objectType)
			{
				return objectType == typeof(TValue);
			}

			public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
			{
				// Chosen by target type alone, with the token converted to TJson; LitJson picks
				// the importer that matches the JSON value's type.
				return importer(JToken.Load(reader).ToObject<TJson>());
			}

			public override void WriteJson(Newtonsoft.Json.JsonWriter writer, object value, JsonSerializer serializer)
			{
				throw new NotSupportedException();
			}
		}
	}
}
