// The jobs of ProcessCameraProvider, through the binding as a caller uses it. The provider is one
// per process, so these tests stay in one class, which xunit does not run in parallel with itself,
// and each shuts the provider down.
using Android.Content;
using Android.Runtime;
using AndroidX.Camera.Core;
using AndroidX.Camera.Lifecycle;
using AndroidX.Lifecycle;
using Java.Lang;

public sealed class ProcessCameraProviderTests : IDisposable {
	/// <summary>
	/// Back is listed before front, which is the order AvailableCameraInfosListsEachCamera expects.
	/// </summary>
	static readonly Context context = new (CameraSelector.LensFacingBack, CameraSelector.LensFacingFront);
	/// <summary>
	/// Each test gets its own owner, since xunit makes a new instance of the class for each test.
	/// </summary>
	readonly Owner owner = new ();

	sealed class Owner : Java.Lang.Object, ILifecycleOwner {
	}

	/// <summary>
	/// The context only counts on the first call after a shutdown, and later calls return the
	/// existing provider whatever device they pass.
	/// </summary>
	static ProcessCameraProvider Provider (Context? device = null) => ProcessCameraProvider.GetInstance (device ?? context)!.Get ().JavaCast<ProcessCameraProvider> ()!;

	public void Dispose ()
	{
		// Shutdown clears bindings, configuration and the instance, so the next test starts with
		// no provider. If a test has already shut down, this call first builds a new provider from
		// the shared context.
		Provider ().Shutdown ();
	}

	[Fact]
	public void GetInstanceGivesOneProviderPerProcess ()
	{
		var provider = Provider ();
		var camera = provider.BindToLifecycle (owner, CameraSelector.DefaultBackCamera, new UseCase ())!;
		// Both calls return the same camera object only if they reach the same provider, since
		// each provider builds its own camera objects.
		Assert.Same (camera, Provider ().BindToLifecycle (owner, CameraSelector.DefaultBackCamera, new UseCase ()));
	}

	[Fact]
	public void ConfigureInstanceLimitsTheCameras ()
	{
		// Configuring before the first GetInstance is what lets the limiter apply, because
		// GetInstance itself marks the provider as configured.
		ProcessCameraProvider.ConfigureInstance (new CameraXConfig { AvailableCamerasLimiter = CameraSelector.DefaultFrontCamera });
		var provider = Provider ();
		Assert.Equal ([CameraSelector.LensFacingFront], provider.AvailableCameraInfos.Select (info => info.LensFacing));
	}

	[Fact]
	public void ConfigureInstanceTwiceFailsUntilShutdown ()
	{
		ProcessCameraProvider.ConfigureInstance (new CameraXConfig ());
		// A second configure throws until Shutdown resets the configured flag, and after that
		// configuring works again.
		Assert.Throws<IllegalStateException> (() => ProcessCameraProvider.ConfigureInstance (new CameraXConfig ()));
		Provider ().Shutdown ()!.Get ();
		ProcessCameraProvider.ConfigureInstance (new CameraXConfig ());
	}

	[Fact]
	public void AvailableCameraInfosListsEachCamera ()
	{
		Assert.Equal ([CameraSelector.LensFacingBack, CameraSelector.LensFacingFront], Provider ().AvailableCameraInfos.Select (info => info.LensFacing));
	}

	[Fact]
	public void HasCameraFindsAMatchingCamera ()
	{
		Assert.True (Provider ().HasCamera (CameraSelector.DefaultFrontCamera));
	}

	[Fact]
	public void BindToLifecycleBindsOnTheMatchingCamera ()
	{
		var provider = Provider ();
		UseCase preview = new (), capture = new ();
		var camera = provider.BindToLifecycle (owner, CameraSelector.DefaultFrontCamera, preview, capture)!;
		Assert.Equal (CameraSelector.LensFacingFront, camera.CameraInfo.LensFacing);
		Assert.True (provider.IsBound (preview));
		Assert.True (provider.IsBound (capture));
	}

