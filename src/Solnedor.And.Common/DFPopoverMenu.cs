/*
 * Shows a list of strings in a popup anchored below a view, with a Cancel button. Tapping a row
 * passes that item's text to the callback and closes the popup; Cancel only closes it, and
 * dismissal raises OnDismiss. The popup height grows with the item count.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using App = Android.App.Application;
using Android.Util;
using Android.Graphics;

namespace Solnedor.And.Common
{
    //
    // Окно со списком
    //
    public class DFPopoverMenu
    {
		public DFRowSelectedCallback ItemSelectedCallback;
		/// <summary>
		/// Width in density-independent units, scaled by Density and a partly font-scaled factor
		/// before use.
		/// </summary>
		public float PrefWidth { get; } = 220;
		TextView txtCancel;
		PopupWindow menu1;
		public event DFOnDismissHandler OnDismiss;

		public void ShowMenu(List<string> inItems,
								  View inAnchor,
								  DFRowSelectedCallback inItemSelectedCallback,
								  Activity inParentActivity,
								  int inRootViewID)
		{
			try
			{
				ItemSelectedCallback = inItemSelectedCallback;
				
				LayoutInflater inflater = inParentActivity.LayoutInflater;
                var popupView = inflater.Inflate(Resource.Layout.DFPopoverMenu_Layout, (ViewGroup)inParentActivity.FindViewById(inRootViewID), false);
				ListView vl_listView1 = popupView.FindViewById<ListView>(Resource.Id.listView1);
				// The callback receives the adapter item's ToString before the popup is dismissed.
				vl_listView1.ItemClick += (object sender, AdapterView.ItemClickEventArgs e) =>
				{
					// Не совсем строки могут быть
					if(ItemSelectedCallback != null) ItemSelectedCallback(vl_listView1.Adapter.GetItem(e.Position).ToString());
					menu1.Dismiss();
				};
				
				txtCancel = popupView.FindViewById<TextView>(Resource.Id.txtCancel); 
				txtCancel.Click += (object e, EventArgs a) =>
            	{
					txtCancel.SetTextColor(Color.Silver);
					menu1.Dismiss();
                };
				
				var vl_Adapter = new ArrayAdapter<string>(inParentActivity, Android.Resource.Layout.SimpleListItem1, inItems);
				vl_listView1.Adapter = vl_Adapter;
				vl_Adapter.NotifyDataSetChanged();
				
                DisplayMetrics displayMetrics = inParentActivity.ApplicationContext.Resources.DisplayMetrics;
                float fontScale = displayMetrics.ScaledDensity / displayMetrics.Density; // Height
                fontScale -= 1;                                      // Height
                fontScale = (fontScale / 100.0f) * 20;                 // Height
                fontScale = fontScale + 1;   						// Height
                // Each row counts as 48 dp, plus one and a half rows for the rest; the extra font
                // scale is divided by 100 and multiplied by 20. With 3 items, Density 2 and no
                // font scaling: 2*48*4.5 = 432 px.
                float h = displayMetrics.Density * 48 * ((float)inItems.Count + 1.5f) * fontScale;// Height

				// ограничения по ширине списка
				float fontScale1 = displayMetrics.ScaledDensity / displayMetrics.Density; // Width
				fontScale1 -= 1;                                    // Width
				fontScale1 = (fontScale1 / 100.0f) * 50;                // Width
				fontScale1 = fontScale1 + 1;                            // Width
				// Same scheme with 50; with Density 2 and no font scaling the width is 220*2 = 440
				// px.
				float w = (PrefWidth * displayMetrics.Density * fontScale1);   // Width

				menu1 = new Android.Widget.PopupWindow(popupView, (Int32)Math.Round(w, 0), (Int32)Math.Round(h, 0), true);
				menu1.DismissEvent += (object e, EventArgs a) =>
				{
					if(OnDismiss != null)OnDismiss();
				};
				// Drops below the anchor, left-aligned to it, with no offset.
				menu1.ShowAsDropDown(inAnchor, 0, 0, GravityFlags.Left);
		
				}
				catch (Exception)
				{
					
				}			
		}
    }
}
