#pragma warning disable 1591

namespace StandplassKlokke {
	
	
	/// <summary>
	///  This Class is created during compile time and made up of all resource Ids of the current Project
	/// </summary>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
	public partial class Resource {
		static Resource() {
			global::Android.Runtime.ResourceIdManager.UpdateIdValues();
		}
		
		public static void UpdateIdValues() {
		}
		
		public partial class Attribute {
			
			static Attribute() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Attribute() {
			}
		}
		
		public partial class Drawable {
			
			// aapt resource value: 0x7f020000
			public const int ic_about = 2130837504;
			
			// aapt resource value: 0x7f020001
			public const int ic_settings = 2130837505;
			
			// aapt resource value: 0x7f020002
			public const int icon = 2130837506;
			
			// aapt resource value: 0x7f020003
			public const int Speaker_small = 2130837507;
			
			static Drawable() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Drawable() {
			}
		}
		
		public partial class Id {
			
			// aapt resource value: 0x7f06001a
			public const int about = 2131099674;
			
			// aapt resource value: 0x7f060005
			public const int about_Auth = 2131099653;
			
			// aapt resource value: 0x7f060006
			public const int about_Auth_val = 2131099654;
			
			// aapt resource value: 0x7f060007
			public const int about_Mail = 2131099655;
			
			// aapt resource value: 0x7f060008
			public const int about_Mail_val = 2131099656;
			
			// aapt resource value: 0x7f060001
			public const int about_Name = 2131099649;
			
			// aapt resource value: 0x7f060002
			public const int about_Name_val = 2131099650;
			
			// aapt resource value: 0x7f060003
			public const int about_Version = 2131099651;
			
			// aapt resource value: 0x7f060004
			public const int about_Version_val = 2131099652;
			
			// aapt resource value: 0x7f060009
			public const int btnBuyPro = 2131099657;
			
			// aapt resource value: 0x7f06000c
			public const int btnDownLoad = 2131099660;
			
			// aapt resource value: 0x7f06000d
			public const int btnOk = 2131099661;
			
			// aapt resource value: 0x7f060012
			public const int btnStart = 2131099666;
			
			// aapt resource value: 0x7f06000e
			public const int imgSpeaker = 2131099662;
			
			// aapt resource value: 0x7f060014
			public const int lstProgram = 2131099668;
			
			// aapt resource value: 0x7f060016
			public const int lstWav1 = 2131099670;
			
			// aapt resource value: 0x7f060017
			public const int lstWav2 = 2131099671;
			
			// aapt resource value: 0x7f060018
			public const int lstWav3 = 2131099672;
			
			// aapt resource value: 0x7f060019
			public const int settings = 2131099673;
			
			// aapt resource value: 0x7f060011
			public const int space1 = 2131099665;
			
			// aapt resource value: 0x7f060013
			public const int space2 = 2131099667;
			
			// aapt resource value: 0x7f06000a
			public const int textTialTitle = 2131099658;
			
			// aapt resource value: 0x7f060015
			public const int tglSoundEffect = 2131099669;
			
			// aapt resource value: 0x7f060000
			public const int txtAbout = 2131099648;
			
			// aapt resource value: 0x7f060010
			public const int txtCount = 2131099664;
			
			// aapt resource value: 0x7f06000f
			public const int txtProgram = 2131099663;
			
			// aapt resource value: 0x7f06000b
			public const int txtTiralVersion = 2131099659;
			
			// aapt resource value: 0x7f06001b
			public const int btnBuy = 2131099675;
			
			// aapt resource value: 0x7f06001c
			public const int btnTry = 2131099676;
			
			// aapt resource value: 0x7f06001d
			public const int lblFree = 2131099677;
			
			// aapt resource value: 0x7f06001e
			public const int lstAppVersion = 2131099678;
			
			// aapt resource value: 0x7f06001f
			public const int lstDevAuthor = 2131099679;
			
			// aapt resource value: 0x7f060020
			public const int lstDevEmail = 2131099680;
			
			static Id() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Id() {
			}
		}
		
		public partial class Layout {
			
			// aapt resource value: 0x7f030000
			public const int About = 2130903040;
			
			// aapt resource value: 0x7f030001
			public const int FreeVersion = 2130903041;
			
			// aapt resource value: 0x7f030002
			public const int Main = 2130903042;
			
			// aapt resource value: 0x7f030003
			public const int Settings = 2130903043;
			
			// aapt resource value: 0x7f030004
			public const int Free = 2130903044;
			
			static Layout() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Layout() {
			}
		}
		
		public partial class Menu {
			
			// aapt resource value: 0x7f050000
			public const int options = 2131034112;
			
