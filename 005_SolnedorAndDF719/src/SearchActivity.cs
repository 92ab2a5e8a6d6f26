using System;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Support.Design.Widget;
using Android.Widget;
using Solnedor.And.Common;
using Solnedor.And.DF719.AppHelper;

namespace Solnedor.And.DF719
{
    /// <summary>
    /// The search screen: the selected detector set, which opens the Detectors screen.
    /// </summary>
    [Activity(Label = "Search")]
    public class SearchActivity : DFAppCompatActivity
    {
        public AppHelperAnd AppHelper;
        public TextView txtDetectorSetName;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.activity_search);
            AppHelper = ((MainApplication)Application).AppHelper;

            txtDetectorSetName = FindViewById<TextView>(Resource.Id.txtDetectorSetName);
            txtDetectorSetName.Text = AppHelper.GetSelectedSetName();
            txtDetectorSetName.Click += (s, e) => StartActivity(new Intent(this, typeof(DetectorsActivity)));

            FindViewById<FloatingActionButton>(Resource.Id.fabBack).Click += (s, e) => DoBackClick();
            BackIntentDefaultType = typeof(MainActivity);
        }
    }
}
