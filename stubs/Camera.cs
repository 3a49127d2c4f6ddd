/*
 * Stand-in for the managed types that the binding names from the Java camera library
 * (AndroidX.Camera.Core), the lifecycle library (AndroidX.Lifecycle), Guava's futures
 * (Google.Common.Util.Concurrent) and Android (Android.Content), with only the members that
 * callers use. The camera device is not rebuilt: a Context is given the lens facings of its cameras.
 */
using Java.Interop;

namespace AndroidX.Camera.Core {
	public sealed class CameraSelector : Java.Lang.Object {
		public const int LensFacingFront = 0;
		public const int LensFacingBack = 1;

		CameraSelector (int lensFacing)
		{
			LensFacing = lensFacing;
		}

		public static CameraSelector DefaultBackCamera { get; } = new (LensFacingBack);
		public static CameraSelector DefaultFrontCamera { get; } = new (LensFacingFront);

		internal int LensFacing { get; }
	}

	public class UseCase : Java.Lang.Object {
	}

	public sealed class UseCaseGroup (params UseCase[] useCases) : Java.Lang.Object {
		internal UseCase[] UseCases => useCases;
	}

	public sealed class CameraXConfig : Java.Lang.Object {
		public CameraSelector? AvailableCamerasLimiter { get; init; }
	}

	public interface ICamera {
		ICameraInfo CameraInfo { get; }
	}

	public interface ICameraInfo {
		int LensFacing { get; }
	}

	// One camera of the device, as the Java side hands it out.
	sealed class DeviceCamera (ICameraInfo cameraInfo) : Java.Lang.Object, ICamera {
		public ICameraInfo CameraInfo => cameraInfo;
	}

	sealed class CameraInfo (int lensFacing) : Java.Lang.Object, ICameraInfo {
		public int LensFacing => lensFacing;
	}
}

namespace AndroidX.Lifecycle {
	public interface ILifecycleOwner {
	}
}

namespace Android.Content {
	public class Context (params int[] lensFacings) : Java.Lang.Object {
		internal int[] LensFacings => lensFacings;
	}
}

namespace Google.Common.Util.Concurrent {
	public interface IListenableFuture {
		Java.Lang.Object? Get ();
	}

	// A future that has completed with a Java-side value.
	sealed class CompletedFuture (object? value) : Java.Lang.Object, IListenableFuture {
		public Java.Lang.Object? Get () => Jvm.Wrap<Java.Lang.Object> (value);
	}
}
