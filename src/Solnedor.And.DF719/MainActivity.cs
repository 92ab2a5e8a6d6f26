using System;
using System.Collections.Generic;
using System.Linq;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Support.Design.Widget;
using Android.Widget;
using Solnedor.And.CL.Telnet;
using Solnedor.And.Common;
using Solnedor.And.DF719.AppHelper;
using Solnedor.NS.AppFinder;
using Solnedor.NS.DF719.AppHelper;
using Solnedor.NS.NDE;

namespace Solnedor.And.DF719
{
    /// <summary>
    /// The start screen: the saved instances, the current telnet connections, the saved devices or
    /// the open devices, switched by its buttons; the menu opens the other screens.
    /// </summary>
    [Activity(Label = "DF719", MainLauncher = true)]
    public class MainActivity : DFAppCompatActivity
    {
        public AppHelperAnd AppHelper;
        public DF719MainPageShowState ShowState = DF719MainPageShowState.Saved;
        public TextView textHeader;
        public ListView listView1;
        public List<DFCurrentConnectionItem> CurrentConnections = new List<DFCurrentConnectionItem>();

        private const string MenuSearch = "Search";
        private const string MenuConnectionInfo = "Connection info";
        private const string MenuAbout = "About";

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.activity_main);
            AppHelper = ((MainApplication)Application).AppHelper;

            textHeader = FindViewById<TextView>(Resource.Id.textHeader);
            listView1 = FindViewById<ListView>(Resource.Id.listView1);
            FindViewById<FloatingActionButton>(Resource.Id.fabSaved).Click += (s, e) => Show(DF719MainPageShowState.Saved);
            FindViewById<FloatingActionButton>(Resource.Id.fabCurrent).Click += (s, e) => Show(DF719MainPageShowState.Current);
            FindViewById<FloatingActionButton>(Resource.Id.fabSavedDevices).Click += (s, e) => Show(DF719MainPageShowState.SavedDevices);
            FindViewById<FloatingActionButton>(Resource.Id.fabCurrentDevices).Click += (s, e) => Show(DF719MainPageShowState.CurrentDevices);

            FloatingActionButton fabMenu = FindViewById<FloatingActionButton>(Resource.Id.fabMenu);
            fabMenu.Click += (s, e) =>
            {
                new DFPopoverMenu().ShowMenu(new List<string> { MenuSearch, MenuConnectionInfo, MenuAbout }, fabMenu, MenuSelected, this, Resource.Id.rootView);
            };

            listView1.ItemClick += (s, e) =>
            {
                DFTelnetSessions vl_sessions = ((MainApplication)Application).telnetSessions;
                if (ShowState == DF719MainPageShowState.Saved)
                {
                    DFSavedInstance vl_inst = AppHelper.SavedInstances[e.Position];
                    DFDetectorInfo vl_det = vl_inst.DetectorInfos.First();
                    TelnetSessionActivity.Open(this, vl_sessions.GetSession(vl_inst.AddressStr, vl_det.Port, vl_det.Type, vl_det.App));
                }
                if (ShowState == DF719MainPageShowState.Current) TelnetSessionActivity.Open(this, CurrentConnections[e.Position].Sessions.First());
                if (ShowState == DF719MainPageShowState.SavedDevices) DeviceActivity.Open(this, AppHelper, AppHelper.SavedDevices[e.Position]);
                if (ShowState == DF719MainPageShowState.CurrentDevices) DeviceActivity.Open(this, AppHelper, AppHelper.OpenDevices[e.Position]);
            };

            // The current list follows the sessions as they are opened.
            ((MainApplication)Application).telnetSessions.collection.CollectionChanged += (s, e) =>
            {
                if (ShowState == DF719MainPageShowState.Current) Show(ShowState);
            };
            BackIntentDefaultType = typeof(MainActivity);
            Show(ShowState);
        }

        private void MenuSelected(string inValue)
        {
            Type vl_type = inValue == MenuSearch ? typeof(SearchActivity) : inValue == MenuConnectionInfo ? typeof(ConnectionInfoActivity) : typeof(AboutActivity);
            StartActivity(new Intent(this, vl_type));
        }

        public void Show(DF719MainPageShowState inState)
        {
            ShowState = inState;
            MainApplication vl_app = (MainApplication)Application;
            switch (inState)
            {
                case DF719MainPageShowState.Saved:
                    textHeader.Text = "Saved";
                    listView1.Adapter = new ListViewAdapter_SavedInstances(this, AppHelper.SavedInstances, AppHelper);
                    break;
                case DF719MainPageShowState.Current:
                    textHeader.Text = "Current";
                    CurrentConnections = vl_app.telnetSessions.collection.GroupBy(aaa => aaa.RemoteAddress)
                        .Select(ggg => new DFCurrentConnectionItem() { Address = ggg.Key, Sessions = ggg.ToList() }).ToList();
                    listView1.Adapter = new ListViewAdapter_CurrentConnections(this, CurrentConnections, AppHelper);
                    break;
                case DF719MainPageShowState.SavedDevices:
                    textHeader.Text = "Saved devices";
                    listView1.Adapter = new ListViewAdapter_SavedDevices(this, AppHelper.SavedDevices, AppHelper);
                    break;
                case DF719MainPageShowState.CurrentDevices:
                    textHeader.Text = "Current devices";
                    listView1.Adapter = new ListViewAdapter_CurrentDevices(this, AppHelper.OpenDevices, AppHelper);
                    break;
            }
        }
    }
}
