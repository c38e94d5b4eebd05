/*
 * Json.NET converters for the skill data's serializer settings. StringConverter only writes,
 * emitting strings as pure ASCII JSON with everything outside printable ASCII escaped.
 * ElemShiftConverter writes BaseElem and BaseShift objects as a "func" property naming the runtime
 * type followed by every public field, and reads them back by creating that type and filling its
 * fields by position. Vector3Converter and ColorConverter write fixed x/y/z and r/g/b/a objects
 * and read them back expecting exactly that property order.
 */
using UnityEngine;
using System;
using System.Text;
using System.Reflection;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public class StringConverter : JsonConverter
{
    /// <summary>
    /// With CanRead false, Json.NET reads strings with its default handling and never calls
    /// ReadJson here.
    /// </summary>
    public override bool CanRead
    {
        get{return false;}
    }

    public override bool CanWrite
    {
        get{return true;}
    }

    public override bool CanConvert(Type objectType)
    {
        return objectType == typeof(string);
    }

    public Newtonsoft.Json.Schema.JsonSchema GetSchema()
    {
        return new Newtonsoft.Json.Schema.JsonSchema();
    }

    public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
    {
        return null;
    }

    public override void WriteJson (JsonWriter writer, object value, JsonSerializer serializer)
    {
        if(value == null){return;}
        string text = (string)value;
        // Encoding.Unicode is UTF-16 little-endian, so each byte pair is one code unit with the
        // low byte first; a high byte of 0 and a low byte in 0x20..0x7e is printable ASCII.
        byte[] bytes = Encoding.Unicode.GetBytes(text);
        string s = string.Empty;
        for(int i = 0; i < bytes.Length; i += 2)
        {
            if(bytes[i + 1] == 0 && bytes[i] >= 0x20 && bytes[i] <= 0x7e)
            {
                // Quote and backslash are the printable characters JSON requires escaping, so they
                // get a leading backslash and every other printable character is copied as is.
                if(bytes[i] == 0x22 || bytes[i] == 0x5c)
                {
                    s += '\\';
                }
                s += (char)bytes[i];
            }
            else
            {
                s += "\\u" + bytes[i + 1].ToString("x").PadLeft(2, '0') + bytes[i].ToString("x").PadLeft(2, '0');
            }
        }
        // WriteRawValue emits the built text unchanged with the quotes added here, so the writer
        // applies no escaping of its own.
        writer.WriteRawValue(('"' + s + '"'));
    }
}

public class ElemShiftConverter : JsonConverter
{
    public override bool CanRead
    {
        get{return true;}
    }

    public override bool CanWrite
    {
        get{return true;}
    }

    /// <summary>
    /// Matches the two base types and classes deriving directly from them; a class two levels below
    /// does not match through BaseType.
    /// </summary>
    public override bool CanConvert(Type objectType)
    {
        return objectType == typeof(BaseElem) || objectType.BaseType == typeof(BaseElem) ||
                objectType == typeof(BaseShift) || objectType.BaseType == typeof(BaseShift);
                
    }

    public Newtonsoft.Json.Schema.JsonSchema GetSchema()
    {
        return new Newtonsoft.Json.Schema.JsonSchema();
    }
    
