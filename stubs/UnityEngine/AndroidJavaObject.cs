// Stand-in for UnityEngine.AndroidJavaObject: a handle on a Java object. There is no Java VM; the
// Java class "a.b.C" is the C# type a.b.C of the stand-ins in stubs/Java (namespaces mirror the
// Java packages, "a.b.C$D" is the nested type D), reached through reflection: constructors,
// methods (by name and argument count) and public fields or properties. AndroidJavaObject
// arguments are passed as the objects they hold; results asked as AndroidJavaObject come wrapped.
// A missing class or member throws AndroidJavaException with the message JNI would give.
using System;
using System.Globalization;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        private static long _lastHandle;

        private readonly Type _class;
        private readonly object _object;
        private readonly IntPtr _handle;

        /// <summary>A new object of the class, made by its public constructor that fits the arguments.</summary>
        public AndroidJavaObject(string className, params object[] args)
            : this(FindClass(className), null)
        {
            _object = Construct(_class, args ?? new object[0]);
        }

        /// <summary>A handle on the object (or, with obj null, on the class alone).</summary>
        internal AndroidJavaObject(Type javaClass, object obj)
        {
            _class = javaClass;
            _object = obj;
            _handle = new IntPtr(Interlocked.Increment(ref _lastHandle));
        }

        /// <summary>Calls the instance method, discarding any result.</summary>
        public void Call(string methodName, params object[] args)
        {
            Invoke(methodName, false, args, typeof(void));
        }

        /// <summary>Calls the instance method and returns its result as T.</summary>
        public T Call<T>(string methodName, params object[] args)
        {
            return (T)ConvertResult(Invoke(methodName, false, args, typeof(T)), typeof(T));
        }

        /// <summary>Calls the static method of the class and returns its result as T.</summary>
        public T CallStatic<T>(string methodName, params object[] args)
        {
            return (T)ConvertResult(Invoke(methodName, true, args, typeof(T)), typeof(T));
        }

        /// <summary>The value of the instance field.</summary>
        public T Get<T>(string fieldName)
        {
            return (T)ConvertResult(GetField(fieldName, false, typeof(T)), typeof(T));
        }

        /// <summary>The value of the static field of the class.</summary>
        public T GetStatic<T>(string fieldName)
        {
            return (T)ConvertResult(GetField(fieldName, true, typeof(T)), typeof(T));
        }

        /// <summary>The JNI reference of the object: never zero for a live handle.</summary>
        public IntPtr GetRawObject()
        {
            return _handle;
        }

        /// <summary>Frees the Java reference; nothing to do here.</summary>
        public void Dispose()
        {
        }

        #region Dispatch

        internal static Type FindClass(string className)
        {
            string typeName = className.Replace('/', '.').Replace('$', '+');
            Type type = typeof(AndroidJavaObject).Assembly.GetType(typeName);
            if (type == null)
            {
                throw new AndroidJavaException("java.lang.ClassNotFoundException: " + className.Replace('/', '.'));
            }
            return type;
        }

        private static object Construct(Type type, object[] args)
        {
            object[] values = Unwrap(args);
            ConstructorInfo constructor = (ConstructorInfo)Choose(type.GetConstructors(), values);
            if (constructor == null || type.IsAbstract)
            {
                throw NoSuchMethod(type, "<init>", false, values, typeof(void));
            }
            try
            {
                return constructor.Invoke(Fit(constructor.GetParameters(), values));
            }
            catch (TargetInvocationException e)
            {
                throw JavaException(e.InnerException);
            }
        }

        private object Invoke(string methodName, bool isStatic, object[] args, Type returnType)
        {
            object[] values = Unwrap(args ?? new object[0]);
            Type type = isStatic ? _class : TargetType();
            MethodInfo method = null;
            if (type != null)
            {
                BindingFlags flags = BindingFlags.Public | (isStatic ? BindingFlags.Static | BindingFlags.FlattenHierarchy : BindingFlags.Instance);
                MethodInfo[] methods = Array.FindAll(type.GetMethods(flags), m => m.Name == methodName);
                method = (MethodInfo)Choose(methods, values);
            }
            if (method == null)
            {
                throw NoSuchMethod(type ?? _class, methodName, isStatic, values, returnType);
            }
            try
            {
                return method.Invoke(isStatic ? null : _object, Fit(method.GetParameters(), values));
            }
            catch (TargetInvocationException e)
            {
                throw JavaException(e.InnerException);
            }
        }

        private object GetField(string fieldName, bool isStatic, Type valueType)
        {
            Type type = isStatic ? _class : TargetType();
            if (type != null)
            {
                BindingFlags flags = BindingFlags.Public | (isStatic ? BindingFlags.Static | BindingFlags.FlattenHierarchy : BindingFlags.Instance);
                FieldInfo field = type.GetField(fieldName, flags);
                if (field != null)
                {
                    return field.GetValue(isStatic ? null : _object);
                }
                PropertyInfo property = type.GetProperty(fieldName, flags);
                if (property != null && property.GetIndexParameters().Length == 0 && property.CanRead)
                {
                    try
                    {
                        return property.GetValue(isStatic ? null : _object);
                    }
                    catch (TargetInvocationException e)
                    {
                        throw JavaException(e.InnerException);
                    }
                }
            }
            throw new AndroidJavaException(string.Format("java.lang.NoSuchFieldError: no \"{0}\" field \"{1}\" in class \"{2}\" or its superclasses",
                Signature(valueType), fieldName, ClassSignature(type ?? _class)));
        }

        /// <summary>The class of the instance; null for a handle on a class alone.</summary>
        private Type TargetType()
        {
            return _object != null ? _object.GetType() : null;
        }

        /// <summary>Of the methods with as many parameters as there are arguments, the first that takes them all, else the first.</summary>
        private static MethodBase Choose(MethodBase[] candidates, object[] values)
        {
            MethodBase first = null;
            foreach (MethodBase candidate in candidates)
            {
                ParameterInfo[] parameters = candidate.GetParameters();
                if (parameters.Length != values.Length)
                {
                    continue;
                }
                if (first == null)
                {
                    first = candidate;
                }
                bool fits = true;
                for (int i = 0; i < parameters.Length && fits; i++)
                {
                    fits = Accepts(parameters[i].ParameterType, values[i]);
                }
                if (fits)
                {
                    return candidate;
                }
            }
            return first;
        }

        private static bool Accepts(Type parameterType, object value)
        {
            if (value == null)
            {
                return !parameterType.IsValueType || Nullable.GetUnderlyingType(parameterType) != null;
            }
            return parameterType.IsInstanceOfType(value);
        }

        /// <summary>AndroidJavaObject arguments become the objects they hold (a class handle its Type).</summary>
        private static object[] Unwrap(object[] args)
        {
            object[] values = new object[args.Length];
            for (int i = 0; i < args.Length; i++)
            {
                AndroidJavaObject javaObject = args[i] as AndroidJavaObject;
                values[i] = javaObject != null ? (javaObject._object ?? javaObject._class) : args[i];
            }
            return values;
        }

        /// <summary>Converts each argument a parameter does not take as it is (e.g. int for a long or float).</summary>
        private static object[] Fit(ParameterInfo[] parameters, object[] values)
        {
            object[] fitted = new object[values.Length];
            for (int i = 0; i < values.Length; i++)
            {
                fitted[i] = Accepts(parameters[i].ParameterType, values[i]) ? values[i] : ConvertResult(values[i], parameters[i].ParameterType);
            }
            return fitted;
        }

        /// <summary>A value as the type asked: wrapped for AndroidJavaObject, converted for primitives, strings and arrays.</summary>
        private static object ConvertResult(object value, Type type)
        {
            if (type == typeof(void))
            {
                return null;
            }
            if (value == null)
            {
                return type.IsValueType ? Activator.CreateInstance(type) : null;
            }
            if (type == typeof(AndroidJavaObject) && !(value is AndroidJavaObject))
            {
                return new AndroidJavaObject(value.GetType(), value);
            }
            if (type.IsInstanceOfType(value))
            {
                return value;
            }
            if (type == typeof(string))
            {
                return Convert.ToString(value, CultureInfo.InvariantCulture);
            }
            Array array = value as Array;
            if (type.IsArray && array != null)
            {
                Type elementType = type.GetElementType();
                Array converted = Array.CreateInstance(elementType, array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    converted.SetValue(ConvertResult(array.GetValue(i), elementType), i);
                }
                return converted;
            }
            return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }

        private static AndroidJavaException JavaException(Exception e)
        {
            AndroidJavaException javaException = e as AndroidJavaException;
            if (javaException != null)
            {
                return javaException;
            }
            return new AndroidJavaException(e.GetType().FullName + ": " + e.Message, e);
        }

        private static AndroidJavaException NoSuchMethod(Type type, string methodName, bool isStatic, object[] values, Type returnType)
        {
            string signature = "(";
            foreach (object value in values)
            {
                signature += value != null ? Signature(value.GetType()) : "Ljava/lang/Object;";
            }
            signature += ")" + Signature(returnType);
            return new AndroidJavaException(string.Format("java.lang.NoSuchMethodError: no {0} method with name='{1}' signature='{2}' in class {3}",
                isStatic ? "static" : "non-static", methodName, signature, ClassSignature(type)));
        }

        /// <summary>The JNI type signature of a C# type: "I" for int, "Ljava/lang/String;" for string, "[I" for int[]...</summary>
        private static string Signature(Type type)
        {
            if (type == typeof(void)) return "V";
            if (type == typeof(bool)) return "Z";
            if (type == typeof(sbyte) || type == typeof(byte)) return "B";
            if (type == typeof(char)) return "C";
            if (type == typeof(short)) return "S";
            if (type == typeof(int)) return "I";
            if (type == typeof(long)) return "J";
            if (type == typeof(float)) return "F";
            if (type == typeof(double)) return "D";
            if (type == typeof(string)) return "Ljava/lang/String;";
            if (type.IsArray) return "[" + Signature(type.GetElementType());
            if (type == typeof(AndroidJavaObject) || type == typeof(object)) return "Ljava/lang/Object;";
            return ClassSignature(type);
        }

        private static string ClassSignature(Type type)
        {
            return "L" + type.FullName.Replace('.', '/').Replace('+', '$') + ";";
        }

        #endregion
    }
}
