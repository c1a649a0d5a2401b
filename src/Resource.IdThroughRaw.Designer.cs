#pragma warning disable 1591

namespace IXDETIX.XamarinForms.Droid
{
	public partial class Resource
	{
		
		/// <summary>
		/// Holds the IDs of view elements and named attribute values. Every constant here has the
		/// form 0x7F0C____, so they all share one type byte and differ only in the entry index. The
		/// numbers do not follow the order of the names; entries are listed alphabetically, but for
		/// example ALT is entry 0x45 and CTRL is 0x46, while add is 0x3A. Code that switches on a
		/// view ID can use these as case labels because they are compile-time constants, and two
		/// labels never collide because every entry index within the type is distinct.
		/// </summary>
		public class Id
		{
			
			/// <summary>
			/// Android resource IDs pack three fields into 32 bits: package in the top byte,
			/// resource type in the next byte, entry index in the low 16 bits. Worked example:
			/// 2131492933 is 0x7F0C0045, so the package is 0x7F, the type is 0x0C (the type every
			/// member of Id shares) and the entry is 0x45 = 69. The value must match the entry in
			/// the compiled resource table of the built package. A number edited here alone would
			/// make a view lookup return a different view or none.
			/// </summary>
			public const int ALT = 2131492933;
			
			public const int CTRL = 2131492934;
			
			public const int Content = 2131492955;
			
			public const int Default = 2131492988;
			
			public const int FUNCTION = 2131492935;
			
			public const int IconOnLeft = 2131492956;
			
			public const int IconOnRight = 2131492957;
			
			public const int ImageOnly = 2131492958;
			
			public const int Itemname = 2131493045;
			
			public const int Linear = 2131492989;
			
			public const int META = 2131492936;
			
			public const int RelativeLayout1 = 2131493256;
			
			public const int SHIFT = 2131492937;
			
			public const int SYM = 2131492938;
			
			/// <summary>
			/// Resource names are case-sensitive, so Title and title are separate entries: Title is
			/// 0x7F0C005F and title is 0x7F0C002F. Using the wrong case compiles against the other
			/// ID.
			/// </summary>
			public const int Title = 2131492959;
			
			public const int action0 = 2131493234;
			
			public const int actionIcon = 2131493187;
			
			public const int action_bar = 2131493024;
			
			public const int action_bar_activity_content = 2131492865;
			
			public const int action_bar_container = 2131493023;
			
			public const int action_bar_root = 2131493019;
			
			public const int action_bar_spinner = 2131492866;
			
			public const int action_bar_subtitle = 2131492991;
			
			public const int action_bar_title = 2131492990;
			
			public const int action_container = 2131493231;
			
			public const int action_context_bar = 2131493025;
			
			public const int action_divider = 2131493238;
			
			public const int action_fragment = 2131493127;
			
			public const int action_fragment_background = 2131493126;
			
			public const int action_fragment_root = 2131493125;
			
			public const int action_image = 2131493232;
			
			public const int action_menu_divider = 2131492867;
			
			public const int action_menu_presenter = 2131492868;
			
			public const int action_mode_bar = 2131493021;
			
			public const int action_mode_bar_stub = 2131493020;
			
			public const int action_mode_close_button = 2131492992;
			
			public const int action_text = 2131493233;
			
			public const int actions = 2131493246;
			
			public const int activated = 2131492950;
			
			public const int activity_chooser_view_content = 2131492993;
			
			public const int add = 2131492922;
			
			public const int addText = 2131493288;
			
			public const int alertTitle = 2131493012;
			
			public const int all = 2131492980;
			
			public const int always = 2131492939;
			
			public const int arrow = 2131493274;
			
			public const int arrowColor = 2131493040;
			
			public const int arrowLayout = 2131493275;
			
			public const int async = 2131492984;
			
			public const int auto = 2131492969;
			
			public const int backBtn = 2131493299;
			
			public const int backBtnLayout = 2131493298;
			
			public const int background = 2131493179;
			
			public const int background_container = 2131493144;
			
			public const int background_image = 2131493279;
			
			/// <summary>
			/// Highest ID in Id: 2131493312 = 0x7F0C01C0, entry 448. This is well within the 16-bit
			/// entry field, which allows up to 65,535.
			/// </summary>
			public const int background_imagein = 2131493312;
			
			public const int background_imageout = 2131493311;
			
			public const int bar1 = 2131493170;
			
			public const int bar2 = 2131493171;
			
			public const int bar3 = 2131493172;
			
			public const int beginning = 2131492930;
			
			public const int blocking = 2131492985;
			
			public const int bottom = 2131492944;
			
			public const int bottom_spacer = 2131493166;
			
			public const int bottomtab_navarea = 2131493041;
			
			public const int bottomtab_tabbar = 2131493042;
			
			public const int browse_container_dock = 2131493072;
			
			public const int browse_dummy = 2131493070;
			
			public const int browse_frame = 2131493071;
			
			public const int browse_grid = 2131493201;
			
			public const int browse_grid_dock = 2131493203;
			
			public const int browse_headers = 2131493129;
			
			public const int browse_headers_dock = 2131493074;
			
			public const int browse_headers_root = 2131493128;
			
			public const int browse_title_group = 2131493075;
			
			public const int button = 2131493077;
			
			public const int buttonPanel = 2131492999;
			
