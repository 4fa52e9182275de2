/*
 * Converts objects to and from bytes with BinaryFormatter. ToByte and ToObject return null on a
 * serialization error instead of throwing it. On the way back, PacketBinder rejects any type not
 * on its allow list. Allowed types are those from this assembly, primitives, enums, strings,
 * decimal and DateTime. Arrays of allowed types are accepted, and so are generics that come from
 * this assembly or System.Collections.Generic with allowed type arguments.
 */
using System;
using UnityEngine;

using System.Runtime.Serialization.Formatters.Binary;
using System.IO;

namespace PacketUtil
{
    /// <summary>
    /// Class Converter                         - 바이너리와 오브젝트 간의 형변환을 위한 클래스
    /// </summary>        
    public class Converter
    {
        /// <summary>
        /// Object To ByteArray                - 패킷 안의 오브젝트를 바이너리로 변경
        /// </summary>
        /// <param name="_obj"></param>
        /// <returns></returns>
        public static byte[] ToByte(object _obj) // Object To ByteArray
        {
            MemoryStream ms = new MemoryStream();
            BinaryFormatter bf = new BinaryFormatter();

            try
            {
                bf.Serialize(ms, _obj);
                return ms.ToArray();
            }
            catch (System.Runtime.Serialization.SerializationException err)
            {
                GameUtil.Log("ObjectToByteArray Exception : " + err.Message);
                return null;
            }
            finally
            {
                // Closes the stream in both the success and the error path.
                ms.Close();
            }
        }

        /// <summary>
        /// ByteArray To Object                 - Buffer을 Object 형으로 변경
        /// </summary>
        /// <param name="_buffer"></param>
        /// <returns></returns>
        public static object ToObject(byte[] _buffer)
        {
            BinaryFormatter bf = new BinaryFormatter();
            // Every type named in the stream goes through this binder before the formatter creates
            // it.
            bf.Binder = new PacketBinder();
            MemoryStream ms = new MemoryStream(_buffer);

            try
            {
                return bf.Deserialize(ms);
            }
            catch (System.Runtime.Serialization.SerializationException err)
            {
                GameUtil.Log("ByteArrayToObject Exception : " + err.Message);
                return null;
            }
        }

        private sealed class PacketBinder : System.Runtime.Serialization.SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                // An unknown type name gives null and is rejected the same way as a type that is
                // not allowed.
                Type type = Type.GetType(typeName + ", " + assemblyName);
                if (type == null || !IsAllowed(type))
                    throw new System.Runtime.Serialization.SerializationException("Type not allowed : " + typeName);
                return type;
            }

            private static bool IsAllowed(Type type)
            {
                // Arrays are judged by their element type, so int[] passes and an array of an
                // outside type does not.
                if (type.IsArray)
                    return IsAllowed(type.GetElementType());
                if (type.IsGenericType)
                {
                    foreach (Type arg in type.GetGenericArguments())
                    {
                        if (!IsAllowed(arg))
                            return false;
                    }
                    Type def = type.GetGenericTypeDefinition();
                    // A type such as List<int> passes because its definition is in
                    // System.Collections.Generic and int is primitive.
                    return def.Assembly == typeof(Converter).Assembly || def.Namespace == "System.Collections.Generic";
                }
                return type.Assembly == typeof(Converter).Assembly || type.IsPrimitive || type.IsEnum
                    || type == typeof(string) || type == typeof(decimal) || type == typeof(DateTime);
            }
        }
    }
}