	[Fact]
	public void ASelectorThatMatchesNoCameraHasNoneAndCannotBind ()
	{
		// The back-only context passed here takes effect only because no provider exists at the
		// start of each test.
		var provider = Provider (new Context (CameraSelector.LensFacingBack));
		var useCase = new UseCase ();
		Assert.False (provider.HasCamera (CameraSelector.DefaultFrontCamera));
		// The selector is checked before anything is bound, so the failed call leaves the use case
		// unbound.
		Assert.Throws<IllegalArgumentException> (() => provider.BindToLifecycle (owner, CameraSelector.DefaultFrontCamera, useCase));
		Assert.False (provider.IsBound (useCase));
	}

	[Fact]
	public void BindToLifecycleOfAUseCaseBoundToAnotherOwnerFails ()
	{
		var provider = Provider ();
		UseCase bound = new (), other = new ();
		provider.BindToLifecycle (owner, CameraSelector.DefaultBackCamera, bound);
		// Every use case is checked before any is bound, so other stays unbound even though it
		// comes first in the list.
		Assert.Throws<IllegalStateException> (() => provider.BindToLifecycle (new Owner (), CameraSelector.DefaultBackCamera, other, bound));
		Assert.False (provider.IsBound (other));
	}

	[Fact]
	public void BindToLifecycleBindsAGroup ()
	{
		var provider = Provider ();
		UseCase preview = new (), capture = new ();
		var camera = provider.BindToLifecycle (owner, CameraSelector.DefaultBackCamera, new UseCaseGroup (preview, capture))!;
		Assert.Equal (CameraSelector.LensFacingBack, camera.CameraInfo.LensFacing);
		Assert.True (provider.IsBound (preview));
		Assert.True (provider.IsBound (capture));
	}

	[Fact]
	public void IsBoundTellsWhetherAUseCaseIsBound ()
	{
		var provider = Provider ();
		UseCase bound = new (), never = new ();
		provider.BindToLifecycle (owner, CameraSelector.DefaultBackCamera, bound);
		Assert.True (provider.IsBound (bound));
		Assert.False (provider.IsBound (never));
	}

	[Fact]
	public void UnbindUnbindsThoseGivenAndIgnoresOnesNotBound ()
	{
		var provider = Provider ();
		UseCase preview = new (), capture = new ();
		provider.BindToLifecycle (owner, CameraSelector.DefaultBackCamera, preview, capture);
		// Unbinding a use case that was never bound does nothing and raises no error.
		provider.Unbind (capture, new UseCase ());
		Assert.False (provider.IsBound (capture));
		Assert.True (provider.IsBound (preview));
	}

	[Fact]
	public void UnbindAllUnbindsEveryUseCase ()
	{
		var provider = Provider ();
		UseCase preview = new (), capture = new ();
		provider.BindToLifecycle (owner, CameraSelector.DefaultBackCamera, preview);
		// Bindings on different cameras under the same owner can exist side by side, and UnbindAll
		// clears both.
		provider.BindToLifecycle (owner, CameraSelector.DefaultFrontCamera, capture);
		provider.UnbindAll ();
		Assert.False (provider.IsBound (preview));
		Assert.False (provider.IsBound (capture));
	}

	[Fact]
	public void ShutdownUnbindsAndGivesANewProvider ()
	{
		var provider = Provider ();
		var useCase = new UseCase ();
		provider.BindToLifecycle (owner, CameraSelector.DefaultBackCamera, useCase);
		// The shutdown future completes with null.
		Assert.Null (provider.Shutdown ()!.Get ());
		Assert.False (provider.IsBound (useCase));
		// After shutdown, GetInstance builds a new provider from this front-only context, so no
		// back camera is found.
		var next = Provider (new Context (CameraSelector.LensFacingFront));
		Assert.False (next.HasCamera (CameraSelector.DefaultBackCamera));
	}
}
