/*
 * Copies an object through the Clone extension: ICloneable types use their own Clone, others get a
 * new instance created without running any constructor and filled field by field with the source's
 * values, a shallow copy in which referenced objects are shared.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Reflection;

namespace PDVNFCe.Conexao
{
    internal static class Clonable
    {
        public static T Clone<T>(this T instance)
        {
            object instanceFormatado;

            Type type = instance.GetType();

            if (instance is ICloneable)
            {
                return (T)((ICloneable)instance).Clone();
            }
            else
            {
                List<MemberInfo> members = new List<MemberInfo>();
                object[] values;

                // Without [Serializable], every instance field of each class up to object is
                // copied, private ones included; with it, fields marked NonSerialized keep their
                // default.
                if (type.GetCustomAttributes(typeof(SerializableAttribute), false).Length == 0)
                {
                    for (Type t = type; t != typeof(object); t = t.BaseType)
                    {
                        members.AddRange(t.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));
                    }
                }
                else
                {
                    members.AddRange(FormatterServices.GetSerializableMembers(instance.GetType()));
                }

                instanceFormatado = FormatterServices.GetUninitializedObject(instance.GetType());
                values = FormatterServices.GetObjectData(instance, members.ToArray());
                FormatterServices.PopulateObjectMembers(instanceFormatado, members.ToArray(), values);

                return (T)instanceFormatado;
            }
        }
    }
}