			public const int button_start = 2131493150;
			
			public const int cancel_action = 2131493235;
			
			public const int caption = 2131493281;
			
			public const int center = 2131492970;
			
			public const int center_horizontal = 2131492971;
			
			public const int center_vertical = 2131492972;
			
			public const int checkbox = 2131493015;
			
			public const int chronometer = 2131493243;
			
			public const int circle = 2131493272;
			
			public const int circleLayout = 2131493273;
			
			public const int clear_label = 2131493284;
			
			public const int clip_horizontal = 2131492976;
			
			public const int clip_vertical = 2131492977;
			
			public const int collapseActionView = 2131492940;
			
			public const int color = 2131493261;
			
			public const int colorLayout = 2131493043;
			
			public const int column = 2131493154;
			
			public const int container = 2131493048;
			
			public const int container_list = 2131493188;
			
			public const int contentPanel = 2131493002;
			
			public const int content_container = 2131493147;
			
			public const int content_fragment = 2131493124;
			
			public const int content_frame = 2131493123;
			
			public const int content_text = 2131493134;
			
			public const int control_bar = 2131493076;
			
			public const int controls_card = 2131493161;
			
			public const int controls_card_right_panel = 2131493162;
			
			public const int controls_container = 2131493157;
			
			public const int controls_dock = 2131493164;
			
			public const int coordinator = 2131493049;
			
			public const int crop = 2131493303;
			
			public const int cropLayout = 2131493304;
			
			public const int current_time = 2131493159;
			
			public const int custom = 2131493009;
			
			public const int customPanel = 2131493008;
			
			public const int decor_content_parent = 2131493022;
			
			public const int default_activity_button = 2131492996;
			
			public const int deleteLayout = 2131493294;
			
			public const int description = 2131493138;
			
			public const int description_dock = 2131493163;
			
			public const int design_bottom_sheet = 2131493051;
			
			/// <summary>
			/// Same name as Layout.design_menu_item_action_area (0x7F040026); this view ID is
			/// 0x7F0C00C2.
			/// </summary>
			public const int design_menu_item_action_area = 2131493058;
			
			public const int design_menu_item_action_area_stub = 2131493057;
			
			public const int design_menu_item_text = 2131493056;
			
			public const int design_navigation_view = 2131493055;
			
			public const int details_background_view = 2131493084;
			
			public const int details_fragment_root = 2131493085;
			
			public const int details_frame = 2131493087;
			
			public const int details_overview = 2131493088;
			
			public const int details_overview_actions = 2131493092;
			
			public const int details_overview_actions_background = 2131493097;
			
			public const int details_overview_description = 2131493091;
			
			public const int details_overview_image = 2131493089;
			
			public const int details_overview_right_panel = 2131493090;
			
			public const int details_root = 2131493096;
			
			public const int details_rows_dock = 2131493086;
			
			public const int disableHome = 2131492915;
			
			public const int dummy = 2131493082;
			
			public const int edit_query = 2131493026;
			
			public const int end = 2131492931;
			
			public const int end_padder = 2131493248;
			
			public const int enterAlways = 2131492964;
			
			public const int enterAlwaysCollapsed = 2131492965;
			
			public const int error_frame = 2131493094;
			
			public const int exitUntilCollapsed = 2131492966;
			
			public const int expand_activities_button = 2131492994;
			
			public const int expanded_menu = 2131493014;
			
			public const int extra = 2131492952;
			
			public const int extra_badge = 2131493133;
			
			public const int fade_out_edge = 2131493130;
			
			public const int fill = 2131492978;
			
			public const int fillText = 2131493267;
			
			public const int fill_horizontal = 2131492979;
			
			public const int fill_vertical = 2131492973;
			
			public const int filllayout = 2131493266;
			
			public const int five = 2131493291;
			
			/// <summary>
			/// The resource is named "fixed", which is a C# keyword, so the field needs the @
			/// prefix to compile. The @ is not part of the name: `Resource.Id.@fixed` is the same
			/// ID as the entry "fixed" in the layouts and attributes.
			/// </summary>
			public const int @fixed = 2131492982;
			
			public const int flashButton = 2131493259;
			
			public const int flip = 2131493307;
			
			public const int flipLayout = 2131493308;
			
			public const int flyoutcontent_appbar = 2131493061;
			
			public const int flyoutcontent_recycler = 2131493062;
			
			public const int footerScrollView = 2131493301;
			
			public const int foreground_container = 2131493151;
			
			public const int forever = 2131492986;
			
			public const int ghost_view = 2131492893;
			
			public const int grid_frame = 2131493202;
			
			public const int guidance_breadcrumb = 2131493100;
			
			public const int guidance_container = 2131493098;
			
			public const int guidance_description = 2131493102;
			
			public const int guidance_icon = 2131493099;
			
			public const int guidance_title = 2131493101;
			
			public const int guidedactions_activator_item = 2131493111;
			
			public const int guidedactions_content = 2131493105;
			
			public const int guidedactions_content2 = 2131493118;
			
			public const int guidedactions_item_checkmark = 2131493112;
			
			public const int guidedactions_item_chevron = 2131493115;
			
			public const int guidedactions_item_content = 2131493113;
			
			public const int guidedactions_item_description = 2131493114;
			
			public const int guidedactions_item_icon = 2131493109;
			
			public const int guidedactions_item_title = 2131493110;
			
