using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using System;
using System.Linq;

namespace StandplassKlokke
{
	[Activity(Label = "@string/page_main")]
	public class FreeVersionActivity : Activity
	{
		/// <summary>
		/// On create
		/// </summary>
		/// <param name="bundle">Bundle</param>
		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);

			// Set our view from the "Free" layout resource
			SetContentView(Resource.Layout.Free);

			// Set button event
			Button tryButton = FindViewById<Button>(Resource.Id.btnTry);
			// Try starts a new SettingsActivity, so the user can keep using the settings.
			tryButton.Click += TryButton_Click;

			// Set button event
			Button buyButton = FindViewById<Button>(Resource.Id.btnBuy);
			// Buy opens the full version's store page through the market: scheme. This activity
			// stays open.
			buyButton.Click += (object sender, EventArgs e) =>
			{
				Android.Net.Uri uri = Android.Net.Uri.Parse("market://details?id=rangetimer_pro.rangetimer_pro");
				Intent buyIntent = new Intent(Intent.ActionView, uri);
				StartActivity(buyIntent);
			};
		}

		/// <summary>
		/// On try button click
		/// </summary>
		/// <param name="sender">Sender</param>
		/// <param name="e">Event args</param>
		private void TryButton_Click(object sender, EventArgs e)
		{
			Intent intent = new Intent(this, typeof(SettingsActivity));
			StartActivity(intent);
		}
	}
}
