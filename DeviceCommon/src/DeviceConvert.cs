/*
 * Json.NET converters that rebuild polymorphic objects from marker member names found in the
 * incoming JSON object. When a converter is constructed, it scans its base type's assembly for
 * concrete subtypes and records which types declare a field or property whose name ends in
 * JsonMark or JsonMask. On read it buffers the whole object, gathers the types whose markers
 * appear, keeps those that fit the requested type and picks the most derived. It then creates that
 * type without needing a public constructor and lets the serializer fill it. CanWrite is false, so
 * Json.NET writes these types with its default handling.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;

namespace DeviceCommon
{
    /// <summary>
    /// 反序列化多态列表：每个具体类声明一个"...JsonMark"/"...JsonMask"成员，按JSON中出现的标记取最派生的类
    /// </summary>
    public static class DeviceConvert
    {
        public abstract class JsonMarkConverter : JsonConverter
        {
            private readonly Type baseType;
            /// <summary>
            /// Maps a marker member name to each concrete type that declares it. DryContactKey's
            /// field, for example, gives the entry "_DryContactKeyJsonMark" → [DryContactKey],
            /// because the key is the member name, not its string value. It is filled in the
            /// constructor and only read afterwards.
            /// </summary>
            private readonly Dictionary<string, List<Type>> markTypes = new Dictionary<string, List<Type>>();

            protected JsonMarkConverter(Type baseType)
            {
                this.baseType = baseType;
                // DeclaredOnly registers each marker under its declaring type alone, so a subtype
                // is reached only through its own marker name.
                const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
                foreach (Type type in baseType.Assembly.GetTypes().Where(t => !t.IsAbstract && baseType.IsAssignableFrom(t)))
                {
                    IEnumerable<string> names = type.GetFields(flags).Select(f => f.Name).Concat(type.GetProperties(flags).Select(p => p.Name));
                    foreach (string name in names.Where(n => n.EndsWith("JsonMark") || n.EndsWith("JsonMask")))
                    {
                        // The same member name declared in several types collects all of them in
                        // one list, and ReadJson later narrows them down.
                        if (!markTypes.ContainsKey(name)) markTypes[name] = new List<Type>();
                        markTypes[name].Add(type);
                    }
                }
            }

            public override bool CanConvert(Type objectType)
            {
                return baseType.IsAssignableFrom(objectType);
            }

            public override bool CanWrite
            {
                get { return false; }
            }

            public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
            {
                throw new NotSupportedException();
            }

            public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
            {
                if (reader.TokenType == JsonToken.Null) return null;
                JObject jo = JObject.Load(reader);
                // Only property names are compared, so marker values play no part. Types not
                // assignable to the requested objectType are dropped, and Distinct removes a type
                // reached through two markers.
                List<Type> candidates = jo.Properties().Where(p => markTypes.ContainsKey(p.Name)).SelectMany(p => markTypes[p.Name]).Where(t => objectType.IsAssignableFrom(t)).Distinct().ToList();
                // 子类同时带有基类的标记，取能赋给其余所有候选的那个（最派生）
                Type concrete = candidates.FirstOrDefault(t => candidates.All(o => o.IsAssignableFrom(t)));
                // Reached when no marker matched, or when no single candidate derives from all the
                // others. The requested type itself is then built.
                if (concrete == null) concrete = objectType;
                object target = CreateInstance(concrete);
                using (JsonReader objReader = jo.CreateReader())
                {
                    // Populate writes the buffered properties into the new instance, so
                    // existingValue is ignored and each read yields a fresh object.
                    serializer.Populate(objReader, target);
                }
                return target;
            }

            /// <summary>
            /// 优先无参构造；否则用全部为Guid参数的构造（反序列化再覆盖Guid）
            /// </summary>
            private static object CreateInstance(Type type)
            {
                const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
                ConstructorInfo ctor = type.GetConstructor(flags, null, Type.EmptyTypes, null);
                if (ctor != null) return ctor.Invoke(null);
                ctor = type.GetConstructors(flags).FirstOrDefault(c => c.GetParameters().All(p => p.ParameterType == typeof(Guid)));
                if (ctor != null) return ctor.Invoke(ctor.GetParameters().Select(p => (object)Guid.Empty).ToArray());
                // GetUninitializedObject runs no constructor and no field initializers, so fields
                // such as lists start as null unless the JSON supplies them.
                return FormatterServices.GetUninitializedObject(type);
            }
        }

        public class DeviceBasicConverter : JsonMarkConverter
        {
            public DeviceBasicConverter() : base(typeof(DeviceBasic)) { }
        }

        public class FunctionBasicConverter : JsonMarkConverter
        {
            public FunctionBasicConverter() : base(typeof(FunctionBasic)) { }
        }

        /// <summary>
        /// 网关驱动的KNX组地址对象
        /// </summary>
        public class LinkGatewayGroupAddressConverter : JsonMarkConverter
        {
            public LinkGatewayGroupAddressConverter() : base(typeof(GateWayCommon.Addr_listNew)) { }
        }
    }
}
