/*
 * Relays Google Mobile Ads listener callbacks for load, open, leaving the app and close to C#
 * events, so callers subscribe instead of subclassing AdListener; each override runs the base
 * handler first.
 */
using Android.Gms.Ads;

namespace Solnedor.And.Ads
{
	public delegate void OnDfAdEventHandler();

    public class DfAdListener : AdListener
    {
		public event OnDfAdEventHandler OnDfAdLoaded;
		public event OnDfAdEventHandler OnDfAdOpened;
		public event OnDfAdEventHandler OnDfAdLeftApp;
		public event OnDfAdEventHandler OnDfAdClosed;

		public override void OnAdLoaded()
		{
			base.OnAdLoaded();
			// Skips raising when no handler is attached, since invoking a null event throws.
			if (OnDfAdLoaded != null) OnDfAdLoaded();
		}

		public override void OnAdOpened()
		{
			base.OnAdOpened();
			if (OnDfAdOpened != null) OnDfAdOpened();
		}

		public override void OnAdLeftApplication()
		{
			base.OnAdLeftApplication();
			if (OnDfAdLeftApp != null) OnDfAdLeftApp();
		}

		public override void OnAdClosed()
		{
			base.OnAdClosed();
			if (OnDfAdClosed != null) OnDfAdClosed();
		}
    }
}
