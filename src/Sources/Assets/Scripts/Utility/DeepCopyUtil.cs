/*
 * Copies object graphs in two ways. DeepCopy walks fields and settable properties by reflection,
 * recursing with a map from each original to its copy. DeepCopy_S round-trips the object through
 * BinaryFormatter, which needs serializable types.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

/// <summary>
/// 深拷贝扩展工具
/// </summary>
public static class DeepCopyUtil
{
    /// <summary>
    /// 深拷贝扩展方法
    /// </summary>
    /// <param name="obj"></param>
    /// <param name="copies">已拷贝的对象和它的拷贝，回指的对象用同一个拷贝</param>
    /// <returns></returns>
    public static object DeepCopy(this object obj, Dictionary<object, object> copies = null)
    {
        if (obj == null)
            return null;
        object retval;
        Type type = obj.GetType();
        // 基本值类型直接返回
        if (type.IsValueType)
            retval = obj;
        else
        {
            // The map compares keys by reference, so an object reached twice or in a cycle maps to
            // its single copy.
            if (copies == null)
                copies = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            else if (copies.TryGetValue(obj, out retval))
                return retval;
            // 没有无参构造的对象（如字典的比较器）不经构造创建，它的字段下面全部拷贝
            retval = type.GetConstructor(Type.EmptyTypes) != null ? System.Activator.CreateInstance(type) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
            // Registered before the fields are copied, so a field pointing back to obj resolves to
            // retval instead of recursing forever.
            copies[obj] = retval;
            // 本类和各级父类的成员，私有字段也拷贝
            List<MemberInfo> members = new List<MemberInfo>();
            // Using DeclaredOnly on each level of the chain gathers each level's fields once,
            // including private fields of base types.
            for (Type t = type; t != null; t = t.BaseType)
                members.AddRange(t.GetMembers(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly));
            foreach (var member in members)
            {
                if (member.MemberType == MemberTypes.Field)
                {
                    FieldInfo field = (FieldInfo)member;
                    object fieldValue = field.GetValue(obj);
                    // ICloneable values such as strings and arrays go through their own Clone
                    // instead of the recursion; null falls through to DeepCopy, which returns
                    // null.
                    if (fieldValue is ICloneable)
                    {
                        field.SetValue(retval, (fieldValue as ICloneable).Clone());
                    }
                    else
                    {
                        field.SetValue(retval, DeepCopy(fieldValue, copies));
                    }
                }
                else if (member.MemberType == MemberTypes.Property)
                {
                    PropertyInfo myProperty = (PropertyInfo)member;
                    // Only properties with a public setter and no index parameters are copied, so
                    // auto-property values are set again after their backing field.
                    MethodInfo info = myProperty.GetSetMethod(false);
                    if (info != null && myProperty.GetIndexParameters().Length == 0)
                    {
                        object propertyValue = myProperty.GetValue(obj, null);
                        if (propertyValue is ICloneable)
                        {
                            myProperty.SetValue(retval, (propertyValue as ICloneable).Clone(), null);
                        }
                        else
                        {
                            myProperty.SetValue(retval, DeepCopy(propertyValue, copies), null);
                        }
                    }

                }
            }
        }
        return retval;
    }

    /// <summary>
    /// 扩展方法需要必须声明在一个静态类中，且方法必须是静态的
    /// </summary>
    /// <param name="_obj"></param>
    /// <returns></returns>
    public static object DeepCopy_S(this object _obj)
    {
        BinaryFormatter formatter = new BinaryFormatter();
        using (MemoryStream ms = new MemoryStream())
        {
            //先将对象写入流中  
            formatter.Serialize(ms, _obj);
            // Rewinds so that Deserialize reads from the start of what was just written.
            ms.Position = 0;
            //对象序列化写入流中时，会自动将对象的类型写入流，这样使用时才能正确类型化。  
            //所以我们可以直接反序列化到一个同类型的变量中。  
            return formatter.Deserialize(ms);
        }
    }
}