    public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
    {
        if (reader.TokenType == JsonToken.Null){return null;}

        // Called with the reader on the object's StartObject; two reads step past the "func"
        // property name onto its value, the type name WriteJson wrote first.
        reader.Read();
        reader.Read();

        if(reader.Value == null){return null;}
        string func_name = reader.Value.ToString();
        if(func_name == null){return null;}
        // Type.GetType resolves that name; any name it cannot resolve gives null.
        Type func_type = Type.GetType(func_name);
        if(func_type == null){return null;}

        object func = System.Activator.CreateInstance(func_type);
        // Fields are filled by position: the i-th JSON property is parsed according to the i-th
        // field's type, then stored under the name it carries, so the JSON must list fields in the
        // same order and number GetFields gives, as WriteJson produces.
        FieldInfo[] fields = func_type.GetFields();
        for(int i = 0, len = fields.Length; i < len; i++)
        {
            // Token walk: property name, StartObject, then name and value for x, y and z;
            // Deserialize reads each value token in place, and the last read lands on the inner
            // EndObject.
            if(fields[i].FieldType == typeof(Vector3))
            {
                reader.Read();  //Field_Name
                string field_name = (string)reader.Value;
                reader.Read();  //{
                reader.Read();  //x
                reader.Read();  //Value
                float x = (float)serializer.Deserialize(reader, typeof(float));
                reader.Read();  //y
                reader.Read();  //Value
                float y = (float)serializer.Deserialize(reader, typeof(float));
                reader.Read();  //z
                reader.Read();  //Value
                float z = (float)serializer.Deserialize(reader, typeof(float));
                reader.Read();

                FieldInfo field = func_type.GetField(field_name);
                field.SetValue(func, new Vector3(x, y, z));
            }
            else if(fields[i].FieldType == typeof(List<int>))
            {
                List<int> ints = new List<int>();
                reader.Read();
                string field_name = (string)reader.Value;
                reader.Read();
                // An empty array reads straight to EndArray and yields an empty list; a value that
                // is not an array also leaves the list empty.
                if(reader.TokenType == JsonToken.StartArray)
                {
                    reader.Read();
                    while(reader.TokenType != JsonToken.EndArray)
                    {
                        // JsonTextReader reports JSON integers as long, so each is unboxed as long
                        // before narrowing to int.
                        long item = (long)reader.Value;
                        ints.Add((int)item);
                        reader.Read();
                    }
                }
                FieldInfo field = func_type.GetField(field_name);
                field.SetValue(func, Convert.ChangeType(ints, field.FieldType));
            }
            else
            {
                reader.Read();
                string field_name = (string)reader.Value;
                reader.Read();
                var value = reader.Value;
                FieldInfo field = func_type.GetField(field_name);
                //设置类中相应属性的值
                if(field.FieldType.IsEnum)
                {
                    // Enum.ToObject builds the enum from the raw numeric token; other values go
                    // through Convert.ChangeType, e.g. a long 3 into an int field or a double into
                    // a float field.
                    field.SetValue(func, Enum.ToObject(field.FieldType, value));
                }
                else
                {
                    field.SetValue(func, Convert.ChangeType(value, field.FieldType));
                }
            }
        }

        // Moves from the last value onto the object's EndObject, where Json.NET expects a
        // converter to leave the reader.
        reader.Read();  //}
        return func;
    }

    public override void WriteJson (JsonWriter writer, object value, JsonSerializer serializer)
    {
        if(value == null){return;}
        writer.WriteStartObject();
        writer.WritePropertyName("func");
        // Only the short type name is written, and ReadJson hands exactly this string to
        // Type.GetType.
        writer.WriteValue(value.GetType().Name);

        // Every public field is written in GetFields order, the order ReadJson relies on when
        // reading back.
        FieldInfo[] fields = value.GetType().GetFields();
        for(int i = 0; i < fields.Length; i++)
        {
            if(fields[i].FieldType == typeof(Vector3))
            {
                writer.WritePropertyName(fields[i].Name);
                writer.WriteStartObject();
                Vector3 v3 = (Vector3)fields[i].GetValue(value);
                writer.WritePropertyName("x");
                writer.WriteValue(v3.x);
                writer.WritePropertyName("y");
                writer.WriteValue(v3.y);
                writer.WritePropertyName("z");
                writer.WriteValue(v3.z);
                writer.WriteEndObject();
            }
            else if(fields[i].FieldType == typeof(List<int>))
            {
                writer.WritePropertyName(fields[i].Name);
                writer.WriteStartArray();
                List<int> ints = (List<int>)fields[i].GetValue(value);
                for(int j = 0; j < ints.Count; j++)
                {
                    writer.WriteValue(ints[j]);
                }
                writer.WriteEndArray();
            }
            else
            {
                writer.WritePropertyName(fields[i].Name);
                // Other fields go through WriteValue(object), so each must be a value the writer
                // can emit directly; nested objects are not passed through the serializer.
                writer.WriteValue(fields[i].GetValue(value));
            }
        }
        writer.WriteEndObject();
    }
}

