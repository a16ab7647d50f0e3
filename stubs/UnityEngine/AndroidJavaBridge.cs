// Stand-in for the Unity engine: the Java bridge's inner part. It finds the stand-in of a Java class by
// name among the program's assemblies and calls its members by name, as the real bridge reaches Java
// through JNI. A class, field or method that has no stand-in fails with AndroidJavaException.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class AndroidJavaBridge
	{
		static readonly Dictionary<string, Type> classes = new Dictionary<string, Type>();
		static bool referencesLoaded;

		const BindingFlags InstanceMembers = BindingFlags.Public | BindingFlags.Instance;
		const BindingFlags StaticMembers = BindingFlags.Public | BindingFlags.Static;

		/// <summary>
		/// Unity resolves the name in the Java VM through JNI. Here, each found type is cached by
		/// name. A miss loads referenced assemblies only once per run and searches again before
		/// throwing.
		/// </summary>
		public static Type FindClass(string className)
		{
			if (string.IsNullOrEmpty(className))
				throw new AndroidJavaException("java.lang.ClassNotFoundException: (no name)");

			lock (classes)
			{
				Type type;
				if (classes.TryGetValue(className, out type))
					return type;

				type = Search(className);
				if (type == null && !referencesLoaded)
				{
					referencesLoaded = true;
					LoadReferences();
					type = Search(className);
				}
				if (type == null)
					throw new AndroidJavaException("java.lang.ClassNotFoundException: " + className + " (no Android here)");

				classes[className] = type;
				return type;
			}
		}

		static Type Search(string className)
		{
			foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
			{
				if (assembly.IsDynamic)
					continue;
				Type[] types;
				try
				{
					types = assembly.GetTypes();
				}
				catch (ReflectionTypeLoadException e)
				{
					types = e.Types;
				}
				foreach (Type type in types)
				{
					if (type == null)
						continue;
					AndroidJavaStandInAttribute mark = type.GetCustomAttribute<AndroidJavaStandInAttribute>(false);
					if (mark != null && mark.JavaClassName == className)
						return type;
				}
			}
			return null;
		}

		// The app's assemblies load as they are first used; a stand-in may be in one not yet used.
		static void LoadReferences()
		{
			foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
			{
				if (assembly.IsDynamic)
					continue;
				foreach (AssemblyName name in assembly.GetReferencedAssemblies())
				{
					try
					{
						Assembly.Load(name);
					}
					catch (Exception)
					{
					}
				}
			}
		}

		public static object Construct(Type type, string className, object[] args)
		{
			object[] values = Unwrap(args);
			foreach (ConstructorInfo constructor in type.GetConstructors())
			{
				if (Fits(constructor.GetParameters(), values))
					return Run(() => constructor.Invoke(values));
			}
			throw new AndroidJavaException("java.lang.NoSuchMethodError: " + className + ".<init> with " + values.Length + " arguments");
		}

		public static object Invoke(AndroidJavaObject target, bool isStatic, string methodName, object[] args)
		{
			if (!isStatic && target.instance == null)
				throw new AndroidJavaException("java.lang.NoSuchMethodError: " + methodName + " called on a class");

			object[] values = Unwrap(args);
			foreach (MethodInfo method in target.javaClass.GetMethods(isStatic ? StaticMembers : InstanceMembers))
			{
				if (method.Name == methodName && Fits(method.GetParameters(), values))
					return Run(() => method.Invoke(isStatic ? null : target.instance, values));
			}
			throw new AndroidJavaException("java.lang.NoSuchMethodError: " + methodName);
		}

		public static object GetField(AndroidJavaObject target, bool isStatic, string fieldName)
		{
			if (!isStatic && target.instance == null)
				throw new AndroidJavaException("java.lang.NoSuchFieldError: " + fieldName + " read on a class");

			BindingFlags flags = isStatic ? StaticMembers : InstanceMembers;
			object owner = isStatic ? null : target.instance;
			FieldInfo field = target.javaClass.GetField(fieldName, flags);
			if (field != null)
				return field.GetValue(owner);
			PropertyInfo property = target.javaClass.GetProperty(fieldName, flags);
			if (property != null && property.GetIndexParameters().Length == 0)
				return Run(() => property.GetValue(owner));
			throw new AndroidJavaException("java.lang.NoSuchFieldError: " + fieldName);
		}

		/// <summary>
		/// A returned C# object of another type is wrapped in an AndroidJavaObject of its own type
		/// when that is asked for. Any other mismatch goes through Convert.ChangeType or throws
		/// ClassCastException.
		/// </summary>
		public static T Convert<T>(object value)
		{
			if (value == null)
				return default(T);
			if (value is T)
				return (T)value;
			if (typeof(T) == typeof(AndroidJavaObject))
				return (T)(object)new AndroidJavaObject(value.GetType(), value);
			try
			{
				return (T)System.Convert.ChangeType(value, typeof(T));
			}
			catch (Exception)
			{
				throw new AndroidJavaException("java.lang.ClassCastException: " + value.GetType().Name + " is not " + typeof(T).Name);
			}
		}

		static object[] Unwrap(object[] args)
		{
			if (args == null)
				return new object[0];
			object[] values = new object[args.Length];
			for (int i = 0; i < args.Length; i++)
			{
				AndroidJavaObject javaObject = args[i] as AndroidJavaObject;
				values[i] = javaObject != null ? (javaObject.instance ?? javaObject.javaClass) : args[i];
			}
			return values;
		}

		/// <summary>
		/// Unity chooses by a signature built from the argument types. Here, the first member in
		/// reflection order wins if its count matches and every parameter type accepts its value.
		/// Null fits any reference or nullable parameter.
		/// </summary>
		static bool Fits(ParameterInfo[] parameters, object[] values)
		{
			if (parameters.Length != values.Length)
				return false;
			for (int i = 0; i < values.Length; i++)
			{
				Type wanted = parameters[i].ParameterType;
				if (values[i] == null ? (wanted.IsValueType && Nullable.GetUnderlyingType(wanted) == null) : !wanted.IsInstanceOfType(values[i]))
					return false;
			}
			return true;
		}

		// An exception thrown on the Java side reaches the caller as AndroidJavaException.
		static object Run(Func<object> call)
		{
			try
			{
				return call();
			}
			catch (TargetInvocationException e)
			{
				Exception inner = e.InnerException ?? e;
				if (inner is AndroidJavaException)
					throw inner;
				throw new AndroidJavaException(inner.GetType().Name + ": " + inner.Message);
			}
		}
	}
}