			static Menu() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Menu() {
			}
		}
		
		public partial class String {
			
			// aapt resource value: 0x7f040008
			public const int DownLoadPro = 2130968584;
			
			// aapt resource value: 0x7f040007
			public const int FreeVersionMessage = 2130968583;
			
			// aapt resource value: 0x7f040006
			public const int FreeVersionTitle = 2130968582;
			
			// aapt resource value: 0x7f040010
			public const int SoundEffects = 2130968592;
			
			// aapt resource value: 0x7f04000a
			public const int about = 2130968586;
			
			// aapt resource value: 0x7f04000d
			public const int about_Auth = 2130968589;
			
			// aapt resource value: 0x7f04000e
			public const int about_Mail = 2130968590;
			
			// aapt resource value: 0x7f04000b
			public const int about_Name = 2130968587;
			
			// aapt resource value: 0x7f04000c
			public const int about_Name_val = 2130968588;
			
			// aapt resource value: 0x7f04000f
			public const int about_Version = 2130968591;
			
			// aapt resource value: 0x7f040000
			public const int app_name = 2130968576;
			
			// aapt resource value: 0x7f040017
			public const int buttonOff = 2130968599;
			
			// aapt resource value: 0x7f040016
			public const int buttonOn = 2130968598;
			
			// aapt resource value: 0x7f040019
			public const int duell = 2130968601;
			
			// aapt resource value: 0x7f040001
			public const int language = 2130968577;
			
			// aapt resource value: 0x7f040004
			public const int page_about = 2130968580;
			
			// aapt resource value: 0x7f040002
			public const int page_main = 2130968578;
			
			// aapt resource value: 0x7f040003
			public const int page_settings = 2130968579;
			
			// aapt resource value: 0x7f040018
			public const int precison = 2130968600;
			
			// aapt resource value: 0x7f040005
			public const int program = 2130968581;
			
			// aapt resource value: 0x7f04001a
			public const int seconds = 2130968602;
			
			// aapt resource value: 0x7f040009
			public const int settings = 2130968585;
			
			// aapt resource value: 0x7f040014
			public const int start = 2130968596;
			
			// aapt resource value: 0x7f040015
			public const int stop = 2130968597;
			
			// aapt resource value: 0x7f04001e
			public const int w_CASHREG = 2130968606;
			
			// aapt resource value: 0x7f04001d
			public const int w_Gun_44Mag_11 = 2130968605;
			
			// aapt resource value: 0x7f040020
			public const int w_HAMMER = 2130968608;
			
			// aapt resource value: 0x7f040021
			public const int w_LASER = 2130968609;
			
			// aapt resource value: 0x7f040026
			public const int w_Video_Start = 2130968614;
			
			// aapt resource value: 0x7f040027
			public const int w_Video_Stop = 2130968615;
			
			// aapt resource value: 0x7f040028
			public const int w_WHOOSH = 2130968616;
			
			// aapt resource value: 0x7f040029
			public const int w_Windows_Hardware_Remove = 2130968617;
			
			// aapt resource value: 0x7f04002a
			public const int w_Windows_Notify = 2130968618;
			
			// aapt resource value: 0x7f04002b
			public const int w_Windows_Print_complete = 2130968619;
			
			// aapt resource value: 0x7f04002c
			public const int w_Windows_Unlock = 2130968620;
			
			// aapt resource value: 0x7f04001b
			public const int w_boxing_bell = 2130968603;
			
			// aapt resource value: 0x7f04001c
			public const int w_buzzer_x = 2130968604;
			
			// aapt resource value: 0x7f04001f
			public const int w_disconnect_x = 2130968607;
			
			// aapt resource value: 0x7f040022
			public const int w_peeeooop_x = 2130968610;
			
			// aapt resource value: 0x7f040023
			public const int w_tada = 2130968611;
			
			// aapt resource value: 0x7f040024
			public const int w_truck_horn = 2130968612;
			
			// aapt resource value: 0x7f040025
			public const int w_typewriter_click = 2130968613;
			
			// aapt resource value: 0x7f04002d
			public const int w_womp = 2130968621;
			
			// aapt resource value: 0x7f04002e
			public const int w_womp2 = 2130968622;
			
			// aapt resource value: 0x7f040012
			public const int wavIld = 2130968594;
			
			// aapt resource value: 0x7f040011
			public const int wavKlar = 2130968593;
			
			// aapt resource value: 0x7f040013
			public const int wavStopp = 2130968595;
			
			// aapt resource value: 0x7f04002f
			public const int banner_test = 2130968623;
			
			static String() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private String() {
			}
		}
	}
}
#pragma warning restore 1591