			public const int guidedactions_list = 2131493106;
			
			public const int guidedactions_list2 = 2131493119;
			
			public const int guidedactions_list_background = 2131493104;
			
			public const int guidedactions_list_background2 = 2131493117;
			
			public const int guidedactions_root = 2131493103;
			
			public const int guidedactions_root2 = 2131493116;
			
			public const int guidedactions_sub_list = 2131493108;
			
			public const int guidedactions_sub_list_background = 2131493107;
			
			public const int guidedstep_background = 2131493120;
			
			public const int guidedstep_background_view_root = 2131493122;
			
			public const int guidedstep_root = 2131493121;
			
			public const int headerLayout = 2131493063;
			
			public const int headerScrollView = 2131493065;
			
			public const int home = 2131492869;
			
			public const int homeAsUp = 2131492916;
			
			public const int horizontalScroll = 2131493044;
			
			public const int hovercard_panel = 2131493137;
			
			public const int icon = 2131492998;
			
			public const int icon_group = 2131493247;
			
			public const int ifRoom = 2131492941;
			
			public const int image = 2131492995;
			
			public const int imageHolder = 2131493067;
			
			public const int imageLayout = 2131493066;
			
			public const int imageView = 2131493068;
			
			public const int info = 2131492953;
			
			public const int infoOver = 2131492946;
			
			public const int infoUnder = 2131492947;
			
			public const int infoUnderWithExtra = 2131492948;
			
			public const int info_field = 2131493132;
			
			public const int initial = 2131493139;
			
			public const int italic = 2131492987;
			
			/// <summary>
			/// Lowest ID in Id: 2131492864 = 0x7F0C0000, entry 0.
			/// </summary>
			public const int item_touch_helper_previous_elevation = 2131492864;
			
			public const int label = 2131493078;
			
			public const int largeLabel = 2131493047;
			
			public const int lb_action_button = 2131493069;
			
			public const int lb_control_closed_captioning = 2131492874;
			
			public const int lb_control_fast_forward = 2131492875;
			
			public const int lb_control_fast_rewind = 2131492876;
			
			public const int lb_control_high_quality = 2131492877;
			
			public const int lb_control_more_actions = 2131492878;
			
			public const int lb_control_picture_in_picture = 2131492879;
			
			public const int lb_control_play_pause = 2131492880;
			
			public const int lb_control_repeat = 2131492881;
			
			public const int lb_control_shuffle = 2131492882;
			
			public const int lb_control_skip_next = 2131492883;
			
			public const int lb_control_skip_previous = 2131492884;
			
			public const int lb_control_thumbs_down = 2131492885;
			
			public const int lb_control_thumbs_up = 2131492886;
			
			public const int lb_details_description_body = 2131493081;
			
			public const int lb_details_description_subtitle = 2131493080;
			
			public const int lb_details_description_title = 2131493079;
			
			public const int lb_focus_animator = 2131492887;
			
			public const int lb_guidedstep_background = 2131492888;
			
			public const int lb_parallax_source = 2131492889;
			
			public const int lb_results_frame = 2131493194;
			
			public const int lb_row_container_header_dock = 2131493176;
			
			/// <summary>
			/// Layout.lb_search_bar (0x7F040063) shares this name; this view ID is 0x7F0C014B.
			/// </summary>
			public const int lb_search_bar = 2131493195;
			
			public const int lb_search_bar_badge = 2131493191;
			
			public const int lb_search_bar_items = 2131493190;
			
			public const int lb_search_bar_speech_orb = 2131493189;
			
			public const int lb_search_frame = 2131493193;
			
			public const int lb_search_text_editor = 2131493192;
			
			public const int lb_shadow_focused = 2131493198;
			
			public const int lb_shadow_impl = 2131492890;
			
			public const int lb_shadow_normal = 2131493197;
			
			public const int lb_slide_transition_value = 2131492891;
			
			public const int left = 2131492961;
			
			public const int line1 = 2131492906;
			
			public const int line3 = 2131492907;
			
			public const int listMode = 2131492912;
			
			public const int list_item = 2131492997;
			
			public const int logo = 2131493152;
			
			public const int main = 2131492954;
			
			public const int main_appbar = 2131493252;
			
			public const int main_scrollview = 2131493255;
			
			public const int main_tablayout = 2131493254;
			
			public const int main_toolbar = 2131493253;
			
			public const int mainLayout = 2131493297;
			
			public const int mainOnly = 2131492949;
			
			public const int main_icon = 2131493145;
			
			public const int main_image = 2131493131;
			
			public const int masked = 2131493310;
			
			public const int maxLines = 2131492960;
			
			public const int mediaItemActionsContainer = 2131493186;
			
			public const int mediaItemDetails = 2131493182;
			
			public const int mediaItemDuration = 2131493185;
			
			public const int mediaItemName = 2131493184;
			
			public const int mediaItemNumberViewFlipper = 2131493183;
			
			public const int mediaItemRow = 2131493181;
			
			public const int mediaListHeader = 2131493142;
			
			public const int mediaRowSelector = 2131493180;
			
			public const int mediaRowSeparator = 2131493178;
			
			public const int media_actions = 2131493237;
			
			public const int message = 2131493095;
			
			public const int middle = 2131492932;
			
			public const int mini = 2131492981;
			
			public const int more_actions_dock = 2131493158;
			
