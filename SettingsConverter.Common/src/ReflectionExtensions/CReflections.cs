/*
 * Reads fields and calls methods by name through reflection, whatever their visibility; the
 * extension overloads take the instance's runtime type and forward to the Type-based versions.
 */
using System.Reflection;

namespace SettingsConverter.Common.ReflectionExtensions
{
	public static class CReflections
	{
		public static object GetFieldValue(System.Type type, object instance, string strFieldName)
		{
			const BindingFlags bindingFlags = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
			// An unknown field name makes GetField return null, so this line then throws
			// NullReferenceException.
			return type.GetField(strFieldName, bindingFlags).GetValue(instance);
		}

		public static object InvokeMethod(System.Type type, object instance, string strMethodName, object[] parameters)
		{
			const BindingFlags bindingFlags = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
			// The name must match exactly one method, because GetMethod throws
			// AmbiguousMatchException when overloads share it.
			return type.GetMethod(strMethodName, bindingFlags).Invoke(instance, parameters);
		}

		public static object GetFieldValue(this object instance, string fieldName)
		{
			return GetFieldValue(instance.GetType(), instance, fieldName);
		}

		public static object InvokeMethod(this object instance, string methodName, object[] parameters)
		{
			return InvokeMethod(instance.GetType(), instance, methodName, parameters);
		}
	}
}
