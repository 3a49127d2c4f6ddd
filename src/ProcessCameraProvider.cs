/*
 * Lets managed code call a Java camera-provider object through JNI. Each member follows the same
 * pattern. It fills a stack-allocated argument buffer with raw handles, using IntPtr.Zero for
 * null. It then invokes the Java method through the shared _members table, using the method's
 * name-plus-signature string as the key. Any returned reference is wrapped as a managed peer that
 * takes ownership of the JNI local reference. ConfigureInstance and GetInstance are static and
 * need no existing peer. The other members act on a peer instance that wraps the provider.
 * GetInstance hands back a future, and the provider itself is read from that future when it
 * completes.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace AndroidX.Camera.Lifecycle {
	[global::Android.Runtime.Register ("androidx/camera/lifecycle/ProcessCameraProvider", DoNotGenerateAcw=true)]
	public sealed class ProcessCameraProvider : global::Java.Lang.Object {
		/// <summary>
		/// Caches the JNI class and method lookups for this Java class. Every member below goes
		/// through it, keyed by its __id string, so each __id must exactly match the Java name and
		/// JNI signature or the lookup fails.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("androidx/camera/lifecycle/ProcessCameraProvider", typeof (ProcessCameraProvider));

		/// <summary>
		/// Gives the raw JNI class handle from the cached peer type. The new modifier hides the
		/// base member of the same name.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// ThresholdClass and ThresholdType report this binding's Java class and managed type to
		/// the Java.Lang.Object base. Both come from the same _members table, so they stay
		/// consistent with each other.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java reference. The transfer value decides whether this peer takes
		/// ownership of the handle, as TransferLocalRef does in the methods below.
		/// </summary>
		internal ProcessCameraProvider (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath method reference: path="/api/package[@name='androidx.camera.lifecycle']/class[@name='ProcessCameraProvider']/method[@name='getAvailableCameraInfos' and count(parameter)=0]"
		public unsafe global::System.Collections.Generic.IList<global::AndroidX.Camera.Core.ICameraInfo> AvailableCameraInfos {
			[Register ("getAvailableCameraInfos", "()Ljava/util/List;", "")]
			get {
				const string __id = "getAvailableCameraInfos.()Ljava/util/List;";
				try {
					// The getter takes no arguments, so null is passed in place of an argument
					// buffer.
					var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
					// TransferLocalRef makes the JavaList wrapper own the returned local
					// reference. Because of that, no DeleteLocalRef follows this call.
					return global::Android.Runtime.JavaList<AndroidX.Camera.Core.ICameraInfo>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='androidx.camera.lifecycle']/class[@name='ProcessCameraProvider']/method[@name='bindToLifecycle' and count(parameter)=3 and parameter[1][@type='androidx.lifecycle.LifecycleOwner'] and parameter[2][@type='androidx.camera.core.CameraSelector'] and parameter[3][@type='androidx.camera.core.UseCase...']]"
		[Register ("bindToLifecycle", "(Landroidx/lifecycle/LifecycleOwner;Landroidx/camera/core/CameraSelector;[Landroidx/camera/core/UseCase;)Landroidx/camera/core/Camera;", "")]
		public unsafe global::AndroidX.Camera.Core.ICamera? BindToLifecycle (global::AndroidX.Lifecycle.ILifecycleOwner? lifecycleOwner, global::AndroidX.Camera.Core.CameraSelector? cameraSelector, params global::AndroidX.Camera.Core.UseCase[]? useCases)
		{
			const string __id = "bindToLifecycle.(Landroidx/lifecycle/LifecycleOwner;Landroidx/camera/core/CameraSelector;[Landroidx/camera/core/UseCase;)Landroidx/camera/core/Camera;";
			// The Java array is created before the try block so the finally block can reach it.
			// The finally block only copies back and frees the array when the caller passed a
			// non-null useCases.
			var native_useCases = JNIEnv.NewArray (useCases);
			try {
				// There are three slots, and their order must match the JNI signature: owner,
				// selector, then use-case array.
				var __args = stackalloc JniArgumentValue [3];
				// The owner is cast to Java.Lang.Object to read its handle, because the parameter
				// is an interface type. A null owner becomes IntPtr.Zero, which Java receives as
				// null.
				__args [0] = new JniArgumentValue (((global::Java.Lang.Object?) lifecycleOwner)?.Handle ?? IntPtr.Zero);
				__args [1] = new JniArgumentValue (cameraSelector is null ? IntPtr.Zero : cameraSelector.Handle);
				__args [2] = new JniArgumentValue (native_useCases);
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
				// The returned Camera reference is wrapped as ICamera, and the wrapper takes
				// ownership of the local reference.
				return global::Java.Lang.Object.GetObject<AndroidX.Camera.Core.ICamera> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				if (useCases != null) {
					// Copies the Java array's elements back into the managed array, then frees the
					// local reference that NewArray created. Nothing else owns that reference.
					JNIEnv.CopyArray (native_useCases, useCases);
					JNIEnv.DeleteLocalRef (native_useCases);
				}
				// Keeps the managed peers reachable until the Java call has returned. Without
				// this, the GC could collect them while Java is still using the raw handles stored
				// in __args.
				global::System.GC.KeepAlive (lifecycleOwner);
				global::System.GC.KeepAlive (cameraSelector);
				global::System.GC.KeepAlive (useCases);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='androidx.camera.lifecycle']/class[@name='ProcessCameraProvider']/method[@name='bindToLifecycle' and count(parameter)=3 and parameter[1][@type='androidx.lifecycle.LifecycleOwner'] and parameter[2][@type='androidx.camera.core.CameraSelector'] and parameter[3][@type='androidx.camera.core.UseCaseGroup']]"
		[Register ("bindToLifecycle", "(Landroidx/lifecycle/LifecycleOwner;Landroidx/camera/core/CameraSelector;Landroidx/camera/core/UseCaseGroup;)Landroidx/camera/core/Camera;", "")]
		public unsafe global::AndroidX.Camera.Core.ICamera? BindToLifecycle (global::AndroidX.Lifecycle.ILifecycleOwner? lifecycleOwner, global::AndroidX.Camera.Core.CameraSelector? cameraSelector, global::AndroidX.Camera.Core.UseCaseGroup? useCaseGroup)
		{
			const string __id = "bindToLifecycle.(Landroidx/lifecycle/LifecycleOwner;Landroidx/camera/core/CameraSelector;Landroidx/camera/core/UseCaseGroup;)Landroidx/camera/core/Camera;";
			try {
				var __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (((global::Java.Lang.Object?) lifecycleOwner)?.Handle ?? IntPtr.Zero);
				__args [1] = new JniArgumentValue (cameraSelector is null ? IntPtr.Zero : cameraSelector.Handle);
				// This overload passes one group handle instead of a Java array. Because of that,
				// no array has to be created, copied back or freed.
				__args [2] = new JniArgumentValue (useCaseGroup is null ? IntPtr.Zero : useCaseGroup.Handle);
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<AndroidX.Camera.Core.ICamera> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::System.GC.KeepAlive (lifecycleOwner);
				global::System.GC.KeepAlive (cameraSelector);
				global::System.GC.KeepAlive (useCaseGroup);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='androidx.camera.lifecycle']/class[@name='ProcessCameraProvider']/method[@name='configureInstance' and count(parameter)=1 and parameter[1][@type='androidx.camera.core.CameraXConfig']]"
		[Register ("configureInstance", "(Landroidx/camera/core/CameraXConfig;)V", "")]
		public static unsafe void ConfigureInstance (global::AndroidX.Camera.Core.CameraXConfig? cameraXConfig)
		{
			const string __id = "configureInstance.(Landroidx/camera/core/CameraXConfig;)V";
			try {
				var __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (cameraXConfig is null ? IntPtr.Zero : cameraXConfig.Handle);
				// Goes through StaticMethods with no instance, since the configuration applies to
				// the class rather than to one provider.
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				global::System.GC.KeepAlive (cameraXConfig);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='androidx.camera.lifecycle']/class[@name='ProcessCameraProvider']/method[@name='getInstance' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[Register ("getInstance", "(Landroid/content/Context;)Lcom/google/common/util/concurrent/ListenableFuture;", "")]
		public static unsafe global::Google.Common.Util.Concurrent.IListenableFuture? GetInstance (global::Android.Content.Context? context)
		{
			const string __id = "getInstance.(Landroid/content/Context;)Lcom/google/common/util/concurrent/ListenableFuture;";
			try {
				var __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (context?.Handle ?? IntPtr.Zero);
				// Static call with the context as its only argument. The Java method returns a
				// future, not the provider itself.
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				// The caller must wait for this future to complete before reading the provider
				// from it.
				return global::Java.Lang.Object.GetObject<Google.Common.Util.Concurrent.IListenableFuture> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::System.GC.KeepAlive (context);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='androidx.camera.lifecycle']/class[@name='ProcessCameraProvider']/method[@name='hasCamera' and count(parameter)=1 and parameter[1][@type='androidx.camera.core.CameraSelector']]"
		[Register ("hasCamera", "(Landroidx/camera/core/CameraSelector;)Z", "")]
		public unsafe bool HasCamera (global::AndroidX.Camera.Core.CameraSelector? cameraSelector)
		{
			const string __id = "hasCamera.(Landroidx/camera/core/CameraSelector;)Z";
			try {
				var __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (cameraSelector is null ? IntPtr.Zero : cameraSelector.Handle);
				// The JNI boolean is returned as is. No peer is wrapped, so no reference needs
				// releasing.
				return _members.InstanceMethods.InvokeAbstractBooleanMethod (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (cameraSelector);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='androidx.camera.lifecycle']/class[@name='ProcessCameraProvider']/method[@name='isBound' and count(parameter)=1 and parameter[1][@type='androidx.camera.core.UseCase']]"
		[Register ("isBound", "(Landroidx/camera/core/UseCase;)Z", "")]
		public unsafe bool IsBound (global::AndroidX.Camera.Core.UseCase? useCase)
		{
			const string __id = "isBound.(Landroidx/camera/core/UseCase;)Z";
			try {
				var __args = stackalloc JniArgumentValue [1];
				// A null use case is passed to Java as a null reference through IntPtr.Zero.
				__args [0] = new JniArgumentValue (useCase?.Handle ?? IntPtr.Zero);
				return _members.InstanceMethods.InvokeAbstractBooleanMethod (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (useCase);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='androidx.camera.lifecycle']/class[@name='ProcessCameraProvider']/method[@name='shutdown' and count(parameter)=0]"
		[Register ("shutdown", "()Lcom/google/common/util/concurrent/ListenableFuture;", "")]
		public unsafe global::Google.Common.Util.Concurrent.IListenableFuture? Shutdown ()
		{
			const string __id = "shutdown.()Lcom/google/common/util/concurrent/ListenableFuture;";
			try {
				// Takes no arguments. Like GetInstance, this returns a future that completes when
				// the shutdown finishes.
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<Google.Common.Util.Concurrent.IListenableFuture> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='androidx.camera.lifecycle']/class[@name='ProcessCameraProvider']/method[@name='unbind' and count(parameter)=1 and parameter[1][@type='androidx.camera.core.UseCase...']]"
		[Register ("unbind", "([Landroidx/camera/core/UseCase;)V", "")]
		public unsafe void Unbind (params global::AndroidX.Camera.Core.UseCase[]? useCases)
		{
			const string __id = "unbind.([Landroidx/camera/core/UseCase;)V";
			// Uses the same array handling as the params overload of BindToLifecycle: create the
			// Java array first, then copy back and free it in finally.
			var native_useCases = JNIEnv.NewArray (useCases);
			try {
				var __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_useCases);
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				if (useCases != null) {
					JNIEnv.CopyArray (native_useCases, useCases);
					JNIEnv.DeleteLocalRef (native_useCases);
				}
				global::System.GC.KeepAlive (useCases);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='androidx.camera.lifecycle']/class[@name='ProcessCameraProvider']/method[@name='unbindAll' and count(parameter)=0]"
		[Register ("unbindAll", "()V", "")]
		public unsafe void UnbindAll ()
		{
			const string __id = "unbindAll.()V";
			try {
				// Takes no arguments, so null replaces the argument buffer, and nothing has to be
				// kept alive or freed afterward.
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, null);
			} finally {
			}
		}

	}
}