			public const int mr_art = 2131493217;
			
			public const int mr_chooser_list = 2131493206;
			
			public const int mr_chooser_route_desc = 2131493209;
			
			public const int mr_chooser_route_icon = 2131493207;
			
			public const int mr_chooser_route_name = 2131493208;
			
			public const int mr_chooser_title = 2131493205;
			
			public const int mr_close = 2131493214;
			
			public const int mr_control_divider = 2131493220;
			
			public const int mr_control_playback_ctrl = 2131493226;
			
			public const int mr_control_subtitle = 2131493229;
			
			public const int mr_control_title = 2131493228;
			
			public const int mr_control_title_container = 2131493227;
			
			public const int mr_custom_control = 2131493215;
			
			public const int mr_default_control = 2131493216;
			
			public const int mr_dialog_area = 2131493211;
			
			public const int mr_expandable_area = 2131493210;
			
			public const int mr_group_expand_collapse = 2131493230;
			
			public const int mr_media_main_control = 2131493218;
			
			public const int mr_name = 2131493213;
			
			/// <summary>
			/// Also defined as Layout.mr_playback_control (0x7F040071). This view ID is 0x7F0C0163;
			/// the two are not interchangeable.
			/// </summary>
			public const int mr_playback_control = 2131493219;
			
			public const int mr_title_bar = 2131493212;
			
			public const int mr_volume_control = 2131493221;
			
			public const int mr_volume_group_list = 2131493222;
			
			public const int mr_volume_item_icon = 2131493224;
			
			public const int mr_volume_slider = 2131493225;
			
			public const int multiply = 2131492923;
			
			public const int navigation_header_container = 2131493054;
			
			public const int navigator_container = 2131493148;
			
			public const int never = 2131492942;
			
			public const int newfill = 2131493060;
			
			public const int none = 2131492917;
			
			public const int normal = 2131492913;
			
			public const int notification_background = 2131493245;
			
			public const int notification_main_column = 2131493240;
			
			public const int notification_main_column_container = 2131493239;
			
			public const int onboarding_fragment_root = 2131493143;
			
			/// <summary>
			/// An Id constant and a Layout constant with the same name are different resources.
			/// Id.opacityslider is 0x7F0C0181 (a view), while Layout.opacityslider is 0x7F040082 (a
			/// layout file). Passing one where the other is expected compiles without complaint but
			/// fails or inflates the wrong thing at run time.
			/// </summary>
			public const int opacityslider = 2131493249;
			
			public const int outline = 2131493264;
			
			public const int outlineText = 2131493265;
			
			public const int outlinelayout = 2131493263;
			
			public const int overlayImage = 2131493258;
			
			public const int page_container = 2131493146;
			
			public const int page_indicator = 2131493149;
			
			public const int parallax = 2131492974;
			
			public const int parentPanel = 2131493001;
			
			public const int parent_matrix = 2131492894;
			
			public const int pathColors = 2131493251;
			
			public const int pathLayout = 2131493250;
			
			public const int paused = 2131493140;
			
			public const int picker = 2131493153;
			
			public const int pin = 2131492975;
			
			public const int playback_controls_dock = 2131493169;
			
			public const int playback_fragment_background = 2131493168;
			
			public const int playback_fragment_root = 2131493167;
			
			public const int playback_progress = 2131493156;
			
			public const int playing = 2131493141;
			
			public const int preview_view = 2131493257;
			
			public const int progress_circular = 2131492870;
			
			public const int progress_horizontal = 2131492871;
			
			public const int radio = 2131493017;
			
			public const int rectLayout = 2131493271;
			
			public const int rectangle = 2131493270;
			
			public const int right = 2131492962;
			
			public const int right_icon = 2131493244;
			
			public const int right_side = 2131493241;
			
			public const int rotate = 2131493305;
			
			public const int rotateLayout = 2131493306;
			
			public const int row_content = 2131493136;
			
			public const int row_header = 2131493093;
			
			public const int row_header_description = 2131493177;
			
			public const int save_image_matrix = 2131492895;
			
			public const int save_non_transition_alpha = 2131492896;
			
			public const int save_scale_type = 2131492897;
			
			public const int scale_frame = 2131493073;
			
			public const int screen = 2131492924;
			
			public const int scroll = 2131492967;
			
			public const int scrollIndicatorDown = 2131493007;
			
			public const int scrollIndicatorUp = 2131493003;
			
			public const int scrollView = 2131493004;
			
			public const int scrollable = 2131492983;
			
			public const int search_badge = 2131493028;
			
			public const int search_bar = 2131493027;
			
			public const int search_button = 2131493029;
			
			public const int search_close_btn = 2131493034;
			
			public const int search_edit_frame = 2131493030;
			
			public const int search_go_btn = 2131493036;
			
			public const int search_mag_icon = 2131493031;
			
			public const int search_orb = 2131493196;
			
			public const int search_plate = 2131493032;
			
			public const int search_src_text = 2131493033;
			
			public const int search_voice_btn = 2131493037;
			
			public const int secondary_controls_dock = 2131493165;
			
			public const int select_dialog_listview = 2131493038;
			
			public const int selected = 2131492951;
			
			public const int separate_time = 2131493175;
			
			public const int separator = 2131493155;
			
			public const int seperator = 2131493300;
			
			public const int shapeColors = 2131493268;
			
