using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Util;
using System.Threading;

namespace StandplassKlokke
{
	[Activity(Label = "@string/page_settings", Icon = "@drawable/icon", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
	public class SettingsActivity : Activity
	{
		/// <summary>
		/// Set by a UI post that the loader thread queues after every list fill. The selection and
		/// toggle handlers check it so that setting up the screen does not write back to Global or
		/// play sounds.
		/// </summary>
		bool listLoaded;

		/// <summary>
		/// On create
		/// </summary>
		/// <param name="bundle">Bundle</param>
		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);

			// When the trial event fires, the program spinner is reset to the stored index and the
			// trial screen opens.
			Global.TrialVersionEvent += Global_TrialVersionEvent;

			// Set our view from the "Settings" layout resource
			SetContentView(Resource.Layout.Settings);

			listLoaded = false;

			/// Restore sound effects
			ToggleButton tglSoundEffect = FindViewById<ToggleButton>(Resource.Id.tglSoundEffect);
			// The stored value is set before CheckedChange is attached, so restoring it does not
			// raise the handler.
			tglSoundEffect.Checked = Global.SoundEffects;
			tglSoundEffect.CheckedChange += tglSoundEffect_CheckedChange;

			/// Load list
			loadLists();
		}

		/// <summary>
		/// On back pressed
		/// </summary>
		public override void OnBackPressed()
		{
			// Starts MainActivity as a new activity. Because base is not called, this activity is
			// not finished.
			Intent intent = new Intent(this, typeof(MainActivity));
			StartActivity(intent);
		}

		/// <summary>
		/// Trial version event
		/// </summary>
		/// <param name="sender">sender</param>
		/// <param name="e">Event args</param>
		void Global_TrialVersionEvent(object sender, EventArgs e)
		{
			setProgramList();
			Intent intent = new Intent(this, typeof(FreeVersionActivity));
			StartActivity(intent);
		}

		
		/// <summary>
		/// Load lists
		/// </summary>
		void loadLists()
		{
			// The lists are built on a background thread. Every view change is posted back with
			// RunOnUiThread.
			Thread thread = new Thread(loadListsThread);
			thread.Start();
		}

		/// <summary>
		/// Load lists thread
		/// </summary>
		void loadListsThread()
		{
			// LoadList
			loadProgramList();
			loadWav1List();
			loadWav2List();
			loadWav3List();

			// Lets the handlers act from here on. Posted after the list fills, so it is set only
			// once their queued UI posts have run.
			RunOnUiThread(() => listLoaded = true);
		}

		/// <summary>
		/// Load program list
		/// </summary>
		void loadProgramList()
		{
			// Get list
			Spinner list = FindViewById<Spinner>(Resource.Id.lstProgram);

			// Attach the event
			list.ItemSelected += (object sender, Spinner.ItemSelectedEventArgs e) => { lstProgram_ItemSelected(); };

			// Get ArrayAdapter
			ArrayAdapter<string> adapter = new ArrayAdapter<string>(this, Android.Resource.Layout.SimpleSpinnerItem);
			// Posted to the UI thread, because this method runs on the loader thread.
			RunOnUiThread(() => list.Adapter = adapter);

			// Add values
			foreach (NSFProgram item in Global.ProgramList) {
				// Each Add is posted separately. The posts run in order, so items keep the
				// Global.ProgramList order.
				RunOnUiThread(() => adapter.Add(item.Name));
			}

			// Queued after all the Adds, so the stored index already exists in the adapter when it
			// is selected.
			RunOnUiThread(() => setProgramList());
		}

		/// <summary>
		/// Set program list
		/// </summary>
		void setProgramList()
		{
			Spinner list = FindViewById<Spinner>(Resource.Id.lstProgram);
			// Global.ProgramIdx must be within the number of entries in Global.ProgramList.
			list.SetSelection(Global.ProgramIdx);
		}

		/// <summary>
		/// Load Wav1 list
		/// </summary>
		void loadWav1List()
		{
			// Get list
			Spinner list = FindViewById<Spinner>(Resource.Id.lstWav1);

			// Attach the event
			list.ItemSelected += (object sender, Spinner.ItemSelectedEventArgs e) => { lstWav1_ItemSelected(); };

			// Get ArrayAdapter
			ArrayAdapter<string> adapter = new ArrayAdapter<string>(this, Android.Resource.Layout.SimpleSpinnerItem);
			// Wav1, Wav2 and Wav3 share the same Global.WavList entries. Their indexes refer to
			// the same positions.
			RunOnUiThread(() => list.Adapter = adapter);

			// Add values
			foreach (WavListItem item in Global.WavList) {
				RunOnUiThread(() => adapter.Add(item.Caption));
			}

			// Queued after the Adds, so Global.Wav1Idx is selected only once its item exists.
			RunOnUiThread(() => setWav1List());
		}

		/// <summary>
		/// Set Wav1 list
		/// </summary>
		void setWav1List()
		{
			Spinner list = FindViewById<Spinner>(Resource.Id.lstWav1);
			list.SetSelection(Global.Wav1Idx);
		}

		/// <summary>
		/// Load Wav2 list
		/// </summary>
		void loadWav2List()
		{
			// Get list
			Spinner list = FindViewById<Spinner>(Resource.Id.lstWav2);

			// Attach the event
			list.ItemSelected += (object sender, Spinner.ItemSelectedEventArgs e) => { lstWav2_ItemSelected(); };

			// Get ArrayAdapter
			ArrayAdapter<string> adapter = new ArrayAdapter<string>(this, Android.Resource.Layout.SimpleSpinnerItem);
			RunOnUiThread(() => list.Adapter = adapter);

			// Add values
			foreach (WavListItem item in Global.WavList) {
				RunOnUiThread(() => adapter.Add(item.Caption));
			}

			RunOnUiThread(() => setWav2List());
		}

		/// <summary>
		/// Set Wav2 list
		/// </summary>
		void setWav2List()
		{
			Spinner list = FindViewById<Spinner>(Resource.Id.lstWav2);
			list.SetSelection(Global.Wav2Idx);
		}

		/// <summary>
		/// Load Wav3 list
		/// </summary>
		void loadWav3List()
		{
			// Get list
			Spinner list = FindViewById<Spinner>(Resource.Id.lstWav3);

			// Attach the event
			list.ItemSelected += (object sender, Spinner.ItemSelectedEventArgs e) => { lstWav3_ItemSelected(); };

			// Get ArrayAdapter
			ArrayAdapter<string> adapter = new ArrayAdapter<string>(this, Android.Resource.Layout.SimpleSpinnerItem);
			RunOnUiThread(() => list.Adapter = adapter);

			// Add values
			foreach (WavListItem item in Global.WavList) {
				RunOnUiThread(() => adapter.Add(item.Caption));
			}

			RunOnUiThread(() => setWav3List());
		}

		/// <summary>
		/// Set Wav3 list
		/// </summary>
		void setWav3List()
		{
			Spinner list = FindViewById<Spinner>(Resource.Id.lstWav3);
			list.SetSelection(Global.Wav3Idx);
		}

		/// <summary>
		/// On sound effects checked change
		/// </summary>
		/// <param name="sender">Sender</param>
		/// <param name="e">Event args</param>
		private void tglSoundEffect_CheckedChange(object sender, Android.Widget.CompoundButton.CheckedChangeEventArgs e)
		{
			// Changes made before the lists are loaded are not stored.
			if (listLoaded)
				Global.SoundEffects = e.IsChecked;			
		}

		/// <summary>
		/// On List ItemSelected
		/// </summary>
		void lstProgram_ItemSelected()
		{
			// Get list
			Spinner list = FindViewById<Spinner>(Resource.Id.lstProgram);

			// Set program index
			if (list.SelectedItemPosition != Global.ProgramIdx)
				Global.ProgramIdx = list.SelectedItemPosition;
		}

		/// <summary>
		/// On List ItemSelected
		/// </summary>
		void lstWav1_ItemSelected()
		{
			// Ignores the selection events raised while the adapter is filled and the stored index
			// is restored, so opening the screen plays no sound.
			if (listLoaded)
			{
				// Get list
				Spinner list = FindViewById<Spinner>(Resource.Id.lstWav1);

				// Set wav index
				if (list.SelectedItemPosition != Global.Wav1Idx)
				{
					Global.Wav1Idx = list.SelectedItemPosition;
					// The preview plays only when the index actually changes. Reselecting the
					// current sound is silent.
					Global.Wav1.Play();
				}
			}
		}

		/// <summary>
		/// On List ItemSelected
		/// </summary>
		void lstWav2_ItemSelected()
		{
			if (listLoaded)
			{
				// Get list
				Spinner list = FindViewById<Spinner>(Resource.Id.lstWav2);

				// Set wav index
				if (list.SelectedItemPosition != Global.Wav2Idx)
				{
					Global.Wav2Idx = list.SelectedItemPosition;
					// Same rule as Wav1: the store is updated and the preview plays only on a real
					// change.
					Global.Wav2.Play();
				}
			}
		}

		/// <summary>
		/// On List ItemSelected
		/// </summary>
		void lstWav3_ItemSelected()
		{
			if (listLoaded)
			{
				// Get list
				Spinner list = FindViewById<Spinner>(Resource.Id.lstWav3);

				// Set wav index
				if (list.SelectedItemPosition != Global.Wav3Idx)
				{
					Global.Wav3Idx = list.SelectedItemPosition;
					// Same rule as Wav1: the store is updated and the preview plays only on a real
					// change.
					Global.Wav3.Play();
				}
			}
		}
	}
}
