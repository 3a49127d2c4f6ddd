// A caller's part, as an app would do it: get the provider, look at the cameras, bind and unbind.
using Android.Content;
using Android.Runtime;
using AndroidX.Camera.Core;
using AndroidX.Camera.Lifecycle;
using AndroidX.Lifecycle;

// The context holds the device's cameras by lens facing, back first and front second.
var context = new Context (CameraSelector.LensFacingBack, CameraSelector.LensFacingFront);
// GetInstance gives back a completed future, and its Get returns a plain Java object, which
// JavaCast wraps as the provider.
var provider = ProcessCameraProvider.GetInstance (context)!.Get ().JavaCast<ProcessCameraProvider> ()!;
Console.WriteLine ($"provider: {provider.GetType ().Name}");
foreach (var info in provider.AvailableCameraInfos)
	Console.WriteLine ($"camera: lens facing {info.LensFacing}");
Console.WriteLine ($"has back camera: {provider.HasCamera (CameraSelector.DefaultBackCamera)}");

var owner = new Owner ();
UseCase preview = new (), capture = new ();
// Binding a use case that is already bound to another owner or camera would throw
// IllegalStateException.
var camera = provider.BindToLifecycle (owner, CameraSelector.DefaultBackCamera, preview, capture)!;
Console.WriteLine ($"bound preview and capture on lens facing {camera.CameraInfo.LensFacing}");
Console.WriteLine ($"preview bound: {provider.IsBound (preview)}, capture bound: {provider.IsBound (capture)}");
// Only capture is removed, so preview stays bound.
provider.Unbind (capture);
Console.WriteLine ($"after unbind capture: preview bound: {provider.IsBound (preview)}, capture bound: {provider.IsBound (capture)}");

UseCase analysis = new ();
// A group binds its use cases as if they were passed one by one, here on the front camera.
camera = provider.BindToLifecycle (owner, CameraSelector.DefaultFrontCamera, new UseCaseGroup (analysis))!;
Console.WriteLine ($"bound group on lens facing {camera.CameraInfo.LensFacing}, analysis bound: {provider.IsBound (analysis)}");
provider.UnbindAll ();
Console.WriteLine ($"after unbind all: preview bound: {provider.IsBound (preview)}, analysis bound: {provider.IsBound (analysis)}");
// Shutdown also clears the single instance, so a later GetInstance builds a fresh provider.
provider.Shutdown ()!.Get ();
Console.WriteLine ("shut down");

/// <summary>
/// The provider only compares this owner by reference with the owner a use case was bound to.
/// </summary>
class Owner : Java.Lang.Object, ILifecycleOwner {
}
