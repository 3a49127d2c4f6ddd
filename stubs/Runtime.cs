/*
 * Stand-in for the .NET-for-Android runtime (Android.Runtime, Java.Interop, Java.Lang), which no
 * registry here serves. It is a tiny in-process JVM: a table of handles to Java-side objects, Java
 * classes found by their JNI name in [Register], and methods found by the exact "name.(signature)"
 * string of their [Register], so that a wrong or unknown __id fails instead of working anyway.
 * A managed object made with new is its own Java-side object; a Java-side object of another
 * class is wrapped in the managed peer registered for the same Java class.
 */
using System.Collections.Concurrent;
using System.Reflection;
using Android.Runtime;

namespace Java.Interop {
	static class Jvm {
		static readonly ConcurrentDictionary<IntPtr, object> refs = new ();
		static long next;

		internal static IntPtr NewRef (object? o)
		{
			if (o is null)
				return IntPtr.Zero;
			var handle = (IntPtr) Interlocked.Increment (ref next);
			refs [handle] = o;
			return handle;
		}

		internal static object? Deref (IntPtr handle)
		{
			if (handle == IntPtr.Zero)
				return null;
			return refs.TryGetValue (handle, out var o) ? o : throw new InvalidOperationException ($"JNI reference 0x{handle:x} is not valid");
		}

		internal static void DeleteRef (IntPtr handle) => refs.TryRemove (handle, out _);

		internal static T? Wrap<T> (object? o) where T : class => Java.Lang.Object.GetObject<T> (NewRef (o), JniHandleOwnership.TransferLocalRef);

		// The Java class (peer false) or the managed peer type (peer true) registered under a JNI name.
		internal static Type? Find (string name, bool peer)
		{
			var stubs = typeof (Jvm).Assembly;
			return AppDomain.CurrentDomain.GetAssemblies ()
				.Where (a => a == stubs || a.GetReferencedAssemblies ().Any (r => r.Name == stubs.GetName ().Name))
				.SelectMany (a => a.GetTypes ())
				.FirstOrDefault (t => !t.IsInterface && t.GetCustomAttribute<RegisterAttribute> (false)?.Name == name && typeof (Java.Lang.Object).IsAssignableFrom (t) == peer);
		}
	}

	public readonly struct JniObjectReference (IntPtr handle) {
		public IntPtr Handle { get; } = handle;
	}

	public readonly struct JniArgumentValue (IntPtr l) {
		internal readonly IntPtr l = l;
	}

	public sealed class JniType {
		internal JniType (JniObjectReference peerReference)
		{
			PeerReference = peerReference;
		}

		public JniObjectReference PeerReference { get; }
	}

	public class JniPeerMembers {
		readonly string name;
		JniType? type;

		public JniPeerMembers (string jniPeerTypeName, Type managedPeerType)
		{
			name = jniPeerTypeName;
			ManagedPeerType = managedPeerType;
			InstanceMethods = new JniInstanceMethods (this);
			StaticMethods = new JniStaticMethods (this);
		}

		public Type ManagedPeerType { get; }
		public JniInstanceMethods InstanceMethods { get; }
		public JniStaticMethods StaticMethods { get; }

		public JniType JniPeerType => type ??= new JniType (new JniObjectReference (Jvm.NewRef (Jvm.Find (name, false) ?? throw new TypeLoadException ($"Java class {name} not found"))));

		internal unsafe object? Invoke (string id, Java.Lang.Object? self, JniArgumentValue* args)
		{
			var cls = (Type) Jvm.Deref (JniPeerType.PeerReference.Handle)!;
			var flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly | (self is null ? BindingFlags.Static : BindingFlags.Instance);
			var method = cls.GetMethods (flags).FirstOrDefault (m => m.GetCustomAttribute<RegisterAttribute> () is { } r && r.Name + "." + r.Signature == id)
				?? throw new MissingMethodException ($"No method {id} in Java class {name}");
			var values = new object? [method.GetParameters ().Length];
			for (int i = 0; i < values.Length; i++)
				values [i] = Jvm.Deref (args [i].l);
			return method.Invoke (self is null ? null : Jvm.Deref (self.Handle), BindingFlags.DoNotWrapExceptions, null, values, null);
		}
	}

	public sealed class JniInstanceMethods {
		readonly JniPeerMembers members;

		internal JniInstanceMethods (JniPeerMembers members)
		{
			this.members = members;
		}

		public unsafe JniObjectReference InvokeAbstractObjectMethod (string encodedMember, Java.Lang.Object self, JniArgumentValue* parameters) => new (Jvm.NewRef (members.Invoke (encodedMember, self, parameters)));
		public unsafe bool InvokeAbstractBooleanMethod (string encodedMember, Java.Lang.Object self, JniArgumentValue* parameters) => (bool) members.Invoke (encodedMember, self, parameters)!;
		public unsafe void InvokeAbstractVoidMethod (string encodedMember, Java.Lang.Object self, JniArgumentValue* parameters) => members.Invoke (encodedMember, self, parameters);
	}

