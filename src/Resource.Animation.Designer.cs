#pragma warning disable 1591

namespace IXDETIX.XamarinForms.Droid {
	
	
	public partial class Resource {
		
		public Resource() {
		}
		
		public partial class Animation {
			
			// aapt resource value: 0x7f050000
			public const int abc_fade_in = 2131034112;
			
			// aapt resource value: 0x7f050001
			public const int abc_fade_out = 2131034113;
			
			// aapt resource value: 0x7f050002
			public const int abc_grow_fade_in_from_bottom = 2131034114;
			
			// aapt resource value: 0x7f050003
			public const int abc_popup_enter = 2131034115;
			
			// aapt resource value: 0x7f050004
			public const int abc_popup_exit = 2131034116;
			
			// aapt resource value: 0x7f050005
			public const int abc_shrink_fade_out_from_bottom = 2131034117;
			
			// aapt resource value: 0x7f050006
			public const int abc_slide_in_bottom = 2131034118;
			
			// aapt resource value: 0x7f050007
			public const int abc_slide_in_top = 2131034119;
			
			// aapt resource value: 0x7f050008
			public const int abc_slide_out_bottom = 2131034120;
			
			// aapt resource value: 0x7f050009
			public const int abc_slide_out_top = 2131034121;
			
			// aapt resource value: 0x7f05000a
			public const int alphaanimation = 2131034122;
			
			// aapt resource value: 0x7f05000b
			public const int design_bottom_sheet_slide_in = 2131034123;
			
			// aapt resource value: 0x7f05000c
			public const int design_bottom_sheet_slide_out = 2131034124;
			
			// aapt resource value: 0x7f05000d
			public const int design_snackbar_in = 2131034125;
			
			// aapt resource value: 0x7f05000e
			public const int design_snackbar_out = 2131034126;
			
			// aapt resource value: 0x7f05000f
			public const int EnterFromLeft = 2131034127;
			
			// aapt resource value: 0x7f050010
			public const int EnterFromRight = 2131034128;
			
			// aapt resource value: 0x7f050011
			public const int ExitToLeft = 2131034129;
			
			// aapt resource value: 0x7f050012
			public const int ExitToRight = 2131034130;
			
			// aapt resource value: 0x7f050013
			public const int lb_decelerator_2 = 2131034131;
			
			// aapt resource value: 0x7f050014
			public const int lb_decelerator_4 = 2131034132;
			
			// aapt resource value: 0x7f050015
			public const int tooltip_enter = 2131034133;
			
			// aapt resource value: 0x7f050016
			public const int tooltip_exit = 2131034134;
			
			static Animation() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Animation() {
			}
		}
		
		public partial class Animator {
			
			// aapt resource value: 0x7f060000
			public const int design_appbar_state_list_animator = 2131099648;
			
			// aapt resource value: 0x7f060001
			public const int lb_guidedactions_item_pressed = 2131099649;
			
			// aapt resource value: 0x7f060002
			public const int lb_guidedactions_item_unpressed = 2131099650;
			
			// aapt resource value: 0x7f060003
			public const int lb_guidedstep_slide_down = 2131099651;
			
			// aapt resource value: 0x7f060004
			public const int lb_guidedstep_slide_up = 2131099652;
			
			// aapt resource value: 0x7f060005
			public const int lb_onboarding_description_enter = 2131099653;
			
			// aapt resource value: 0x7f060006
			public const int lb_onboarding_logo_enter = 2131099654;
			
			// aapt resource value: 0x7f060007
			public const int lb_onboarding_logo_exit = 2131099655;
			
			// aapt resource value: 0x7f060008
			public const int lb_onboarding_page_indicator_enter = 2131099656;
			
			// aapt resource value: 0x7f060009
			public const int lb_onboarding_page_indicator_fade_in = 2131099657;
			
			// aapt resource value: 0x7f06000a
			public const int lb_onboarding_page_indicator_fade_out = 2131099658;
			
			// aapt resource value: 0x7f06000b
			public const int lb_onboarding_start_button_fade_in = 2131099659;
			
			// aapt resource value: 0x7f06000c
			public const int lb_onboarding_start_button_fade_out = 2131099660;
			
			// aapt resource value: 0x7f06000d
			public const int lb_onboarding_title_enter = 2131099661;
			
			// aapt resource value: 0x7f06000e
			public const int lb_playback_bg_fade_in = 2131099662;
			
			// aapt resource value: 0x7f06000f
			public const int lb_playback_bg_fade_out = 2131099663;
			
			// aapt resource value: 0x7f060010
			public const int lb_playback_controls_fade_in = 2131099664;
			
			// aapt resource value: 0x7f060011
			public const int lb_playback_controls_fade_out = 2131099665;
			
			// aapt resource value: 0x7f060012
			public const int lb_playback_description_fade_in = 2131099666;
			
			// aapt resource value: 0x7f060013
			public const int lb_playback_description_fade_out = 2131099667;
			
			// aapt resource value: 0x7f060014
			public const int lb_playback_rows_fade_in = 2131099668;
			
			// aapt resource value: 0x7f060015
			public const int lb_playback_rows_fade_out = 2131099669;
			
			static Animator() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Animator() {
			}
		}
	}
}
#pragma warning restore 1591