			public const int shapecolor = 2131493262;
			
			public const int shapelayout = 2131493269;
			
			public const int shellcontent_appbar = 2131493276;
			
			public const int shellcontent_scrollview = 2131493278;
			
			public const int shellcontent_toolbar = 2131493277;
			
			public const int shortcut = 2131493016;
			
			public const int showCustom = 2131492918;
			
			public const int showHome = 2131492919;
			
			public const int showTitle = 2131492920;
			
			public const int signature_canvas = 2131493280;
			
			public const int signature_line = 2131493282;
			
			public const int signature_prompt = 2131493283;
			
			/// <summary>
			/// Also present as Layout.slider: Id.slider is 0x7F0C01A5, Layout.slider is 0x7F04008F.
			/// Use this one only to find the view, not to inflate.
			/// </summary>
			public const int slider = 2131493285;
			
			public const int sliding_tabs = 2131493286;
			
			public const int smallLabel = 2131493046;
			
			public const int snackbar_action = 2131493053;
			
			public const int snackbar_text = 2131493052;
			
			public const int snap = 2131492968;
			
			public const int spacer = 2131493000;
			
			public const int split_action_bar = 2131492872;
			
			public const int src_atop = 2131492925;
			
			public const int src_in = 2131492926;
			
			public const int src_over = 2131492927;
			
			public const int start = 2131492963;
			
			public const int status_bar_latest_event_content = 2131493236;
			
			public const int subArrow = 2131493039;
			
			public const int subLayout = 2131493295;
			
			public const int subScrollView = 2131493296;
			
			public const int subText = 2131493287;
			
			public const int submenuarrow = 2131493018;
			
			public const int submit_area = 2131493035;
			
			public const int tabMode = 2131492914;
			
			public const int tag_transition_group = 2131492908;
			
			public const int text = 2131492909;
			
			public const int text2 = 2131492910;
			
			public const int textColor = 2131493289;
			
			public const int textSpacerNoButtons = 2131493006;
			
			public const int textSpacerNoTitle = 2131493005;
			
			public const int text_input_password_toggle = 2131493059;
			
			public const int textinput_counter = 2131492903;
			
			public const int textinput_error = 2131492904;
			
			public const int thicknessLayout = 2131493290;
			
			public const int thumbs_row = 2131493173;
			
			public const int time = 2131493242;
			
			/// <summary>
			/// Distinct from Title above (0x7F0C005F); this one is 0x7F0C002F.
			/// </summary>
			public const int title = 2131492911;
			
			public const int titleDividerNoCustom = 2131493013;
			
			public const int title_badge = 2131493199;
			
			public const int title_orb = 2131493200;
			
			public const int title_template = 2131493011;
			
			public const int title_text = 2131493135;
			
			public const int toolbar = 2131493292;
			
			public const int toolbarlayout = 2131493293;
			
			public const int top = 2131492945;
			
			public const int topLayout = 2131493064;
			
			public const int topPanel = 2131493010;
			
			public const int total_time = 2131493160;
			
			public const int touch_outside = 2131493050;
			
			public const int transform_view = 2131493302;
			
			public const int transitionPosition = 2131492892;
			
			public const int transition_current_scene = 2131492898;
			
			public const int transition_layout_save = 2131492899;
			
			public const int transition_position = 2131492900;
			
			public const int transition_scene_layoutid_cache = 2131492901;
			
			public const int transition_transform = 2131492902;
			
			public const int transport_row = 2131493174;
			
			public const int uniform = 2131492928;
			
			public const int up = 2131492873;
			
			public const int useLogo = 2131492921;
			
			public const int video_surface = 2131493204;
			
			public const int video_surface_container = 2131493083;
			
			public const int view_offset_helper = 2131492905;
			
			public const int visible = 2131493309;
			
			public const int volume_item_container = 2131493223;
			
			public const int withText = 2131492943;
			
			public const int wrap_content = 2131492929;
			
			public const int zoomButton = 2131493260;
			
			/// <summary>
			/// The runtime call in this static constructor runs at most once, when the CLR
			/// initializes the Id type, and never on later accesses. Reading one of the const
			/// fields above does not cause that initialization: C# copies a const value into the
			/// calling code at compile time, so `Resource.Id.ALT` compiles to the literal
			/// 2131492933 and never touches this class at run time. Only an access that needs the
			/// type itself runs this constructor, such as reflection over its fields. Because the
			/// values are fixed when the referencing assembly is compiled, a number changed here
			/// has no effect on code built against the old one until that code is compiled again.
			/// </summary>
			static Id()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			/// <summary>
			/// The private constructor keeps code outside this class from creating instances, so
			/// the class serves only as a container for its constants and static constructor.
			/// </summary>
			private Id()
			{
			}
		}
		
		/// <summary>
		/// Each constant here is the ID of an integer resource, not the integer itself.
		/// abc_config_activityDefaultDur holds the resource ID, not a duration. Using it directly
		/// as milliseconds or a line count would give a number above two billion. Read the actual
		/// value through the app's Resources with GetInteger on this ID; the value can then vary by
		/// configuration without code changes.
		/// </summary>
		public class Integer
		{
			
			/// <summary>
			/// 2131623939 = 0x7F0E0003: package 0x7F, type 0x0E (shared by all Integer members),
			/// entry 3.
			/// </summary>
			public const int abc_config_activityDefaultDur = 2131623939;
			
