// Stand-in for Java.Interop's JniPeerMembers: each call is dispatched by Java class and member signature to the Java-side replacement.
namespace Java.Interop
{
	public class JniPeerMembers
	{
		public JniPeerMembers (string jniPeerTypeName, Type managedPeerType)
		{
			JniPeerTypeName = jniPeerTypeName;
			ManagedPeerType = managedPeerType;
			JniPeerType = new JniType (jniPeerTypeName);
			InstanceMethods = new JniInstanceMethods (this);
			StaticMethods = new JniStaticMethods (this);
			InstanceFields = new JniInstanceFields (this);
		}

		public string JniPeerTypeName { get; }
		public Type ManagedPeerType { get; }
		public JniType JniPeerType { get; }
		public JniInstanceMethods InstanceMethods { get; }
		public JniStaticMethods StaticMethods { get; }
		public JniInstanceFields InstanceFields { get; }

		static object? Target (IJavaPeerable self) => global::Android.Runtime.JNIEnv.FromHandle (self.Handle);

		public sealed class JniInstanceMethods
		{
			readonly JniPeerMembers members;
			internal JniInstanceMethods (JniPeerMembers members) { this.members = members; }

			public unsafe JniObjectReference StartCreateInstance (string constructorSignature, Type declaringType, JniArgumentValue* parameters)
				=> new JniObjectReference (global::Android.Runtime.JNIEnv.ToHandle (JavaRuntime.NewObject (members.JniPeerTypeName, constructorSignature, parameters)));

			public unsafe void FinishCreateInstance (string constructorSignature, IJavaPeerable self, JniArgumentValue* parameters) { }

			/// <summary>The forms a constructor without arguments calls from safe code, passing null.</summary>
			public unsafe JniObjectReference StartCreateInstance (string constructorSignature, Type declaringType, JniArgumentValues? parameters)
				=> StartCreateInstance (constructorSignature, declaringType, (JniArgumentValue*) null);

			public void FinishCreateInstance (string constructorSignature, IJavaPeerable self, JniArgumentValues? parameters) { }

			unsafe object? Invoke (string encodedMember, IJavaPeerable self, JniArgumentValue* parameters)
				=> JavaRuntime.Invoke (members.JniPeerTypeName, encodedMember, Target (self), parameters);

			public unsafe void InvokeVirtualVoidMethod (string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => Invoke (encodedMember, self, parameters);
			public unsafe JniObjectReference InvokeVirtualObjectMethod (string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => JavaRuntime.Reference (Invoke (encodedMember, self, parameters));
			public unsafe int InvokeVirtualInt32Method (string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => Convert.ToInt32 (Invoke (encodedMember, self, parameters));
			public unsafe long InvokeVirtualInt64Method (string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => Convert.ToInt64 (Invoke (encodedMember, self, parameters));
			public unsafe bool InvokeVirtualBooleanMethod (string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => (bool) Invoke (encodedMember, self, parameters)!;
			/// <summary>
			/// Same dispatch as the virtual forms in this stub; a JNI nonvirtual call runs the
			/// named class's method, skipping subclass overrides.
			/// </summary>
			public unsafe void InvokeNonvirtualVoidMethod (string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => Invoke (encodedMember, self, parameters);
			public unsafe JniObjectReference InvokeNonvirtualObjectMethod (string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => JavaRuntime.Reference (Invoke (encodedMember, self, parameters));
			public unsafe int InvokeNonvirtualInt32Method (string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => Convert.ToInt32 (Invoke (encodedMember, self, parameters));
			public unsafe long InvokeNonvirtualInt64Method (string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => Convert.ToInt64 (Invoke (encodedMember, self, parameters));
			public unsafe bool InvokeNonvirtualBooleanMethod (string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => (bool) Invoke (encodedMember, self, parameters)!;
		}

		public sealed class JniStaticMethods
		{
			readonly JniPeerMembers members;
			internal JniStaticMethods (JniPeerMembers members) { this.members = members; }

			unsafe object? Invoke (string encodedMember, JniArgumentValue* parameters)
				=> JavaRuntime.Invoke (members.JniPeerTypeName, encodedMember, null, parameters);

			public unsafe void InvokeVoidMethod (string encodedMember, JniArgumentValue* parameters) => Invoke (encodedMember, parameters);
			public unsafe JniObjectReference InvokeObjectMethod (string encodedMember, JniArgumentValue* parameters) => JavaRuntime.Reference (Invoke (encodedMember, parameters));
			public unsafe int InvokeInt32Method (string encodedMember, JniArgumentValue* parameters) => Convert.ToInt32 (Invoke (encodedMember, parameters));
			public unsafe long InvokeInt64Method (string encodedMember, JniArgumentValue* parameters) => Convert.ToInt64 (Invoke (encodedMember, parameters));
			public unsafe bool InvokeBooleanMethod (string encodedMember, JniArgumentValue* parameters) => (bool) Invoke (encodedMember, parameters)!;
		}

		public sealed class JniInstanceFields
		{
			readonly JniPeerMembers members;
			internal JniInstanceFields (JniPeerMembers members) { this.members = members; }

			public JniObjectReference GetObjectValue (string encodedMember, IJavaPeerable self) => JavaRuntime.Reference (JavaRuntime.GetField (members.JniPeerTypeName, encodedMember, Target (self)));
			public int GetInt32Value (string encodedMember, IJavaPeerable self) => Convert.ToInt32 (JavaRuntime.GetField (members.JniPeerTypeName, encodedMember, Target (self)));
			public void SetValue (string encodedMember, IJavaPeerable self, JniObjectReference value) => JavaRuntime.SetField (members.JniPeerTypeName, encodedMember, Target (self), global::Android.Runtime.JNIEnv.FromHandle (value.Handle));
			public void SetValue (string encodedMember, IJavaPeerable self, int value) => JavaRuntime.SetField (members.JniPeerTypeName, encodedMember, Target (self), value);
		}
	}

	/// <summary>No arguments; only null is ever passed, from code outside an unsafe context.</summary>
	public sealed class JniArgumentValues
	{
		JniArgumentValues () { }
		public static unsafe implicit operator JniArgumentValue* (JniArgumentValues? values) => null;
	}

	public sealed class JniType
	{
		internal JniType (string name)
		{
			Name = name;
			// No class lookup happens, so an unknown name does not throw here, unlike
			// Java.Interop, which finds the class.
			PeerReference = new JniObjectReference (global::Android.Runtime.JNIEnv.ToHandle (new JavaClassName (name)));
		}

		public string Name { get; }
		public JniObjectReference PeerReference { get; }
	}

	/// <summary>The Java-side value behind a class reference.</summary>
	sealed record JavaClassName (string Name);
}
