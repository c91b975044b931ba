// Stand-in for the Java VM: Java-side replacement classes register here and receive the binding's calls by class and member signature.
using System.Reflection;

namespace Java.Interop
{
	/// <summary>Marks a managed class as the Java-side implementation of a Java class, e.g. "com/google/mms/pdu/PduParser".</summary>
	[AttributeUsage (AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
	public sealed class JavaClassAttribute : Attribute
	{
		public JavaClassAttribute (string name) { Name = name; }
		public string Name { get; }
	}

	/// <summary>
	/// Marks the Java-side implementation of one member by its JNI id: "(sig)V" for a constructor,
	/// "name.(sig)ret" for a method, "name.type" for a field.
	/// </summary>
	[AttributeUsage (AttributeTargets.Constructor | AttributeTargets.Method | AttributeTargets.Field | AttributeTargets.Property, AllowMultiple = true)]
	public sealed class JavaMemberAttribute : Attribute
	{
		public JavaMemberAttribute (string id) { Id = id; }
		public string Id { get; }
	}

	public static class JavaRuntime
	{
		static readonly object gate = new object ();
		static readonly Dictionary<string, Type> classes = new Dictionary<string, Type> ();
		static readonly Dictionary<(Type, string), MemberInfo?> members = new Dictionary<(Type, string), MemberInfo?> ();

		/// <summary>Registers every [JavaClass] type of an assembly, as a class loader would load a library's classes.</summary>
		public static void Register (Assembly assembly)
		{
			lock (gate) {
				foreach (var type in assembly.GetTypes ()) {
					var attribute = type.GetCustomAttribute<JavaClassAttribute> ();
					if (attribute != null)
						classes [attribute.Name] = type;
				}
			}
		}

		/// <summary>The Java class name of a Java-side object: its own [JavaClass], else that of the nearest base.</summary>
		public static string? GetJavaClassName (object value)
		{
			for (var type = value.GetType (); type != null; type = type.BaseType) {
				var attribute = type.GetCustomAttribute<JavaClassAttribute> ();
				if (attribute != null)
					return attribute.Name;
			}
			return null;
		}

		static Type ClassOf (string className, string id)
		{
			lock (gate) {
				if (classes.TryGetValue (className, out var type))
					return type;
			}
			throw new NotSupportedException ($"Java member {className}.{id} is not implemented: no Java-side class {className} is registered.");
		}

		static MemberInfo Find (Type type, string className, string id)
		{
			lock (gate) {
				if (!members.TryGetValue ((type, id), out var member)) {
					const BindingFlags flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
					for (var t = type; t != null && member == null; t = t.BaseType)
						member = t.GetMembers (flags | BindingFlags.DeclaredOnly)
							.FirstOrDefault (m => m.GetCustomAttributes<JavaMemberAttribute> ().Any (a => a.Id == id));
					members [(type, id)] = member;
				}
				return member ?? throw new NotSupportedException ($"Java member {className}.{id} is not implemented by {type.FullName}.");
			}
		}

		internal static unsafe object NewObject (string className, string signature, JniArgumentValue* parameters)
		{
			var type = ClassOf (className, signature);
			var constructor = (ConstructorInfo) Find (type, className, signature);
			return Call (constructor, signature, parameters, args => constructor.Invoke (args))!;
		}

		internal static unsafe object? Invoke (string className, string id, object? target, JniArgumentValue* parameters)
		{
			var type = target?.GetType () ?? ClassOf (className, id);
			var method = (MethodInfo) Find (type, className, id);
			return Call (method, id, parameters, args => method.Invoke (method.IsStatic ? null : target, args));
		}

		internal static object? GetField (string className, string id, object? target)
		{
			var member = Find (target?.GetType () ?? ClassOf (className, id), className, id);
			return member is FieldInfo field ? field.GetValue (target) : ((PropertyInfo) member).GetValue (target);
		}

		internal static void SetField (string className, string id, object? target, object? value)
		{
			var member = Find (target?.GetType () ?? ClassOf (className, id), className, id);
			if (member is FieldInfo field)
				field.SetValue (target, Coerce (value, field.FieldType));
			else
				((PropertyInfo) member).SetValue (target, Coerce (value, ((PropertyInfo) member).PropertyType));
		}

		internal static JniObjectReference Reference (object? value) => new JniObjectReference (global::Android.Runtime.JNIEnv.ToHandle (value));

		static unsafe object? Call (MethodBase method, string id, JniArgumentValue* parameters, Func<object?[], object?> invoke)
		{
			var types = ParameterTypes (id);
			var infos = method.GetParameters ();
			var args = new object? [types.Count];
			for (int i = 0; i < args.Length; i++)
				args [i] = Coerce (parameters [i].ToValue (types [i]), infos [i].ParameterType);
			try {
				return invoke (args);
			} catch (TargetInvocationException e) when (e.InnerException != null) {
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture (e.InnerException).Throw ();
				throw;
			}
		}

		/// <summary>The JNI type code of each parameter of a signature such as "name.(I[BLjava/lang/String;)V".</summary>
		static List<char> ParameterTypes (string id)
		{
			var result = new List<char> ();
			int i = id.IndexOf ('(') + 1;
			while (i > 0 && i < id.Length && id [i] != ')') {
				char code = id [i];
				while (id [i] == '[')
					i++;
				if (id [i] == 'L')
					i = id.IndexOf (';', i);
				result.Add (code == '[' ? 'L' : code);
				i++;
			}
			return result;
		}

		/// <summary>Object arrays arrive untyped; they take the element type the Java-side parameter asks for.</summary>
		static object? Coerce (object? value, Type type)
		{
			if (value is object [] array && type.IsArray && !type.IsInstanceOfType (array)) {
				var typed = Array.CreateInstance (type.GetElementType ()!, array.Length);
				Array.Copy (array, typed, array.Length);
				return typed;
			}
			return value;
		}
	}
}
