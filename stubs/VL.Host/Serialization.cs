// Stand-in for the host's serialization (VL.Core ISerializer, IBoxedSerializer, SerializationContext and the
// _System_Serialization_ property operations): the host program that loads this library is not available here.
// Values are written to XML: a value whose type has a serializer registered on the app's factory goes through that
// serializer; byte arrays are stored as Base64 text and other primitive values as invariant text.
using System;
using System.Globalization;
using System.Xml.Linq;

namespace VL.Core
{
    /// <summary>Writes a value of type T to content and reads it back.</summary>
    public interface ISerializer<T>
    {
        object Serialize(SerializationContext context, T value);
        T Deserialize(SerializationContext context, object content, Type type);
        bool IsDefaultImplementation(T value);
    }

    /// <summary>Marks a serializer whose content is an object (an XML property) that the host boxes.</summary>
    public interface IBoxedSerializer { }

    /// <summary>Serializes values, finding the serializers of their types on the app's factory.</summary>
    public sealed class SerializationContext
    {
        public SerializationContext(ServiceRegistry factory) { Factory = factory; }

        public ServiceRegistry Factory { get; }

        /// <summary>The value as an XML element of the given name.</summary>
        public XElement Serialize<T>(string name, T value)
        {
            var serializer = Factory?.GetService<ISerializer<T>>();
            if (serializer != null && !serializer.IsDefaultImplementation(value))
                return new XElement(name, serializer.Serialize(this, value));
            if (value is byte[] bytes)
                return new XElement(name, Convert.ToBase64String(bytes));
            if (value is IConvertible convertible)
                return new XElement(name, convertible.ToString(CultureInfo.InvariantCulture));
            throw new NotSupportedException($"No serializer for {typeof(T)} is registered.");
        }

        /// <summary>The value that <see cref="Serialize{T}"/> wrote into the element.</summary>
        public T Deserialize<T>(XElement element)
        {
            var serializer = Factory?.GetService<ISerializer<T>>();
            if (serializer != null)
                return serializer.Deserialize(this, element, typeof(T));
            if (typeof(T) == typeof(byte[]))
                return (T)(object)Convert.FromBase64String(element.Value);
            if (typeof(IConvertible).IsAssignableFrom(typeof(T)))
                return (T)Convert.ChangeType(element.Value, typeof(T), CultureInfo.InvariantCulture);
            throw new NotSupportedException($"No serializer for {typeof(T)} is registered.");
        }
    }
}

namespace _System_Serialization_.System.Serialization.SerializationContext
{
    using global::System.Xml.Linq;
    using Context = global::VL.Core.SerializationContext;

    public static partial class _Operations_
    {
        /// <summary>The value as a property (an XML element) of the given name, for a serializer to return.</summary>
        public static void Serialize<T>(Context Input_In, string Name_In, T Value_In, bool Force_Type_Info_In, out Context Output_Out, out object Property_Out)
        {
            Property_Out = Input_In.Serialize(Name_In, Value_In);
            Output_Out = Input_In;
        }

        /// <summary>The value of the property of the given name in the content.</summary>
        public static void Deserialize<T>(Context Input_In, object Content_In, string Name_In, out Context Output_Out, out T Value_Out)
        {
            var content = (XElement)Content_In;
            var property = content.Element(Name_In) ?? throw new global::System.Collections.Generic.KeyNotFoundException($"No property '{Name_In}' in the content.");
            Value_Out = Input_In.Deserialize<T>(property);
            Output_Out = Input_In;
        }
    }
}
