/*
 * Fills the About screen with the package's version name plus fixed author and contact text. When
 * Global.FreeVersion is set, it also shows a free-edition label and reveals a buy button that
 * opens a store page.
 */
using System;
using System.Linq;
using System.Text;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Util;

namespace StandplassKlokke
{
	[Activity (Label = "@string/page_about", Icon = "@drawable/icon")]
	public class AboutActivity : Activity
	{
		/// <summary>
		/// On create
		/// </summary>
		/// <param name="bundle">Bundle</param>
		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);

			// Set our view from the "About" layout resource
			SetContentView(Resource.Layout.About);

			// Get version
			String strVersion = this.PackageManager.GetPackageInfo(this.PackageName, 0).VersionName;

			// Free version
			if (Global.FreeVersion)
			{
				Context context = Global.myContext;

				Android.Content.Res.Resources resources = context.Resources;

				TextView free = FindViewById<TextView>(Resource.Id.lblFree);
				// The label shows the page_main text, then the banner_test text in parentheses on
				// the next line.
				free.Text = String.Format("{0}\r\n({1})",resources.GetText(Resource.String.page_main), resources.GetString(Resource.String.banner_test));

				Button buyButton = FindViewById<Button>(Resource.Id.btnBuy);
				// This is the only place the button is made visible, so outside the free version
				// it keeps the layout's own visibility.
				buyButton.Visibility = ViewStates.Visible;
				buyButton.Click += (object sender, EventArgs e) =>
				{
					// A market: link needs a store app on the device that can handle it for
					// StartActivity to succeed.
					Android.Net.Uri uri = Android.Net.Uri.Parse("market://details?id=rangetimer_pro.rangetimer_pro");
					Intent buyIntent = new Intent(Intent.ActionView, uri);
					StartActivity(buyIntent);
				};
			}

			// Author
			TextView author = FindViewById<TextView>(Resource.Id.lstDevAuthor);
			author.Text = "Alex Sample";

			TextView version = FindViewById<TextView>(Resource.Id.lstAppVersion);
			// If VersionName is null, formatting it yields an empty string rather than an
			// exception.
			version.Text = String.Format("{0}", strVersion);

			TextView email = FindViewById<TextView>(Resource.Id.lstDevEmail);
			email.Text = "alex@sample.example";
		}

		/// <summary>
		/// On destroy
		/// </summary>
		protected override void OnDestroy()
		{
			base.OnDestroy();
		}
	}
}