			public const int abc_config_activityShortDur = 2131623940;
			
			public const int app_bar_elevation_anim_duration = 2131623978;
			
			public const int bottom_sheet_slide_duration = 2131623979;
			
			public const int cancel_button_image_alpha = 2131623941;
			
			public const int config_tooltipAnimTime = 2131623942;
			
			public const int design_snackbar_text_max_lines = 2131623977;
			
			public const int hide_password_duration = 2131623980;
			
			public const int lb_browse_headers_transition_delay = 2131623945;
			
			public const int lb_browse_headers_transition_duration = 2131623946;
			
			public const int lb_browse_rows_anim_duration = 2131623947;
			
			public const int lb_card_activated_animation_duration = 2131623948;
			
			public const int lb_card_selected_animation_delay = 2131623949;
			
			public const int lb_card_selected_animation_duration = 2131623950;
			
			public const int lb_details_description_body_max_lines = 2131623951;
			
			public const int lb_details_description_body_min_lines = 2131623952;
			
			public const int lb_details_description_subtitle_max_lines = 2131623953;
			
			public const int lb_details_description_title_max_lines = 2131623954;
			
			public const int lb_error_message_max_lines = 2131623955;
			
			public const int lb_guidedactions_item_animation_duration = 2131623956;
			
			public const int lb_guidedactions_item_description_min_lines = 2131623957;
			
			public const int lb_guidedactions_item_title_max_lines = 2131623958;
			
			public const int lb_guidedactions_item_title_min_lines = 2131623959;
			
			public const int lb_guidedstep_activity_background_fade_duration_ms = 2131623960;
			
			public const int lb_onboarding_header_description_delay = 2131623961;
			
			public const int lb_onboarding_header_title_delay = 2131623962;
			
			public const int lb_playback_bg_fade_in_ms = 2131623963;
			
			public const int lb_playback_bg_fade_out_ms = 2131623964;
			
			public const int lb_playback_controls_fade_in_ms = 2131623965;
			
			public const int lb_playback_controls_fade_out_ms = 2131623966;
			
			public const int lb_playback_controls_show_time_ms = 2131623967;
			
			public const int lb_playback_description_fade_in_ms = 2131623968;
			
			public const int lb_playback_description_fade_out_ms = 2131623969;
			
			public const int lb_playback_rows_fade_delay_ms = 2131623970;
			
			public const int lb_playback_rows_fade_in_ms = 2131623971;
			
			public const int lb_playback_rows_fade_out_ms = 2131623972;
			
			public const int lb_search_bar_speech_mode_background_alpha = 2131623973;
			
			public const int lb_search_bar_text_mode_background_alpha = 2131623974;
			
			public const int lb_search_orb_pulse_duration_ms = 2131623975;
			
			public const int lb_search_orb_scale_duration_ms = 2131623976;
			
			/// <summary>
			/// Lowest Integer ID, 0x7F0E0000, entry 0. The highest listed,
			/// status_bar_notification_info_maxnum, is 0x7F0E002E.
			/// </summary>
			public const int mr_controller_volume_group_list_animation_duration_ms = 2131623936;
			
			public const int mr_controller_volume_group_list_fade_in_duration_ms = 2131623937;
			
			public const int mr_controller_volume_group_list_fade_out_duration_ms = 2131623938;
			
			public const int show_password_duration = 2131623981;
			
			public const int slideEdgeEnd = 2131623943;
			
			public const int slideEdgeStart = 2131623944;
			
			public const int status_bar_notification_info_maxnum = 2131623982;
			
			/// <summary>
			/// Same pattern as the Id constructor. It runs once, when Integer is initialized as a
			/// type, and not when a const field is read.
			/// </summary>
			static Integer()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			/// <summary>
			/// Private so that Integer is never instantiated; only its constants are meant to be
			/// used.
			/// </summary>
			private Integer()
			{
			}
		}
		
		/// <summary>
		/// IDs of interpolator resources, type byte 0x08. Load them as interpolators through the
		/// animation utilities rather than treating the number as a timing value.
		/// </summary>
		public class Interpolator
		{
			
			/// <summary>
			/// 2131230720 = 0x7F080000, entry 0; the next constant is entry 1.
			/// </summary>
			public const int mr_fast_out_slow_in = 2131230720;
			
			public const int mr_linear_out_slow_in = 2131230721;
			
			/// <summary>
			/// Same once-per-type initialization as in Id; the const reads above do not trigger it.
			/// </summary>
			static Interpolator()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Interpolator()
			{
			}
		}
		
		/// <summary>
		/// IDs of layout files, type byte 0x04, passed to inflation or set as content views. The
		/// entries run from 0x7F040000 (abc_action_bar_title_item) to 0x7F040099
		/// (video_surface_fragment).
		/// </summary>
		public class Layout
		{
			
			/// <summary>
			/// 2130968576 = 0x7F040000: package 0x7F, type 0x04, entry 0.
			/// </summary>
			public const int abc_action_bar_title_item = 2130968576;
			
			public const int abc_action_bar_up_container = 2130968577;
			
			public const int abc_action_menu_item_layout = 2130968578;
			
			public const int abc_action_menu_layout = 2130968579;
			
			public const int abc_action_mode_bar = 2130968580;
			
			public const int abc_action_mode_close_item_material = 2130968581;
			
