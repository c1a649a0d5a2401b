namespace IXDETIX.XamarinForms.Droid {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
    public partial class Resource {
        
        public partial class Color {
            
            public const int abc_background_cache_hint_selector_material_dark = 2131755142;
            
            public const int abc_background_cache_hint_selector_material_light = 2131755143;
            
            public const int abc_btn_colored_borderless_text_material = 2131755144;
            
            public const int abc_btn_colored_text_material = 2131755145;
            
            public const int abc_color_highlight_material = 2131755146;
            
            public const int abc_hint_foreground_material_dark = 2131755147;
            
            public const int abc_hint_foreground_material_light = 2131755148;
            
            public const int abc_input_method_navigation_guard = 2131755012;
            
            public const int abc_primary_text_disable_only_material_dark = 2131755149;
            
            public const int abc_primary_text_disable_only_material_light = 2131755150;
            
            public const int abc_primary_text_material_dark = 2131755151;
            
            public const int abc_primary_text_material_light = 2131755152;
            
            public const int abc_search_url_text = 2131755153;
            
            public const int abc_search_url_text_normal = 2131755013;
            
            public const int abc_search_url_text_pressed = 2131755014;
            
            public const int abc_search_url_text_selected = 2131755015;
            
            public const int abc_secondary_text_material_dark = 2131755154;
            
            public const int abc_secondary_text_material_light = 2131755155;
            
            public const int abc_tint_btn_checkable = 2131755156;
            
            public const int abc_tint_default = 2131755157;
            
            public const int abc_tint_edittext = 2131755158;
            
            public const int abc_tint_seek_thumb = 2131755159;
            
            public const int abc_tint_spinner = 2131755160;
            
            public const int abc_tint_switch_track = 2131755161;
            
            public const int accent_material_dark = 2131755016;
            
            public const int accent_material_light = 2131755017;
            
            public const int background_floating_material_dark = 2131755018;
            
            public const int background_floating_material_light = 2131755019;
            
            public const int background_material_dark = 2131755020;
            
            public const int background_material_light = 2131755021;
            
            public const int bright_foreground_disabled_material_dark = 2131755022;
            
            public const int bright_foreground_disabled_material_light = 2131755023;
            
            public const int bright_foreground_inverse_material_dark = 2131755024;
            
            public const int bright_foreground_inverse_material_light = 2131755025;
            
            public const int bright_foreground_material_dark = 2131755026;
            
            public const int bright_foreground_material_light = 2131755027;
            
            public const int button_material_dark = 2131755028;
            
            public const int button_material_light = 2131755029;
            
            public const int cardview_dark_background = 2131755008;
            
            public const int cardview_light_background = 2131755009;
            
            public const int cardview_shadow_end_color = 2131755010;
            
            public const int cardview_shadow_start_color = 2131755011;
            
            public const int design_bottom_navigation_shadow_color = 2131755123;
            
            public const int design_error = 2131755162;
            
            public const int design_fab_shadow_end_color = 2131755124;
            
            public const int design_fab_shadow_mid_color = 2131755125;
            
            public const int design_fab_shadow_start_color = 2131755126;
            
            public const int design_fab_stroke_end_inner_color = 2131755127;
            
            public const int design_fab_stroke_end_outer_color = 2131755128;
            
            public const int design_fab_stroke_top_inner_color = 2131755129;
            
            public const int design_fab_stroke_top_outer_color = 2131755130;
            
            public const int design_snackbar_background_color = 2131755131;
            
            public const int design_tint_password_toggle = 2131755163;
            
            public const int dim_foreground_disabled_material_dark = 2131755030;
            
            public const int dim_foreground_disabled_material_light = 2131755031;
            
            public const int dim_foreground_material_dark = 2131755032;
            
            public const int dim_foreground_material_light = 2131755033;
            
            public const int error_color_material = 2131755034;
            
            public const int foreground_material_dark = 2131755035;
            
            public const int foreground_material_light = 2131755036;
            
            public const int highlighted_text_material_dark = 2131755037;
            
            public const int highlighted_text_material_light = 2131755038;
            
            public const int lb_action_text_color = 2131755071;
            
            public const int lb_background_protection = 2131755072;
            
            public const int lb_basic_card_bg_color = 2131755073;
            
            public const int lb_basic_card_content_text_color = 2131755074;
            
            public const int lb_basic_card_info_bg_color = 2131755075;
            
            public const int lb_basic_card_title_text_color = 2131755076;
            
            public const int lb_browse_header_color = 2131755077;
            
            public const int lb_browse_header_description_color = 2131755078;
            
            public const int lb_browse_title_color = 2131755079;
            
            public const int lb_control_button_color = 2131755080;
            
            public const int lb_control_button_text = 2131755081;
            
            public const int lb_default_brand_color = 2131755082;
            
            public const int lb_default_brand_color_dark = 2131755083;
            
            public const int lb_default_search_color = 2131755084;
            
            public const int lb_default_search_icon_color = 2131755085;
            
            public const int lb_details_description_body_color = 2131755086;
            
            public const int lb_details_description_color = 2131755087;
            
            public const int lb_details_overview_bg_color = 2131755088;
            
            public const int lb_error_background_color_opaque = 2131755089;
            
            public const int lb_error_background_color_translucent = 2131755090;
            
            public const int lb_error_message = 2131755091;
            
            public const int lb_grey = 2131755092;
            
            public const int lb_guidedactions_background = 2131755093;
            
            public const int lb_guidedactions_background_dark = 2131755094;
            
            public const int lb_guidedactions_item_unselected_text_color = 2131755095;
            
            public const int lb_list_item_unselected_text_color = 2131755096;
            
            public const int lb_media_background_color = 2131755097;
            
            public const int lb_page_indicator_arrow_background = 2131755098;
            
            public const int lb_page_indicator_arrow_shadow = 2131755099;
            
            public const int lb_page_indicator_dot = 2131755100;
            
            public const int lb_playback_background_progress_color = 2131755101;
            
            public const int lb_playback_controls_background_dark = 2131755102;
            
            public const int lb_playback_controls_background_light = 2131755103;
            
            public const int lb_playback_controls_time_text_color = 2131755104;
            
            public const int lb_playback_icon_highlight_no_theme = 2131755105;
            
            public const int lb_playback_media_row_highlight_color = 2131755106;
            
            public const int lb_playback_media_row_separator_highlight_color = 2131755107;
            
            public const int lb_playback_now_playing_bar_color = 2131755108;
            
            public const int lb_playback_progress_color_no_theme = 2131755109;
            
            public const int lb_playback_secondary_progress_color = 2131755110;
            
            public const int lb_search_bar_hint = 2131755111;
            
            public const int lb_search_bar_hint_speech_mode = 2131755112;
            
            public const int lb_search_bar_text = 2131755113;
            
            public const int lb_search_bar_text_speech_mode = 2131755114;
            
            public const int lb_search_plate_hint_text_color = 2131755115;
            
            public const int lb_speech_orb_not_recording = 2131755116;
            
            public const int lb_speech_orb_not_recording_icon = 2131755117;
            
            public const int lb_speech_orb_not_recording_pulsed = 2131755118;
            
            public const int lb_speech_orb_recording = 2131755119;
            
            public const int lb_tv_white = 2131755120;
            
            public const int lb_view_dim_mask_color = 2131755121;
            
            public const int material_blue_grey_800 = 2131755039;
            
            public const int material_blue_grey_900 = 2131755040;
            
            public const int material_blue_grey_950 = 2131755041;
            
            public const int material_deep_teal_200 = 2131755042;
            
            public const int material_deep_teal_500 = 2131755043;
            
            public const int material_grey_100 = 2131755044;
            
            public const int material_grey_300 = 2131755045;
            
            public const int material_grey_50 = 2131755046;
            
            public const int material_grey_600 = 2131755047;
            
            public const int material_grey_800 = 2131755048;
            
            public const int material_grey_850 = 2131755049;
            
            public const int material_grey_900 = 2131755050;
            
            public const int notification_action_color_filter = 2131755132;
            
            public const int notification_icon_bg_color = 2131755133;
            
            public const int notification_material_background_media_default_color = 2131755122;
            
            public const int primary_dark_material_dark = 2131755051;
            
            public const int primary_dark_material_light = 2131755052;
            
            public const int primary_material_dark = 2131755053;
            
            public const int primary_material_light = 2131755054;
            
            public const int primary_text_default_material_dark = 2131755055;
            
            public const int primary_text_default_material_light = 2131755056;
            
            public const int primary_text_disabled_material_dark = 2131755057;
            
            public const int primary_text_disabled_material_light = 2131755058;
            
            public const int ripple_material_dark = 2131755059;
            
            public const int ripple_material_light = 2131755060;
            
            public const int secondary_text_default_material_dark = 2131755061;
            
            public const int secondary_text_default_material_light = 2131755062;
            
            public const int secondary_text_disabled_material_dark = 2131755063;
            
            public const int secondary_text_disabled_material_light = 2131755064;
            
            public const int signature_pad_dark_color = 2131755135;
            
            public const int signature_pad_light_color = 2131755134;
            
            public const int switch_thumb_disabled_material_dark = 2131755065;
            
            public const int switch_thumb_disabled_material_light = 2131755066;
            
            public const int switch_thumb_material_dark = 2131755164;
            
            public const int switch_thumb_material_light = 2131755165;
            
            public const int switch_thumb_normal_material_dark = 2131755067;
            
            public const int switch_thumb_normal_material_light = 2131755068;
            
            public const int tooltip_background_dark = 2131755069;
            
            public const int tooltip_background_light = 2131755070;
            
            public const int xam_blue = 2131755137;
            
            public const int xam_dark_blue = 2131755138;
            
            public const int xam_gray = 2131755140;
            
            public const int xam_green = 2131755139;
            
            public const int xam_light_gray = 2131755141;
            
            public const int xam_purple = 2131755136;
            
            static Color() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Color() {
            }
        }
    }
}
