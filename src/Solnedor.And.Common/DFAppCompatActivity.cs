/*
 * Tracks activity types on a list shared through the DFApplication object and drives back
 * navigation from it: OnCreate appends each activity's type, OnBackPressed delegates to
 * DoBackClick once more than one type is recorded, and DoBackClick pops the current type and
 * restarts the previous one with ClearTop.
 */
using Android.App;
using Android.Content.PM;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.OS;
using Android.Support.V7.App;
using Android.Content;
using System;
using System.Linq;

namespace Solnedor.And.Common
{
    //
	// Скелет активити
    //
    public class DFAppCompatActivity : AppCompatActivity
    {
        /// <summary>
        /// Activity started by DoBackClick when the current type is not the last one on the shared
        /// list.
        /// </summary>
        public virtual Type BackIntentDefaultType { get; set; }
        
		protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			((DFApplication)this.Application).BackIntentTypes.Add(this.GetType());
		}


		public virtual void Cleanup()
		{
		}

		
		public virtual void DoBackClick()
		{
			try
			{
				var ll_App = (DFApplication)this.Application;
				if(ll_App.BackIntentTypes.LastOrDefault() != null && ll_App.BackIntentTypes.LastOrDefault() == this.GetType())
				{
					// For example, [Main, Edit] while in Edit becomes [Main], and Main is then
					// started.
					ll_App.BackIntentTypes.RemoveAt(ll_App.BackIntentTypes.Count()-1);
					Intent ll_Intent = new Intent(this, ll_App.BackIntentTypes.LastOrDefault());
					ll_Intent.AddFlags(ActivityFlags.ClearTop);
					this.StartActivity(ll_Intent);
				}
				else
				{
					var ll_Intent = new Intent(this, this.BackIntentDefaultType);
					ll_Intent.AddFlags(ActivityFlags.ClearTop);
					this.StartActivity(ll_Intent);
				}

			}
			catch (Exception)
			{
				
			}
		}

		public override void OnBackPressed()
		{
			var ll_App = (DFApplication)this.Application;
			if(ll_App.BackIntentTypes.Count() > 1)DoBackClick();
			else base.OnBackPressed();			
		}

	}

}
