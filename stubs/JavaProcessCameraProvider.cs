/*
 * Stand-in for the Java class androidx/camera/lifecycle/ProcessCameraProvider of the Java camera
 * library: one provider per process that sees the context's cameras, limited by the configured
 * selector, and binds use cases to a lifecycle owner on one of them. Its methods are registered
 * under the JNI name and signature that the binding calls.
 */
using Android.Content;
using Android.Runtime;
using AndroidX.Camera.Core;
using AndroidX.Lifecycle;
using Google.Common.Util.Concurrent;
using Java.Lang;

namespace AndroidX.Camera.Lifecycle {
	[Register ("androidx/camera/lifecycle/ProcessCameraProvider")]
	sealed class JavaProcessCameraProvider {
		static bool configured;
		static CameraSelector? limiter;
		static JavaProcessCameraProvider? instance;

		readonly List<DeviceCamera> cameras;
		readonly Dictionary<UseCase, (ILifecycleOwner Owner, DeviceCamera Camera)> bound = new ();

		JavaProcessCameraProvider (Context context)
		{
			cameras = context.LensFacings
				.Where (lensFacing => limiter is null || limiter.LensFacing == lensFacing)
				.Select (lensFacing => new DeviceCamera (new CameraInfo (lensFacing))).ToList ();
		}

		[Register ("configureInstance", "(Landroidx/camera/core/CameraXConfig;)V", "")]
		static void ConfigureInstance (CameraXConfig config)
		{
			if (configured)
				throw new IllegalStateException ("ProcessCameraProvider is already configured");
			configured = true;
			limiter = config.AvailableCamerasLimiter;
		}

		[Register ("getInstance", "(Landroid/content/Context;)Lcom/google/common/util/concurrent/ListenableFuture;", "")]
		static IListenableFuture GetInstance (Context context)
		{
			configured = true;
			return new CompletedFuture (instance ??= new JavaProcessCameraProvider (context));
		}

		[Register ("getAvailableCameraInfos", "()Ljava/util/List;", "")]
		List<object> GetAvailableCameraInfos () => cameras.Select (camera => (object) camera.CameraInfo).ToList ();

		[Register ("hasCamera", "(Landroidx/camera/core/CameraSelector;)Z", "")]
		bool HasCamera (CameraSelector selector) => CameraFor (selector) is not null;

		DeviceCamera? CameraFor (CameraSelector selector) => cameras.FirstOrDefault (camera => camera.CameraInfo.LensFacing == selector.LensFacing);

		/// <summary>
		/// No main-thread check is made here, and the owner is only compared and never observed;
		/// CameraX requires the main thread and opens and closes the camera with the owner's
		/// lifecycle.
		/// </summary>
		[Register ("bindToLifecycle", "(Landroidx/lifecycle/LifecycleOwner;Landroidx/camera/core/CameraSelector;[Landroidx/camera/core/UseCase;)Landroidx/camera/core/Camera;", "")]
		DeviceCamera BindToLifecycle (ILifecycleOwner owner, CameraSelector selector, UseCase[] useCases)
		{
			var camera = CameraFor (selector) ?? throw new IllegalArgumentException ("No available camera matches the selector");
			foreach (var useCase in useCases)
				if (bound.TryGetValue (useCase, out var binding) && (binding.Owner != owner || binding.Camera != camera))
					throw new IllegalStateException ("A use case is already bound to another lifecycle owner or camera");
			foreach (var useCase in useCases)
				bound [useCase] = (owner, camera);
			return camera;
		}

		[Register ("bindToLifecycle", "(Landroidx/lifecycle/LifecycleOwner;Landroidx/camera/core/CameraSelector;Landroidx/camera/core/UseCaseGroup;)Landroidx/camera/core/Camera;", "")]
		DeviceCamera BindToLifecycle (ILifecycleOwner owner, CameraSelector selector, UseCaseGroup useCaseGroup) => BindToLifecycle (owner, selector, useCaseGroup.UseCases);

		[Register ("isBound", "(Landroidx/camera/core/UseCase;)Z", "")]
		bool IsBound (UseCase useCase) => bound.ContainsKey (useCase);

		[Register ("unbind", "([Landroidx/camera/core/UseCase;)V", "")]
		void Unbind (UseCase[] useCases)
		{
			foreach (var useCase in useCases)
				bound.Remove (useCase);
		}

		[Register ("unbindAll", "()V", "")]
		void UnbindAll () => bound.Clear ();

		[Register ("shutdown", "()Lcom/google/common/util/concurrent/ListenableFuture;", "")]
		IListenableFuture Shutdown ()
		{
			bound.Clear ();
			configured = false;
			limiter = null;
			instance = null;
			return new CompletedFuture (null);
		}
	}
}
