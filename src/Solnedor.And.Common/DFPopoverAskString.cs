/*
 * Shows a popup with a header, a message, an editable value and OK/Cancel buttons, anchored below
 * a view. ShowAskString inflates the layout, wires the buttons and the text watcher, sizes the
 * window from display metrics and shows it. The validation and change events fill the error line.
 * OK passes the text to the callback only when validation returns an empty string. Closing the
 * window raises OnDismiss.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using Android.Graphics.Drawables;
using App = Android.App.Application;
using Android.Text.Format;
using Android.Util;
using Android.Graphics;
using Android.Support.V7.App;
using Android.Text;

namespace Solnedor.And.Common
{
    //
    // Окно с выбором строки
    //
    public class DFPopoverAskString
    {
		public DFValueSelectedCallback ValueSelectedCallback;
		/// <summary>
		/// Base size in density-independent units, multiplied by Density and a slightly font-scaled
		/// factor in ShowAskString.
		/// </summary>
		public float PrefWidth { get; } = 300;
		public float PrefHeight { get; } = 240;
		TextView txtHeader;	
		TextView txtText; 	
		TextView txtError;	
		TextView txtCancel;
		TextView txtOK;
		EditText txtValue;
        
		PopupWindow menu1;
		
		
		public event DFOnDismissHandler OnDismiss;
		public event DFOnValueValidateHandler OnValueValidate;
		public event DFOnValueValidateHandler OnValueChanged;
		
		
		public void ShowAskString(string inHeader,
		                          string inText,
                                  string inDefValue,
								  View inAnchor,
                                  DFValueSelectedCallback inValueSelectedCallback,
                                  Activity inParentActivity,
								  int inRootViewID)
		{
			try
			{
				ValueSelectedCallback = inValueSelectedCallback;
				
				LayoutInflater inflater = inParentActivity.LayoutInflater;
                var popupView = inflater.Inflate(Resource.Layout.DFPopoverAskString_Layout, (ViewGroup)inParentActivity.FindViewById(inRootViewID), false);
				
				txtHeader = popupView.FindViewById<TextView>(Resource.Id.txtHeader); 
				txtHeader.Text = inHeader;
				
				txtText = popupView.FindViewById<TextView>(Resource.Id.txtText); 
				txtText.Text = inText;
				
				txtValue = popupView.FindViewById<EditText>(Resource.Id.txtValue); 
				txtValue.Text = inDefValue;
                // Attached after the default text is set, so filling it in does not trigger
                // OnValueChanged.
                txtValue.TextChanged += TxtValue_TextChanged;
				
				txtError = popupView.FindViewById<TextView>(Resource.Id.txtError); 
				txtError.Text = "";
				
				
				txtCancel = popupView.FindViewById<TextView>(Resource.Id.txtCancel); 
				txtCancel.Click += (object e, EventArgs a) =>
            	{
					txtCancel.SetTextColor(Color.Silver);
					menu1.Dismiss();
                };
				
				txtOK = popupView.FindViewById<TextView>(Resource.Id.txtOK); 
				txtOK.Click += (object e, EventArgs a) =>
            	{					
					// A validator returning any non-empty string blocks OK; it is invoked again
					// below to get the message shown in red.
					if(OnValueValidate != null && OnValueValidate(txtValue.Text) != "")
					{
						txtError.SetTextColor(Color.Red);
						txtError.Text = OnValueValidate(txtValue.Text);
						return;
					}
					if (inValueSelectedCallback != null) inValueSelectedCallback(txtValue.Text);
					menu1.Dismiss();
                };
				
				
                DisplayMetrics displayMetrics = inParentActivity.ApplicationContext.Resources.DisplayMetrics;

                // The extra font scale is divided by 100 and multiplied by 75:
                // ScaledDensity/Density of 1.3 gives 1 + 0.3/100*75 = 1.00225, so with Density 2
                // the height is 2*240*1.00225 ≈ 481 px.
                float fontScale = displayMetrics.ScaledDensity / displayMetrics.Density; // Height
                fontScale -= 1;                                      // Height
                fontScale = (fontScale / 100.0f) * 75;                 // Height
                fontScale = fontScale + 1;                           // Height
                float h = displayMetrics.Density * PrefHeight * fontScale;// Height

                // Same scheme with 40: 1 + 0.3/100*40 = 1.0012, giving a width of 300*2*1.0012 ≈
                // 601 px.
                float fontScale1 = displayMetrics.ScaledDensity / displayMetrics.Density; // Width
                fontScale1 -= 1;                                    // Width
                fontScale1 = (fontScale1 / 100.0f) * 40;                // Width
                fontScale1 = fontScale1 + 1;                            // Width
                float w = (PrefWidth * displayMetrics.Density * fontScale1);   // Width

                // The popup is focusable, so the EditText can take keyboard input.
                menu1 = new Android.Widget.PopupWindow(popupView, (Int32)Math.Round(w, 0), (Int32)Math.Round(h, 0), true);
                menu1.DismissEvent += (object e, EventArgs a) =>
                {
                    if(OnDismiss != null)OnDismiss();
                };
				menu1.ShowAsDropDown(inAnchor, 0, 0);
				// Places the cursor after the default text.
				txtValue.SetSelection(txtValue.Text.Length);    	
		
				}
				catch (Exception)
				{
					
				}
			
			
		}
				
		/// <summary>
		/// Every edit clears the error line; with a handler set, its returned text is shown in gray
		/// instead.
		/// </summary>
		private void TxtValue_TextChanged(object sender, Android.Text.TextChangedEventArgs e)
		{
			txtError.Text = "";
			if(OnValueChanged != null)
			{
				txtError.SetTextColor(Color.Gray);
				txtError.Text = OnValueChanged(txtValue.Text);
			}
		}
    }
}
