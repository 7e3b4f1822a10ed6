// Stand-in for the Unity engine's JsonUtility on Newtonsoft.Json with Unity's field rules (not Unity's code).
using System;
using System.Collections.Generic;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
	public static class JsonUtility
	{
		sealed class UnityFields : DefaultContractResolver
		{
			protected override List<MemberInfo> GetSerializableMembers(Type t)
			{
				List<MemberInfo> r = new List<MemberInfo>();
				for (Type k = t; k != null && k != typeof(object); k = k.BaseType)
					r.InsertRange(0, Array.FindAll(k.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic),
						f => (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsNotSerialized && !f.IsInitOnly && Supported(f.FieldType, 0)));
				return r;
			}
			protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization ms)
			{
				JsonProperty p = base.CreateProperty(member, ms);
				p.Readable = p.Writable = true; p.Ignored = false;
				Type t = p.PropertyType;
				if (t == typeof(string) || t.IsArray || t.IsGenericType) p.ValueProvider = new NoNull { inner = p.ValueProvider, type = t };
				return p;
			}
			static bool Supported(Type t, int depth)
			{
				if (t.IsPrimitive || t.IsEnum || t == typeof(string)) return true;
				if (t.IsArray) return depth == 0 && t.GetArrayRank() == 1 && Supported(t.GetElementType(), 1);
				if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return depth == 0 && Supported(t.GetGenericArguments()[0], 1);
				if (typeof(Object).IsAssignableFrom(t) || typeof(System.Collections.IEnumerable).IsAssignableFrom(t) || t.IsAbstract || t.IsInterface) return false;
				return (t.Attributes & TypeAttributes.Serializable) != 0 || t.IsValueType && t.Namespace == "UnityEngine";
			}
		}

		sealed class NoNull : IValueProvider
		{
			internal IValueProvider inner; internal Type type;
			public object GetValue(object target) => inner.GetValue(target) ?? (type == typeof(string) ? "" : type.IsArray ? Array.CreateInstance(type.GetElementType(), 0) : Activator.CreateInstance(type));
			public void SetValue(object target, object value) => inner.SetValue(target, value);
		}

		static readonly JsonSerializerSettings settings = new JsonSerializerSettings
		{
			ContractResolver = new UnityFields(), ObjectCreationHandling = ObjectCreationHandling.Replace,
			NullValueHandling = NullValueHandling.Ignore, ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
			ConstructorHandling = ConstructorHandling.AllowNonPublicDefaultConstructor,
		};

		public static T FromJson<T>(string json) => (T)FromJson(json, typeof(T));
		public static object FromJson(string json, Type type)
		{
			if (string.IsNullOrEmpty(json)) return null;
			JToken token = Parse(json);
			if (token.Type != JTokenType.Object) throw new ArgumentException("JSON must represent an object type.");
			try { return token.ToObject(type, JsonSerializer.Create(settings)); }
			catch (JsonException e) { throw new ArgumentException("JSON parse error: " + e.Message); }
		}
		static JToken Parse(string json)
		{
			try { using (JsonTextReader r = new JsonTextReader(new System.IO.StringReader(json)) { DateParseHandling = DateParseHandling.None }) return JToken.ReadFrom(r); }
			catch (JsonException e) { throw new ArgumentException("JSON parse error: " + e.Message); }
		}
		public static string ToJson(object obj) => ToJson(obj, false);
		public static string ToJson(object obj, bool prettyPrint)
		{
			if (obj == null) return "";
			if (obj.GetType().IsPrimitive || obj is string || obj.GetType().IsArray) throw new ArgumentException("JSON must represent an object type.");
			return JsonConvert.SerializeObject(obj, prettyPrint ? Formatting.Indented : Formatting.None, settings);
		}
	}
}
