/*
 * Shows the device's current connection details, the public address reported by a web responder,
 * and optionally an ad strip. OnCreate wires up the views and starts two independent loads.
 * ShowInfo asks the shared app helper for connection info, and ShowIsp sends a web request. Each
 * runs on a thread-pool task whose continuation writes its results back on the UI thread. The
 * refresh button reruns both, and ads hide themselves for a day once an ad is opened.
 */
using System;
using System.Linq;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Support.Design.Widget;
using Android.Support.V4.Content;
using Android.Views;
using Android.Widget;

using Android.Support.V4.Graphics.Drawable;
using Android.Graphics;
using System.Threading;
using Android.Content.Res;
using Android.Support.V4.App;
using Solnedor.And.Ads;
using Android.Gms.Ads;
using Android.Location;
using Android.Support.V7.Widget;
using Solnedor.And.DF719.AppHelper;
using Solnedor.And.Common;
using Solnedor.NS.DF719.AppHelper;

using Solnedor.Prt.WebApiClient;
using Solnedor.Prt.WebApiClientTypes;
using Solnedor.Prt.Crypto;
using System.Net;
using System.Threading.Tasks;

namespace Solnedor.And.DF719
{
    [Activity(Label = "ConnectionInfoActivity")]
    public class ConnectionInfoActivity : DFAppCompatActivity
    {
        /// <summary>
        /// App-wide helper taken from MainApplication in OnCreate; it supplies the connection info
        /// and the ad setting, so it must be set before ShowIsp, ShowInfo or InitAds runs.
        /// </summary>
        public AppHelperAnd AppHelper;
        public FloatingActionButton fabBack;

        public FloatingActionButton fabRefresh;

        public TextView txtISP;

        public TextView txtHostName;

        public TextView txtDomainName;

        public TextView txtConnectionInfo;
        public ListView listView1;

        //ADS
        public LinearLayout layoutAds;

        private SynchronizationContext CurrentSyncContext = SynchronizationContext.Current;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.layout_ConnectionInfo);
            AppHelper = ((MainApplication)Application).AppHelper;

            listView1 = FindViewById<ListView>(Resource.Id.listView1);
            fabBack = FindViewById<Android.Support.Design.Widget.FloatingActionButton>(Resource.Id.fabBack);
            fabBack.Click += (sender, e) =>
            {
                DoBackClick();
            };

            txtISP = FindViewById<TextView>(Resource.Id.txtISP);
            // ShowIsp only touches txtISP, so it can start before the other text views are looked
            // up.
            ShowIsp();

            txtConnectionInfo = FindViewById<TextView>(Resource.Id.textView1);
            
            txtHostName = FindViewById<TextView>(Resource.Id.txtHostName);
            txtDomainName = FindViewById<TextView>(Resource.Id.txtDomainName);
            // ShowInfo's continuation writes txtHostName, txtDomainName and txtConnectionInfo, so
            // all three must be found before this call.
            ShowInfo();

            fabRefresh = FindViewById<Android.Support.Design.Widget.FloatingActionButton>(Resource.Id.fabRefresh);
            fabRefresh.Click += (sender, e) =>
            {
                ShowInfo();
                ShowIsp();
            };

            BackIntentDefaultType = typeof(MainActivity);

            //ADS
            if (AppHelper.AdsEnabled)
            {
                InitAds(AppHelper.AdsEnabled);
            }
        }

        /// <summary>
        /// Shows or hides the ad strip. With ads on, a suspender built from the user files decides
        /// whether an ad is requested at all; while it reports a suspension, the ad view stays
        /// hidden and nothing is loaded.
        /// </summary>
        private void InitAds(bool inAdsEnabled)
        {
            try
            {
                layoutAds = this.FindViewById<LinearLayout>(Resource.Id.layoutAds);
                if (inAdsEnabled)
                {
                    layoutAds.Visibility = ViewStates.Visible;
                    DfAdsSuspender vl_susp = new DfAdsSuspender(AppHelper.UserFiles);
                    AdView adView1 = FindViewById<AdView>(Resource.Id.adView1);
                    AdRequest adRequest1;

                    DfAdListener l_listener = new DfAdListener();
                    // Opening an ad suspends ads for 24 hours and hides the view at once; the
                    // listener is attached before LoadAd, so the ad loaded below reports to it.
                    l_listener.OnDfAdOpened += () =>
                    {
                        vl_susp.AdsSuspendForHours(24);
                        adView1.Visibility = ViewStates.Gone;
                    };
                    adView1.AdListener = l_listener;

                    if (!vl_susp.AdsSuspended)
                    {
                        adView1 = FindViewById<AdView>(Resource.Id.adView1);
                        adRequest1 = new AdRequest.Builder().Build();
                        adView1.LoadAd(adRequest1);
                        adView1.Visibility = ViewStates.Visible;
                    }
                    else
                    {
                        adView1.Visibility = ViewStates.Gone;
                    }
                }
                else
                {
                    layoutAds.Visibility = ViewStates.Gone;
                }
            }
            catch (System.Exception e)
            {
            }
        }

        /// <summary>
        /// Clears the summary, fetches the connection info off the UI thread and fills the host
        /// name, domain name and summary in a continuation. FromCurrentSynchronizationContext
        /// captures the calling thread's context, so this must be called on the UI thread, as
        /// OnCreate and the refresh click do; Android only lets views change there.
        /// </summary>
        public void ShowInfo()
        {
            txtConnectionInfo.Text = "";
            Task<DFCurrentConnectionInfo>.Run(() =>
            {
                return AppHelper.GetCurrentConnectionInfo();
            }).ContinueWith((result) =>
            {
                var ci = result.Result;
                txtHostName.Text = ci.HostName;
                txtDomainName.Text = ci.DomainName;
                txtConnectionInfo.Text = AppHelper.GetCurrentConnectionInfoAsString(ci);
            }, TaskScheduler.FromCurrentSynchronizationContext());

        }

        public void UpdateDns(DFCurrentConnectionInfo ci)
        {
            Task.Run(() =>
            {
                foreach (var dns in ci.Links.SelectMany(bbb => bbb.DNSs).Distinct())
                {
                }
            }).ContinueWith((result) =>
            {
            }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        public void ShowIsp()
        {
            try
            {
                txtISP.Text = "";
                Task<RequestWebResult>.Run(() =>
                {
                    var k = new DFWebServiceClient();
                    // DF719_RESPONDER_URL points the request at another responder, such as a local one.
                    var vl_url = Environment.GetEnvironmentVariable("DF719_RESPONDER_URL") ?? "https://responder.example/responder/api/values?cmd=a&prm=bb";
                    return k.RequestWeb(vl_url, "2.5.39", DFCryptHelper.PckString("YOUR_API_CODE", "YOUR_API_KEY"), "GET_ISP_ADDRESS");
                }).ContinueWith((result) =>
                {
                    var res = result.Result;
                    IPAddress l_ip;
                    if (IPAddress.TryParse(res.data, out l_ip))
                        txtISP.Text = "ISP: " + l_ip.ToString();
                }, TaskScheduler.FromCurrentSynchronizationContext());
            }
            catch (Exception e)
            {
                txtISP.Text = "";
            }
        }
    }
}