public class Vector3Converter : JsonConverter
{
    public override bool CanRead
    {
        get{return true;}
    }

    public override bool CanWrite
    {
        get{return true;}
    }

    public override bool CanConvert(Type objectType)
    {
        return objectType == typeof(Vector3);
    }

    public Newtonsoft.Json.Schema.JsonSchema GetSchema()
    {
        return new Newtonsoft.Json.Schema.JsonSchema();
    }
    
    /// <summary>
    /// Starts on StartObject and ends on EndObject; property names are stepped over, not checked,
    /// so values are taken as x, y and z purely by their order.
    /// </summary>
    public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
    {
        if (reader.TokenType == JsonToken.Null){return null;}

        reader.Read();  //x
        reader.Read();  //Value
        float x = (float)serializer.Deserialize(reader, typeof(float));
        reader.Read();  //y
        reader.Read();  //Value
        float y = (float)serializer.Deserialize(reader, typeof(float));
        reader.Read();  //z
        reader.Read();  //Value
        float z = (float)serializer.Deserialize(reader, typeof(float));
        reader.Read();  //}

        return new Vector3(x, y, z);
    }

    public override void WriteJson (JsonWriter writer, object value, JsonSerializer serializer)
    {
        if(value == null){return;}
        Vector3 v3 = (Vector3)value;
        writer.WriteStartObject();
        writer.WritePropertyName("x");
        writer.WriteValue(v3.x);
        writer.WritePropertyName("y");
        writer.WriteValue(v3.y);
        writer.WritePropertyName("z");
        writer.WriteValue(v3.z);
        writer.WriteEndObject();
    }
}

public class ColorConverter : JsonConverter
{
    public override bool CanRead
    {
        get{return true;}
    }

    public override bool CanWrite
    {
        get{return true;}
    }

    public override bool CanConvert(Type objectType)
    {
        return objectType == typeof(Color);
    }

    public Newtonsoft.Json.Schema.JsonSchema GetSchema()
    {
        return new Newtonsoft.Json.Schema.JsonSchema();
    }
    
    /// <summary>
    /// Same positional walk as Vector3Converter, taking four values as r, g, b and a in that order.
    /// </summary>
    public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
    {
        if (reader.TokenType == JsonToken.Null){return null;}
        reader.Read();  //r
        reader.Read();  //Value
        float r = (float)serializer.Deserialize(reader, typeof(float));
        reader.Read();  //g
        reader.Read();  //Value
        float g = (float)serializer.Deserialize(reader, typeof(float));
        reader.Read();  //b
        reader.Read();  //Value
        float b = (float)serializer.Deserialize(reader, typeof(float));
        reader.Read();  //a
        reader.Read();  //Value
        float a = (float)serializer.Deserialize(reader, typeof(float));
        reader.Read();  //}
        return new Color(r, g, b, a);
    }

    public override void WriteJson (JsonWriter writer, object value, JsonSerializer serializer)
    {
        if(value == null){return;}
        Color color = (Color)value;
        writer.WriteStartObject();
        writer.WritePropertyName("r");
        writer.WriteValue(color.r);
        writer.WritePropertyName("g");
        writer.WriteValue(color.g);
        writer.WritePropertyName("b");
        writer.WriteValue(color.b);
        writer.WritePropertyName("a");
        writer.WriteValue(color.a);
        writer.WriteEndObject();
    }
}
