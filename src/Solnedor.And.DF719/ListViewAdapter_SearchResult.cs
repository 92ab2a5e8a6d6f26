/*
 * Supplies the rows of an Android list of search results, one row per DFSearchResultItem, with
 * GetView binding each item's title, result text, a description, a MAC vendor line and status
 * icons into a recycled or newly inflated row. The item list and the telnet session collection are
 * held by reference, so changes made by their owner appear the next time rows are drawn. Icon
 * visibility comes from the telnet sessions, an optional address-lookup callback and the helper's
 * open and saved device lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Views;
using Android.Widget;
using Android.Content.Res;
using Android.Util;
using Solnedor.Prt.Snmp;
using Solnedor.NS.AppFinder;
using Solnedor.NS.DF719.AppHelper;
using Solnedor.Prt.Common;
using Android.Graphics;
using Android.Provider;
using Solnedor.Prt.NetTools;
using Solnedor.NS.Storage;
using Android.Support.V4.Content;
using Solnedor.And.CL.Telnet;
using System.Net.Sockets;

namespace Solnedor.And.DF719
{
	public class ListViewAdapter_SearchResult: BaseAdapter {

		private AppHelper.AppHelperAnd AppHelper;

		Activity _activity;
		public List<DFSearchResultItem> _items;
		public DFTelnetSessions telnetSessions;
		/// <summary>
		/// Captured once in the constructor; the width check in GetView compares this width and
		/// height to choose the panel size.
		/// </summary>
		private DisplayMetrics _dm;

		public ListViewAdapter_SearchResult (
			Activity activity, 
			List<DFSearchResultItem> items, 
			AppHelper.AppHelperAnd inAppHelper,
			DFTelnetSessions inTelnetSessions
		)
		{
			_activity = activity;
			_items = items;
			this.AppHelper = inAppHelper;
			this.telnetSessions = inTelnetSessions;
			_dm = _activity.ApplicationContext.Resources.DisplayMetrics;
		}

		public override int Count {
			get { return _items.Count ();  }
		}

		public override Java.Lang.Object GetItem (int position)
		{
			return null;
		}

		public override long GetItemId (int position)
		{
			// The id is the hash of the title, so two items with the same title get the same id.
			return _items[position].Title.GetHashCode ();
		}



        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            // A recycled row still shows the previous item's text and icons, which is why every
            // text field and icon is reset below before this item's values are applied.
            var view = convertView ?? _activity.LayoutInflater.Inflate(Resource.Layout.ListViewRow_SearchResult, parent, false);

            try
            {
                TextView l_tv_caption = view.FindViewById<TextView>(Resource.Id.list_sr_title); //result title
                TextView l_tv_results = view.FindViewById<TextView>(Resource.Id.list_sr_resultlist);//result text
                TextView l_tv_descr = view.FindViewById<TextView>(Resource.Id.list_sr_description);//additional - green text
                TextView l_tv_macvendor = view.FindViewById<TextView>(Resource.Id.list_sr_macvendor);//vendor for the mac

                //default state for TextViews
                l_tv_caption.Text = "";
                l_tv_results.Text = "";
                l_tv_descr.Text = "";
                l_tv_macvendor.Visibility = ViewStates.Gone;

                var imgs_saved_open = view.FindViewById<ImageView>(Resource.Id.list_sr_img_saved_open);
                imgs_saved_open.Visibility = ViewStates.Gone;

                var imgs_star_white = view.FindViewById<ImageView>(Resource.Id.list_sr_img_star_white);
                imgs_star_white.Visibility = ViewStates.Gone;

                var imgs_star_yellow = view.FindViewById<ImageView>(Resource.Id.list_sr_img_star_yellow);
                imgs_star_yellow.Visibility = ViewStates.Gone;

                var imgs_star_yellow_old = view.FindViewById<ImageView>(Resource.Id.list_sr_img_star_yellow_old);
                imgs_star_yellow_old.Visibility = ViewStates.Gone;

                var l_ll_tnw = view.FindViewById<LinearLayout>(Resource.Id.list_sr_tnw);
                l_ll_tnw = view.FindViewById<LinearLayout>(Resource.Id.list_sr_tnw);

                var tr = _items[position];

                l_tv_caption.Text = tr.Title;
                l_tv_results.Text = AppHelper.GetResultListAsString(tr.Results);

                // Wider than 1.2 times the height counts as landscape: at 1920x1080, 1920 > 1296
                // gives 250 scaled units, so 500 px at ScaledDensity 2; at 1080x1920 it gives 150
                // units, so 300 px.
                if (_dm.WidthPixels > _dm.HeightPixels * 1.2)
                    l_ll_tnw.LayoutParameters.Width = (int)(250.0f * _dm.ScaledDensity);
                else
                    l_ll_tnw.LayoutParameters.Width = (int)(150.0f * _dm.ScaledDensity);

                // Only objects whose exact type is SnmpSendResult match, since GetType is compared
                // rather than tested with is; the first one's first variable binding value becomes
                // the description and the loop stops.
                foreach (var dinfo in (tr.Results.Select(e => e.ResultObject)).Where((e => e != null)))
                {
                    if (dinfo.GetType() == typeof(SnmpSendResult))
                    {
                        l_tv_descr.Text = ((SnmpSendResult)dinfo).VarBindList[0].Value;
                        break;
                    }
                }


                if (tr.ArpMAC != "")
                {
                    l_tv_macvendor.Text = tr.MacVendor;
                    l_tv_macvendor.Visibility = ViewStates.Visible;
                }
                // Description fallback order: SNMP value, then MAC vendor when a MAC is known,
                // then reverse DNS cut by GetStringLtdLen to 16, then the item's own Description.
                if (l_tv_descr.Text == "")
                    if (tr.ArpMAC != "")
                        l_tv_descr.Text = tr.MacVendor;
                if (l_tv_descr.Text == "")
                    if (tr.RevDNS != "")
                        l_tv_descr.Text = DFHelperPRT.GetStringLtdLen(tr.RevDNS, 16);
                if (l_tv_descr.Text == "")
                    l_tv_descr.Text = tr.Description;


                // The session icon stays hidden when telnetSessions is null or no session targets
                // this title; it turns red if any matching session is connected, blue otherwise.
                var adhl = telnetSessions?.collection.Where(aaa => aaa.RemoteAddress == tr.Title);
                if (adhl != null && adhl.Count() > 0)
                    if (adhl.Where(bbb => bbb.connected == true ).Count() > 0)
                    {
                        imgs_saved_open.Visibility = ViewStates.Visible;
                        imgs_saved_open.SetColorFilter(new Color(ContextCompat.GetColor(_activity.BaseContext, Resource.Color.SolneDorRed)));
                    }
                    else
                    {
                        imgs_saved_open.Visibility = ViewStates.Visible;
                        imgs_saved_open.SetColorFilter(new Color(ContextCompat.GetColor(_activity.BaseContext, Resource.Color.SolneDorBlue)));
                    }

                //check to see if this is an active socket
                bool addressFound = false;
                // The white star needs both a session object and an assigned callback; without
                // either, addressFound stays false.
                if (telnetSessions != null)
                        if (telnetSessions.OnGetAddressExistsAssigned)
                            addressFound = telnetSessions.OnGetAddressExistsExec(tr.Title);

                if (addressFound)
                {
                    imgs_star_white.Visibility = ViewStates.Visible;
                }

                // The two yellow stars are checked separately against the open and saved device
                // lists, so a row can show both.
                if (AppHelper.SavedDevicesAddressExists(AppHelper.OpenDevices, tr.Title))
                    imgs_star_yellow.Visibility = ViewStates.Visible;

                if (AppHelper.SavedDevicesAddressExists(AppHelper.SavedDevices, tr.Title))
                    imgs_star_yellow_old.Visibility = ViewStates.Visible;


                return view;

            }
            catch (Exception)
            {
                // Any exception returns the row as far as it was filled before the failure.
                return view;
            }

        }


    }
}
