using System;
using System.Collections.ObjectModel;
using System.Linq;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Support.Design.Widget;
using Android.Support.V4.Content;
using Android.Views;
using Android.Widget;
using Solnedor.And.CL.Telnet;
using Solnedor.And.Common;

namespace Solnedor.And.DF719
{
    /// <summary>
    /// One telnet session: connect or disconnect, send a line, star the address, port and app.
    /// </summary>
    [Activity(Label = "Terminal")]
    public class TelnetSessionActivity : DFAppCompatActivity
    {
        public DFTelnetSession Session;
        public TextView textHeader;
        public TextView textStatus;
        public EditText editText1;
        public FloatingActionButton fabStar;

        /// <summary>
        /// Shows the session.
        /// </summary>
        public static void Open(Activity inFrom, DFTelnetSession inSession)
        {
            ((MainApplication)inFrom.Application).telnetSessions.Current = inSession;
            inFrom.StartActivity(new Intent(inFrom, typeof(TelnetSessionActivity)));
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.TelnetSession);
            Session = ((MainApplication)Application).telnetSessions.Current;

            textHeader = FindViewById<TextView>(Resource.Id.textHeader);
            textHeader.Text = Session.RemoteAddress + ":" + Session.RemotePort;
            textStatus = FindViewById<TextView>(Resource.Id.textStatus);
            editText1 = FindViewById<EditText>(Resource.Id.editText1);
            ListView listView1 = FindViewById<ListView>(Resource.Id.listView1);
            listView1.Adapter = new ListViewAdapter_TelnetMessages(this, Session.Messages);

            FindViewById<FloatingActionButton>(Resource.Id.fabConnect).Click += (s, e) =>
            {
                if (Session.connected) Session.Disconnect();
                else
                {
                    textStatus.Text = "Connecting";
                    Session.Connect();
                }
            };
            FindViewById<FloatingActionButton>(Resource.Id.fabSend).Click += (s, e) =>
            {
                Session.Send(editText1.Text);
                editText1.Text = "";
            };
            fabStar = FindViewById<FloatingActionButton>(Resource.Id.fabStar);
            fabStar.Click += (s, e) => Session.StarClick();
            FindViewById<FloatingActionButton>(Resource.Id.fabBack).Click += (s, e) => DoBackClick();

            Session.OnStateChanged += ShowState;
            ((MainApplication)Application).AppHelper.OnSavedInstancesChanged += ShowState;
            ShowState();
            BackIntentDefaultType = typeof(MainActivity);
        }

        private void ShowState()
        {
            textStatus.Text = Session.connected ? "Connected" : Session.LastError != "" ? "Error: " + Session.LastError : "Disconnected";
            fabStar.SetImageDrawable(ContextCompat.GetDrawable(BaseContext, Session.Starred ? Resource.Drawable.baseline_star_black_24 : Resource.Drawable.baseline_star_border_black_24));
        }
    }

    /// <summary>
    /// The received text of a session, a row per line.
    /// </summary>
    public class ListViewAdapter_TelnetMessages : BaseAdapter
    {
        private Activity _activity;
        public ObservableCollection<string> _items;

        public ListViewAdapter_TelnetMessages(Activity activity, ObservableCollection<string> items)
        {
            _activity = activity;
            _items = items;
        }

        public override int Count
        {
            get { return _items.Count; }
        }

        public override Java.Lang.Object GetItem(int position)
        {
            return null;
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View view = convertView ?? _activity.LayoutInflater.Inflate(Resource.Layout.lvi_TelnetMesage, parent, false);
            view.FindViewById<TextView>(Resource.Id.textView1).Text = _items[position];
            return view;
        }
    }
}