			public const int abc_activity_chooser_view = 2130968582;
			
			public const int abc_activity_chooser_view_list_item = 2130968583;
			
			public const int abc_alert_dialog_button_bar_material = 2130968584;
			
			public const int abc_alert_dialog_material = 2130968585;
			
			public const int abc_alert_dialog_title_material = 2130968586;
			
			public const int abc_dialog_title_material = 2130968587;
			
			public const int abc_expanded_menu_layout = 2130968588;
			
			public const int abc_list_menu_item_checkbox = 2130968589;
			
			public const int abc_list_menu_item_icon = 2130968590;
			
			public const int abc_list_menu_item_layout = 2130968591;
			
			public const int abc_list_menu_item_radio = 2130968592;
			
			public const int abc_popup_menu_header_item_layout = 2130968593;
			
			public const int abc_popup_menu_item_layout = 2130968594;
			
			public const int abc_screen_content_include = 2130968595;
			
			public const int abc_screen_simple = 2130968596;
			
			public const int abc_screen_simple_overlay_action_mode = 2130968597;
			
			public const int abc_screen_toolbar = 2130968598;
			
			public const int abc_search_dropdown_item_icons_2line = 2130968599;
			
			public const int abc_search_view = 2130968600;
			
			public const int abc_select_dialog_material = 2130968601;
			
			public const int arrow_layout = 2130968602;
			
			public const int BottomTabLayout = 2130968603;
			
			public const int colors_layout = 2130968604;
			
			public const int CustomizedImageView = 2130968605;
			
			public const int CustomizedView = 2130968606;
			
			public const int CustomizedView1 = 2130968607;
			
			public const int design_bottom_navigation_item = 2130968608;
			
			public const int design_bottom_sheet_dialog = 2130968609;
			
			public const int design_layout_snackbar = 2130968610;
			
			public const int design_layout_snackbar_include = 2130968611;
			
			public const int design_layout_tab_icon = 2130968612;
			
			public const int design_layout_tab_text = 2130968613;
			
			public const int design_menu_item_action_area = 2130968614;
			
			public const int design_navigation_item = 2130968615;
			
			public const int design_navigation_item_header = 2130968616;
			
			public const int design_navigation_item_separator = 2130968617;
			
			public const int design_navigation_item_subheader = 2130968618;
			
			public const int design_navigation_menu = 2130968619;
			
			public const int design_navigation_menu_item = 2130968620;
			
			public const int design_text_input_password_icon = 2130968621;
			
			public const int fill_stroke_layout = 2130968622;
			
			public const int FlyoutContent = 2130968623;
			
			public const int headertoolbar_layout = 2130968624;
			
			public const int imageeditor_layout = 2130968625;
			
			public const int lb_action_1_line = 2130968626;
			
			public const int lb_action_2_lines = 2130968627;
			
			public const int lb_background_window = 2130968628;
			
			public const int lb_browse_fragment = 2130968629;
			
			public const int lb_browse_title = 2130968630;
			
			public const int lb_control_bar = 2130968631;
			
			public const int lb_control_button_primary = 2130968632;
			
			public const int lb_control_button_secondary = 2130968633;
			
			public const int lb_details_description = 2130968634;
			
			public const int lb_details_fragment = 2130968635;
			
			public const int lb_details_overview = 2130968636;
			
			public const int lb_divider = 2130968637;
			
			public const int lb_error_fragment = 2130968638;
			
			public const int lb_fullwidth_details_overview = 2130968639;
			
			public const int lb_fullwidth_details_overview_logo = 2130968640;
			
			public const int lb_guidance = 2130968641;
			
			public const int lb_guidedactions = 2130968642;
			
			public const int lb_guidedactions_datepicker_item = 2130968643;
			
			public const int lb_guidedactions_item = 2130968644;
			
			public const int lb_guidedbuttonactions = 2130968645;
			
			public const int lb_guidedstep_background = 2130968646;
			
			public const int lb_guidedstep_fragment = 2130968647;
			
			public const int lb_header = 2130968648;
			
			public const int lb_headers_fragment = 2130968649;
			
			public const int lb_image_card_view = 2130968650;
			
			public const int lb_image_card_view_themed_badge_left = 2130968651;
			
			public const int lb_image_card_view_themed_badge_right = 2130968652;
			
			public const int lb_image_card_view_themed_content = 2130968653;
			
			public const int lb_image_card_view_themed_title = 2130968654;
			
			public const int lb_list_row = 2130968655;
			
			public const int lb_list_row_hovercard = 2130968656;
			
			public const int lb_media_item_number_view_flipper = 2130968657;
			
			public const int lb_media_list_header = 2130968658;
			
			public const int lb_onboarding_fragment = 2130968659;
			
			public const int lb_picker = 2130968660;
			
			public const int lb_picker_column = 2130968661;
			
			public const int lb_picker_item = 2130968662;
			
			public const int lb_picker_separator = 2130968663;
			
			public const int lb_playback_controls = 2130968664;
			
			public const int lb_playback_controls_row = 2130968665;
			
			public const int lb_playback_fragment = 2130968666;
			
			public const int lb_playback_now_playing_bars = 2130968667;
			
			public const int lb_playback_transport_controls = 2130968668;
			
			public const int lb_playback_transport_controls_row = 2130968669;
			
			public const int lb_row_container = 2130968670;
			