	public sealed class JniStaticMethods {
		readonly JniPeerMembers members;

		internal JniStaticMethods (JniPeerMembers members)
		{
			this.members = members;
		}

		public unsafe JniObjectReference InvokeObjectMethod (string encodedMember, JniArgumentValue* parameters) => new (Jvm.NewRef (members.Invoke (encodedMember, null, parameters)));
		public unsafe void InvokeVoidMethod (string encodedMember, JniArgumentValue* parameters) => members.Invoke (encodedMember, null, parameters);
	}
}

namespace Android.Runtime {
	/// <summary>
	/// This stub drops the connector argument, while the runtime's RegisterAttribute keeps it in
	/// its Connector property.
	/// </summary>
	public sealed class RegisterAttribute : Attribute {
		public RegisterAttribute (string name)
		{
			Name = name;
		}

		public RegisterAttribute (string name, string signature, string connector) : this (name)
		{
			Signature = signature;
		}

		public string Name { get; }
		public string? Signature { get; }
		public bool DoNotGenerateAcw { get; set; }
	}

	/// <summary>
	/// Only TransferLocalRef is defined here, while the runtime's enum also has DoNotTransfer and
	/// TransferGlobalRef.
	/// </summary>
	public enum JniHandleOwnership {
		TransferLocalRef = 1,
	}

	public class XAPeerMembers (string jniPeerTypeName, Type managedPeerType) : Java.Interop.JniPeerMembers (jniPeerTypeName, managedPeerType) {
	}

	public static class JNIEnv {
		public static IntPtr NewArray<T> (T[]? array) => Java.Interop.Jvm.NewRef (array?.Clone ());
		public static void CopyArray<T> (IntPtr src, T[] dest) => Array.Copy ((Array) Java.Interop.Jvm.Deref (src)!, dest, dest.Length);
		public static void DeleteLocalRef (IntPtr handle) => Java.Interop.Jvm.DeleteRef (handle);
	}

	public static class JavaList<T> where T : class {
		/// <summary>
		/// This stub copies the elements into a managed list and always deletes the handle, while
		/// the runtime's JavaList&lt;T&gt; wraps the Java list itself.
		/// </summary>
		public static IList<T> FromJniHandle (IntPtr handle, JniHandleOwnership transfer)
		{
			var list = ((System.Collections.IEnumerable) Java.Interop.Jvm.Deref (handle)!).Cast<object> ().Select (e => Java.Interop.Jvm.Wrap<T> (e)!).ToList ();
			Java.Interop.Jvm.DeleteRef (handle);
			return list;
		}
	}

	public static class Extensions {
		public static T? JavaCast<T> (this Java.Lang.Object? instance) where T : class
		{
			if (instance is null)
				return null;
			return instance as T ?? Java.Interop.Jvm.Wrap<T> (Java.Interop.Jvm.Deref (instance.Handle));
		}
	}
}

namespace Java.Lang {
	public class Object {
		static readonly Java.Interop.JniPeerMembers _members = new XAPeerMembers ("java/lang/Object", typeof (Object));

		public Object ()
		{
			Handle = Java.Interop.Jvm.NewRef (this);
		}

		/// <summary>
		/// This stub ignores the transfer argument and keeps the given handle as it is, while the
		/// runtime turns a transferred local reference into a global one.
		/// </summary>
		protected Object (IntPtr javaReference, JniHandleOwnership transfer)
		{
			Handle = javaReference;
		}

		public IntPtr Handle { get; }
		public virtual Java.Interop.JniPeerMembers JniPeerMembers => _members;
		protected virtual IntPtr ThresholdClass => IntPtr.Zero;
		protected virtual Type ThresholdType => typeof (Object);

		public static T? GetObject<T> (IntPtr handle, JniHandleOwnership transfer) where T : class
		{
			var o = Java.Interop.Jvm.Deref (handle);
			if (o is null or T) {
				Java.Interop.Jvm.DeleteRef (handle);
				return (T?) o;
			}
			var name = o.GetType ().GetCustomAttribute<RegisterAttribute> (false)?.Name;
			var peer = (name is null ? null : Java.Interop.Jvm.Find (name, true)) ?? throw new InvalidCastException ($"No managed peer for {o.GetType ()}");
			return (T) Activator.CreateInstance (peer, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, [handle, transfer], null)!;
		}
	}

	/// <summary>
	/// This stub derives it straight from System.Exception, while in the binding it descends from
	/// Java.Lang.Throwable.
	/// </summary>
	public class IllegalStateException (string message) : Exception (message) {
	}

	public class IllegalArgumentException (string message) : Exception (message) {
	}
}