			public const int lb_row_header = 2130968671;
			
			public const int lb_row_media_item = 2130968672;
			
			public const int lb_row_media_item_action = 2130968673;
			
			public const int lb_rows_fragment = 2130968674;
			
			public const int lb_search_bar = 2130968675;
			
			public const int lb_search_fragment = 2130968676;
			
			public const int lb_search_orb = 2130968677;
			
			public const int lb_section_header = 2130968678;
			
			public const int lb_shadow = 2130968679;
			
			public const int lb_speech_orb = 2130968680;
			
			public const int lb_title_view = 2130968681;
			
			public const int lb_vertical_grid = 2130968682;
			
			public const int lb_vertical_grid_fragment = 2130968683;
			
			public const int lb_video_surface = 2130968684;
			
			public const int mr_chooser_dialog = 2130968685;
			
			public const int mr_chooser_list_item = 2130968686;
			
			public const int mr_controller_material_dialog_b = 2130968687;
			
			public const int mr_controller_volume_item = 2130968688;
			
			public const int mr_playback_control = 2130968689;
			
			public const int mr_volume_control = 2130968690;
			
			public const int notification_action = 2130968691;
			
			public const int notification_action_tombstone = 2130968692;
			
			public const int notification_media_action = 2130968693;
			
			public const int notification_media_cancel_action = 2130968694;
			
			public const int notification_template_big_media = 2130968695;
			
			public const int notification_template_big_media_custom = 2130968696;
			
			public const int notification_template_big_media_narrow = 2130968697;
			
			public const int notification_template_big_media_narrow_custom = 2130968698;
			
			public const int notification_template_custom_big = 2130968699;
			
			public const int notification_template_icon_group = 2130968700;
			
			public const int notification_template_lines_media = 2130968701;
			
			public const int notification_template_media = 2130968702;
			
			public const int notification_template_media_custom = 2130968703;
			
			public const int notification_template_part_chronometer = 2130968704;
			
			public const int notification_template_part_time = 2130968705;
			
			/// <summary>
			/// Same name as Id.opacityslider but type byte 0x04, not 0x0C: 0x7F040082 names the
			/// layout file to inflate, and the view inside it is found with the Id constant.
			/// </summary>
			public const int opacityslider = 2130968706;
			
			public const int path_layout = 2130968707;
			
			public const int RootLayout = 2130968708;
			
			public const int scanner = 2130968709;
			
			public const int select_dialog_item_material = 2130968710;
			
			public const int select_dialog_multichoice_material = 2130968711;
			
			public const int select_dialog_singlechoice_material = 2130968712;
			
			public const int sfautocomplete_layout = 2130968713;
			
			public const int sfcomboBox_layout = 2130968714;
			
			public const int shape_colors_layout = 2130968715;
			
			public const int shapes_layout = 2130968716;
			
			public const int ShellContent = 2130968717;
			
			public const int signature_pad_layout = 2130968718;
			
			/// <summary>
			/// Layout file with the same name as Id.slider; inflate with this value and look up the
			/// view with the Id value.
			/// </summary>
			public const int slider = 2130968719;
			
			public const int stroke_fill_layout = 2130968720;
			
			public const int support_simple_spinner_dropdown_item = 2130968721;
			
			public const int Tabbar = 2130968722;
			
			public const int text_layout = 2130968723;
			
			public const int thickness_layout = 2130968724;
			
			public const int Toolbar = 2130968725;
			
			public const int toolbar_layout = 2130968726;
			
			public const int tooltip = 2130968727;
			
			public const int transforms_layout = 2130968728;
			
			/// <summary>
			/// Last Layout entry: 2130968729 = 0x7F040099, entry 153.
			/// </summary>
			public const int video_surface_fragment = 2130968729;
			
			/// <summary>
			/// Runs once, on type initialization of Layout, not on reads of its const fields.
			/// </summary>
			static Layout()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			/// <summary>
			/// Private so that Layout is never instantiated; only its constants are meant to be
			/// used.
			/// </summary>
			private Layout()
			{
			}
		}
		
		/// <summary>
		/// Mipmap IDs use type byte 0x03; Icon is 0x7F030000 and launcher_foreground is 0x7F030001.
		/// </summary>
		public class Mipmap
		{
			
			public const int Icon = 2130903040;
			
			public const int launcher_foreground = 2130903041;
			
			/// <summary>
			/// Runs once, on type initialization of Mipmap, not on reads of its const fields.
			/// </summary>
			static Mipmap()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Mipmap()
			{
			}
		}
		
		/// <summary>
		/// IDs of files kept as raw resources, type byte 0x0A. The sound data is read by opening
		/// the raw resource stream with these IDs; the number itself is not a file handle or
		/// offset.
		/// </summary>
		public class Raw
		{
			
			/// <summary>
			/// 2131361792 = 0x7F0A0000, entry 0; the three below are entries 1 to 3.
			/// </summary>
			public const int lb_voice_failure = 2131361792;
			
			public const int lb_voice_no_input = 2131361793;
			
			public const int lb_voice_open = 2131361794;
			
			public const int lb_voice_success = 2131361795;
			
			/// <summary>
			/// Runs once, on type initialization of Raw, not on reads of its const fields.
			/// </summary>
			static Raw()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Raw()
			{
			}
		}
	}
}
#pragma warning restore 1591
