#pragma warning disable 1591

[assembly: global::Android.Runtime.ResourceDesignerAttribute("Velvivex.Android.Resource", IsApplication=true)]

namespace Velvivex.Android {
	
	
	/// <summary>
	///  Інструмент компіляції ресурсів, що не дає змоги втручатися
	///  Цей файл було автоматично створено за допомогою ресурсів/Resource.Designed.cs.template під час збирання. Всі
	///  зміни внесені до цього файлу будуть втрачені під час його перебудування. Виправлення  
	///  повинні зробляти до шаблонного файлу Resource.Designer.cs
	/// </summary>
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
	public partial class Resource {
		
		public partial class Animation {
			
			public const int abc_fade_in = 2130771968;
			
			public const int abc_fade_out = 2130771969;
			
			public const int anim_slide_in_left = 2130771970;
			
			public const int anim_slide_out_left = 2130771971;
			
			public const int bottom_in = 2130771972;
			
			public const int bottom_out = 2130771973;
			
			public const int fadein = 2130771974;
			
			public const int fadein_stop = 2130771975;
			
			public const int slide_in = 2130771976;
			
			public const int slide_out = 2130771977;
			
			public const int slideout_bottom = 2130771978;
			
			public const int slideout_bottom_backward = 2130771979;
			
			public const int top_in = 2130771980;
			
			public const int top_out = 2130771981;
			
			static Animation() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Animation() {
			}
		}
		
		public partial class Attribute {
			
			public const int image = 2130903040;
			
			static Attribute() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Attribute() {
			}
		}
		
		public partial class Color {
			
			public const int black = 2131034112;
			
			public const int blue_color_picker = 2131034113;
			
			public const int brown_color_picker = 2131034114;
			
			public const int conditionWordColor = 2131034115;
			
			public const int green_color_picker = 2131034116;
			
			public const int orange_color_picker = 2131034117;
			
			public const int red_color_picker = 2131034118;
			
			public const int red_orange_color_picker = 2131034119;
			
			public const int signature_color = 2131034120;
			
			public const int sky_blue_color_picker = 2131034121;
			
			public const int violet_color_picker = 2131034122;
			
			public const int watermark_color = 2131034123;
			
			public const int white = 2131034124;
			
			public const int yellow_color_picker = 2131034125;
			
			public const int yellow_green_color_picker = 2131034126;
			
			static Color() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Color() {
			}
		}
		
		public partial class Drawable {
			
			public const int icons8_photo_editor_64x64_eraser = 2131165184;
			
			public const int icons8_photo_editor_64x64_paint = 2131165185;
			
			public const int icons8_photo_editor_64x64_text = 2131165186;
			
			public const int pin = 2131165187;
			
			static Drawable() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Drawable() {
			}
		}
		
		public partial class Id {
			
			public const int action0 = 2131296264;
			
			public const int actions = 2131296282;
			
			public const int action_bar = 2131296265;
			
			public const int action_bar_activity_content = 2131296266;
			
			public const int action_bar_container = 2131296267;
			
			public const int action_bar_root = 2131296268;
			
			public const int action_bar_spinner = 2131296269;
			
			public const int action_bar_subtitle = 2131296270;
			
			public const int action_bar_title = 2131296271;
			
			public const int action_container = 2131296272;
			
			public const int action_context_bar = 2131296273;
			
			public const int action_divider = 2131296274;
			
			public const int action_image = 2131296275;
			
			public const int action_menu_divider = 2131296276;
			
			public const int action_menu_presenter = 2131296277;
			
			public const int action_mode_bar = 2131296278;
			
			public const int action_mode_bar_stub = 2131296279;
			
			public const int action_mode_close_button = 2131296280;
			
			public const int action_text = 2131296281;
			
			public const int activity_chooser_view_content = 2131296283;
			
			public const int add = 2131296284;
			
			public const int add_text_color_picker_recycler_view = 2131296285;
			
			public const int add_text_color_picker_relative_layout = 2131296286;
			
			public const int add_text_done_tv = 2131296287;
			
			public const int add_text_edit_text = 2131296288;
			
			public const int adjust_height = 2131296289;
			
			public const int adjust_width = 2131296290;
			
			public const int alertTitle = 2131296291;
			
			public const int all = 2131296292;
			
			public const int ALT = 2131296256;
			
			public const int always = 2131296293;
			
			public const int async = 2131296294;
			
			public const int auto = 2131296295;
			
			public const int beginning = 2131296296;
			
			public const int blocking = 2131296297;
			
			public const int bottom = 2131296298;
			
			public const int btn_add = 2131296299;
			
			public const int btn_approve = 2131296300;
			
			public const int btn_available_job = 2131296301;
			
			public const int btn_back = 2131296302;
			
			public const int btn_cancel = 2131296303;
			
			public const int btn_claim = 2131296304;
			
			public const int btn_delete = 2131296305;
			
			public const int btn_done = 2131296306;
			
			public const int btn_draft = 2131296307;
			
			public const int btn_job = 2131296308;
			
			public const int btn_login = 2131296309;
			
			public const int btn_logout = 2131296310;
			
			public const int btn_map = 2131296311;
			
			public const int btn_new_claim = 2131296312;
			
			public const int btn_new_job = 2131296313;
			
			public const int btn_new_ot_request = 2131296314;
			
			public const int btn_oms = 2131296315;
			
			public const int btn_ot_request = 2131296316;
			
			public const int btn_ot_reset = 2131316256;
			
			public const int btn_pause = 2131296317;
			
			public const int btn_query = 2131296318;
			
			public const int btn_reject = 2131296319;
			
			public const int btn_save = 2131296320;
			
			public const int btn_save_as_draft = 2131296321;
			
			public const int btn_send = 2131296322;
			
			public const int btn_sign_on_duty = 2131296323;
			
			public const int btn_start = 2131296324;
			
			public const int btn_stop = 2131296325;
			
			public const int btn_submit = 2131296326;
			
			public const int btn_switch_route = 2131296327;
			
			public const int btn_update = 2131296328;
			
			public const int buttonPanel = 2131296329;
			
			public const int button_add_response = 2131296330;
			
			public const int button_attachment = 2131296331;
			
			public const int button_login = 2131296332;
			
			public const int button_refresh = 2131296333;
			
			public const int button_send = 2131296334;
			
			public const int button_update = 2131296335;
			
			public const int calligraphy_tag_id = 2131296336;
			
			public const int cancel_action = 2131296337;
			
			public const int cb_ot_chargeable = 2131316257;
			
			public const int center = 2131296338;
			
			public const int center_horizontal = 2131296339;
			
			public const int center_vertical = 2131296340;
			
			public const int checkbox = 2131296341;
			
			public const int checkbox_list = 2131296342;
			
			public const int chronometer = 2131296343;
			
			public const int clip_horizontal = 2131296344;
			
			public const int clip_vertical = 2131296345;
			
			public const int collapseActionView = 2131296346;
			
			public const int color_picker_view = 2131296347;
			
			public const int container = 2131296348;
			
			public const int content = 2131296349;
			
			public const int contentPanel = 2131296350;
			
			public const int coordinator = 2131296351;
			
			public const int CTRL = 2131296257;
			
			public const int custom = 2131296352;
			
			public const int customPanel = 2131296353;
			
			public const int dark = 2131296354;
			
			public const int decor_content_parent = 2131296355;
			
			public const int default_activity_button = 2131296356;
			
			public const int design_bottom_sheet = 2131296357;
			
			public const int design_menu_item_action_area = 2131296358;
			
			public const int design_menu_item_action_area_stub = 2131296359;
			
			public const int design_menu_item_text = 2131296360;
			
			public const int design_navigation_view = 2131296361;
			
			public const int disableHome = 2131296362;
			
			public const int dropdown = 2131296363;
			
			public const int edit_query = 2131296364;
			
			public const int end = 2131296365;
			
			public const int end_padder = 2131296366;
			
			public const int enterAlways = 2131296367;
			
			public const int enterAlwaysCollapsed = 2131296368;
			
			public const int et_comment = 2131296369;
			
			public const int et_email = 2131296370;
			
			public const int et_ot_remarks = 2131316258;
			
			public const int et_ot_technician = 2131316259;
			
			public const int et_password = 2131296371;
			
			public const int et_retype_password = 2131296372;
			
			public const int et_search = 2131296373;
			
			public const int exitUntilCollapsed = 2131296374;
			
			public const int expanded_menu = 2131296376;
			
			public const int expand_activities_button = 2131296375;
			
			public const int extra_single_text_box = 2131296377;
			
			public const int fill = 2131296378;
			
			public const int fill_horizontal = 2131296379;
			
			public const int fill_vertical = 2131296380;
			
			public const int @fixed = 2131296381;
			
			public const int forever = 2131296382;
			
			public const int frmBorder = 2131296383;
			
			public const int FUNCTION = 2131296258;
			
			public const int ghost_view = 2131296384;
			
			public const int googlemap = 2131296385;
			
			public const int home = 2131296386;
			
			public const int homeAsUp = 2131296387;
			
			public const int hybrid = 2131296388;
			
			public const int icon = 2131296389;
			
			public const int icon_group = 2131296390;
			
			public const int icon_only = 2131296391;
			
			public const int ifRoom = 2131296392;
			
			public const int image = 2131296393;
			
			public const int imgFilterView = 2131296394;
			
			public const int imgPhotoEditorClose = 2131296395;
			
			public const int imgPhotoEditorImage = 2131296396;
			
			public const int imgRedo = 2131296397;
			
			public const int imgToolIcon = 2131296398;
			
			public const int imgUndo = 2131296399;
			
			public const int info = 2131296400;
			
			public const int input_email = 2131296401;
			
			public const int input_message = 2131296402;
			
			public const int input_name = 2131296403;
			
			public const int input_password = 2131296404;
			
			public const int input_subject = 2131296405;
			
			public const int italic = 2131296406;
			
			public const int item_touch_helper_previous_elevation = 2131296407;
			
			public const int label_author = 2131296408;
			
			public const int label_date = 2131296409;
			
			public const int label_last_updated = 2131296410;
			
			public const int label_message = 2131296411;
			
			public const int label_text = 2131296412;
			
			public const int label_title = 2131296413;
			
			public const int label_version = 2131296414;
			
			public const int largeLabel = 2131296415;
			
			public const int left = 2131296416;
			
			public const int light = 2131296417;
			
			public const int line1 = 2131296418;
			
			public const int line3 = 2131296419;
			
			public const int listMode = 2131296420;
			
			public const int list_attachments = 2131296421;
			
			public const int list_feedback_messages = 2131296422;
			
			public const int list_item = 2131296423;
			
			public const int ll_acknowledge = 2131296424;
			
			public const int ll_button = 2131296425;
			
			public const int ll_content = 2131296426;
			
			public const int ll_delete = 2131296427;
			
			public const int ll_download = 2131296428;
			
			public const int ll_footer_view = 2131296429;
			
			public const int ll_header = 2131296430;
			
			public const int ll_header_view = 2131296431;
			
			public const int ll_save = 2131296432;
			
			public const int ll_tab_menu_bg = 2131296433;
			
			public const int ll_tab_menu_content = 2131296434;
			
			public const int lv_attachments = 2131296435;
			
			public const int lv_claims = 2131296436;
			
			public const int lv_comments = 2131296437;
			
			public const int lv_createclaim = 2131296438;
			
			public const int lv_jobs = 2131296439;
			
			public const int lv_requests = 2131296440;
			
			public const int lv_workcosts = 2131296441;
			
			public const int masked = 2131296442;
			
			public const int media_actions = 2131296443;
			
			public const int menu = 2131296444;
			
			public const int message = 2131296445;
			
			public const int META = 2131296259;
			
			public const int middle = 2131296446;
			
			public const int mini = 2131296447;
			
			public const int multiple_text_box = 2131296448;
			
			public const int multiply = 2131296449;
			
			public const int MvvmCrossTagId = 2131296260;
			
			public const int MvxBindingTagUnique = 2131296261;
			
			public const int navigation_header_container = 2131296450;
			
			public const int never = 2131296451;
			
			public const int none = 2131296452;
			
			public const int normal = 2131296453;
			
			public const int notification_background = 2131296454;
			
			public const int notification_main_column = 2131296455;
			
			public const int notification_main_column_container = 2131296456;
			
			public const int parallax = 2131296457;
			
			public const int parentPanel = 2131296458;
			
			public const int parent_matrix = 2131296459;
			
			public const int photoEditorView = 2131296460;
			
			public const int pin = 2131296461;
			
			public const int progress_circular = 2131296462;
			
			public const int progress_horizontal = 2131296463;
			
			public const int radio = 2131296464;
			
			public const int radioBtn = 2131296465;
			
			public const int radio_list = 2131296466;
			
			public const int right = 2131296467;
			
			public const int right_icon = 2131296468;
			
			public const int right_side = 2131296469;
			
			public const int rvColors = 2131296470;
			
			public const int rvConstraintTools = 2131296471;
			
			public const int rvFilterView = 2131296472;
			
			public const int satellite = 2131296473;
			
			public const int save_image_matrix = 2131296474;
			
			public const int save_non_transition_alpha = 2131296475;
			
			public const int save_scale_type = 2131296476;
			
			public const int sbOpacity = 2131296477;
			
			public const int sbSize = 2131296478;
			
			public const int screen = 2131296479;
			
			public const int scroll = 2131296480;
			
			public const int scrollable = 2131296484;
			
			public const int scrollIndicatorDown = 2131296481;
			
			public const int scrollIndicatorUp = 2131296482;
			
			public const int scrollView = 2131296483;
			
			public const int search_badge = 2131296485;
			
			public const int search_bar = 2131296486;
			
			public const int search_button = 2131296487;
			
			public const int search_close_btn = 2131296488;
			
			public const int search_edit_frame = 2131296489;
			
			public const int search_go_btn = 2131296490;
			
			public const int search_mag_icon = 2131296491;
			
			public const int search_plate = 2131296492;
			
			public const int search_src_text = 2131296493;
			
			public const int search_voice_btn = 2131296494;
			
			public const int select_dialog_listview = 2131296495;
			
			public const int SHIFT = 2131296262;
			
			public const int shortcut = 2131296496;
			
			public const int showCustom = 2131296497;
			
			public const int showHome = 2131296498;
			
			public const int showTitle = 2131296499;
			
			public const int signature_pad = 2131296500;
			
			public const int single_text_box = 2131296501;
			
			public const int smallLabel = 2131296502;
			
			public const int snackbar_action = 2131296503;
			
			public const int snackbar_text = 2131296504;
			
			public const int snap = 2131296505;
			
			public const int spacer = 2131296529;
			
			public const int split_action_bar = 2131296530;
			
			public const int sp_allowance_type = 2131296506;
			
			public const int sp_attachment_types = 2131296507;
			
			public const int sp_callback_priorities = 2131296508;
			
			public const int sp_causes_of_problem = 2131296509;
			
			public const int sp_checklist = 2131296510;
			
			public const int sp_claim_type = 2131296511;
			
			public const int sp_completes = 2131296512;
			
			public const int sp_dropdown = 2131296513;
			
			public const int sp_job_type = 2131296514;
			
			public const int sp_job_urgent = 2131296515;
			
			public const int sp_ot_requests = 2131296516;
			
			public const int sp_ot_type = 2131296517;
			
			public const int sp_priorities = 2131296518;
			
			public const int sp_reason = 2131296519;
			
			public const int sp_resolution = 2131296520;
			
			public const int sp_resolutions = 2131296521;
			
			public const int sp_routes = 2131296522;
			
			public const int sp_status = 2131296523;
			
			public const int sp_technicians = 2131296524;
			
			public const int sp_transport_type = 2131296525;
			
			public const int sp_types_of_problem = 2131296526;
			
			public const int sp_types_of_service = 2131296527;
			
			public const int sp_types_of_work = 2131296528;
			
			public const int src_atop = 2131296531;
			
			public const int src_in = 2131296532;
			
			public const int src_over = 2131296533;
			
			public const int standard = 2131296534;
			
			public const int start = 2131296535;
			
			public const int status_bar_latest_event_content = 2131296536;
			
			public const int submenuarrow = 2131296537;
			
			public const int submit_area = 2131296538;
			
			public const int SYM = 2131296263;
			
			public const int tabMode = 2131296539;
			
			public const int terrain = 2131296540;
			
			public const int text = 2131296541;
			
			public const int text2 = 2131296542;
			
			public const int textinput_counter = 2131296551;
			
			public const int textinput_error = 2131296552;
			
			public const int textSpacerNoButtons = 2131296543;
			
			public const int textSpacerNoTitle = 2131296544;
			
			public const int textView3 = 2131296545;
			
			public const int textView4 = 2131296546;
			
			public const int textView5 = 2131296547;
			
			public const int textView6 = 2131296548;
			
			public const int text_headline = 2131296549;
			
			public const int text_input_password_toggle = 2131296550;
			
			public const int time = 2131296553;
			
			public const int title = 2131296554;
			
			public const int titleDividerNoCustom = 2131296555;
			
			public const int title_template = 2131296556;
			
			public const int top = 2131296557;
			
			public const int topPanel = 2131296558;
			
			public const int touch_outside = 2131296559;
			
			public const int transition_current_scene = 2131296560;
			
			public const int transition_layout_save = 2131296561;
			
			public const int transition_position = 2131296562;
			
			public const int transition_scene_layoutid_cache = 2131296563;
			
			public const int transition_transform = 2131296564;
			
			public const int tvPhotoEditorText = 2131296565;
			
			public const int tv_all_tabs = 2131296566;
			
			public const int tv_header = 2131296567;
			
			public const int tv_ot_actual = 2131316260;
			
			public const int tv_ot_break = 2131316261;
			
			public const int tv_ot_date_from = 2131316262;
			
			public const int tv_ot_date_to = 2131316263;
			
			public const int tv_ot_employee = 2131316264;
			
			public const int tv_ot_end = 2131316265;
			
			public const int tv_ot_hours = 2131316266;
			
			public const int tv_ot_number = 2131316267;
			
			public const int tv_ot_start = 2131316268;
			
			public const int tv_ot_status = 2131316269;
			
			public const int tv_ot_total = 2131316270;
			
			public const int tv_title = 2131296568;
			
			public const int txtBrushSize = 2131296569;
			
			public const int txtCurrentTool = 2131296570;
			
			public const int txtFilterName = 2131296571;
			
			public const int txtOpacity = 2131296572;
			
			public const int txtTool = 2131296573;
			
			public const int uniform = 2131296574;
			
			public const int up = 2131296575;
			
			public const int useLogo = 2131296576;
			
			public const int viewpager = 2131296579;
			
			public const int view_header = 2131296577;
			
			public const int view_offset_helper = 2131296578;
			
			public const int visible = 2131296580;
			
			public const int web_update_details = 2131296581;
			
			public const int wide = 2131296582;
			
			public const int withText = 2131296583;
			
			public const int wrap_content = 2131296584;
			
			public const int wrapper_attachments = 2131296585;
			
			public const int wrapper_feedback = 2131296586;
			
			public const int wrapper_feedback_scroll = 2131296587;
			
			public const int wrapper_messages = 2131296588;
			
			public const int wrapper_messages_buttons = 2131296589;
			
			public const int bd_code = 2131313256;
			
			public const int bd_defect_cause = 2131313258;
			
			public const int bd_feedback = 2131313259;
			
			public const int bd_sub_code = 2131313257;
			
			public const int brushOpacity = 2131296590;
			
			public const int brushSize = 2131296591;
			
			public const int btnAddItem = 2131296592;
			
			public const int btnAddMaterialItem = 2131296593;
			
			public const int btnAssignment = 2131313276;
			
			public const int btnBack = 2131296594;
			
			public const int btnCall = 2131296595;
			
			public const int btnCancel = 2131296596;
			
			public const int btnClose = 2131296597;
			
			public const int btnClosure = 2131313278;
			
			public const int btnConfirmDate = 2131296598;
			
			public const int btnCopy = 2131296599;
			
			public const int btnCreate = 2131296600;
			
			public const int btnCreateClaims = 2131296601;
			
			public const int btnDone = 2131296602;
			
			public const int btnExecution = 2131313277;
			
			public const int btnJobDetailsBack = 2131296603;
			
			public const int btnLastClaims = 2131296604;
			
			public const int btnMenu = 2131312256;
			
			public const int btnReset = 2131315258;
			
			public const int btnSave = 2131296605;
			
			public const int btnSend = 2131296606;
			
			public const int btnSubmit = 2131296607;
			
			public const int btnUploadFile = 2131315266;
			
			public const int button_container = 2131296608;
			
			public const int chkChargeable = 2131315269;
			
			public const int cl_clients_feedback = 2131313312;
			
			public const int cl_job_done = 2131313314;
			
			public const int cl_part_replaced = 2131313315;
			
			public const int cl_site_observation = 2131313313;
			
			public const int content_frame = 2131296609;
			
			public const int contentLayout = 2131296610;
			
			public const int drawer = 2131296611;
			
			public const int emh_date_from = 2131317256;
			
			public const int emh_date_to = 2131317257;
			
			public const int emh_generate_report = 2131317258;
			
			public const int emh_site_block_unit = 2131317259;
			
			public const int etEmail = 2131296612;
			
			public const int etNewPassword = 2131311256;
			
			public const int etPassword = 2131311257;
			
			public const int etRetypePassword = 2131296613;
			
			public const int fj_actual_end_from = 2131313298;
			
			public const int fj_actual_end_to = 2131313299;
			
			public const int fj_actual_start_from = 2131313296;
			
			public const int fj_actual_start_to = 2131313297;
			
			public const int fj_description = 2131313291;
			
			public const int fj_equipment = 2131313290;
			
			public const int fj_reset = 2131313300;
			
			public const int fj_schedule_end_from = 2131313294;
			
			public const int fj_schedule_end_to = 2131313295;
			
			public const int fj_schedule_start_from = 2131313292;
			
			public const int fj_schedule_start_to = 2131313293;
			
			public const int frame_container = 2131296614;
			
			public const int ibFilter = 2131312257;
			
			public const int imgCloseEditor = 2131296615;
			
			public const int imgSaveEditImage = 2131296616;
			
			public const int jd_arrive = 2131313311;
			
			public const int jd_description = 2131313308;
			
			public const int jd_email = 2131313305;
			
			public const int jd_equipment = 2131313301;
			
			public const int jd_mobile = 2131313306;
			
			public const int jd_name = 2131313304;
			
			public const int jd_phone = 2131313307;
			
			public const int jd_remarks = 2131313303;
			
			public const int jd_schedule_end = 2131313310;
			
			public const int jd_schedule_start = 2131313309;
			
			public const int jd_urgent = 2131313302;
			
			public const int job_summary_frame_chart = 2131296617;
			
			public const int jsv_route = 2131296618;
			
			public const int list_container = 2131296619;
			
			public const int llKeyboardView = 2131296620;
			
			public const int llSave = 2131296621;
			
			public const int login_button_login = 2131296622;
			
			public const int login_forget_password = 2131311258;
			
			public const int login_password_text = 2131296623;
			
			public const int login_show_password = 2131311259;
			
			public const int login_user_text = 2131311260;
			
			public const int lvAttachments = 2131296624;
			
			public const int lvClaimHistory = 2131296625;
			
			public const int lvComments = 2131296626;
			
			public const int lvEquipmentHistorys = 2131296627;
			
			public const int lvJobs = 2131296628;
			
			public const int lvMasterClaimsList = 2131296629;
			
			public const int lvOTRequests = 2131296630;
			
			public const int lvRoutes = 2131312258;
			
			public const int lvTechnicians = 2131317260;
			
			public const int lvWorkCost = 2131296631;
			
			public const int main_container_about_button = 2131296632;
			
			public const int main_container_alarm_button = 2131296633;
			
			public const int main_container_arrow_button = 2131296634;
			
			public const int main_container_button = 2131296635;
			
			public const int main_container_draw_button = 2131296636;
			
			public const int main_container_finish_button = 2131296637;
			
			public const int main_container_instruction_button = 2131296638;
			
			public const int main_container_menu = 2131296639;
			
			public const int main_container_my_job_button = 2131296640;
			
			public const int main_container_route_button = 2131296641;
			
			public const int main_container_scan_button = 2131296642;
			
			public const int main_container_settings_button = 2131296643;
			
			public const int main_container_summary_button = 2131296644;
			
			public const int map = 2131296645;
			
			public const int refreshLayout = 2131312259;
			
			public const int rootView = 2131296646;
			
			public const int rs_actual_end = 2131313263;
			
			public const int rs_actual_start = 2131313262;
			
			public const int rs_description = 2131313261;
			
			public const int rs_equipment_down = 2131313260;
			
			public const int sCausesOfProblem = 2131296647;
			
			public const int search_view_text = 2131296648;
			
			public const int sg_clear_first = 2131313268;
			
			public const int sg_clear_second = 2131313271;
			
			public const int sg_clear_third = 2131313274;
			
			public const int sg_name = 2131313265;
			
			public const int sg_name_first = 2131313266;
			
			public const int sg_name_second = 2131313269;
			
			public const int sg_name_third = 2131313272;
			
			public const int sg_sign_first = 2131313267;
			
			public const int sg_sign_second = 2131313270;
			
			public const int sg_sign_third = 2131313273;
			
			public const int sg_verified = 2131313264;
			
			public const int signaturePadView = 2131296649;
			
			public const int signaturePadViewFirst = 2131296650;
			
			public const int signaturePadViewSecond = 2131296651;
			
			public const int signaturePadViewThird = 2131296652;
			
			public const int sJobTypes = 2131296653;
			
			public const int sOTTypes = 2131296654;
			
			public const int sp_checklists = 2131296655;
			
			public const int sp_jobType = 2131296656;
			
			public const int sp_otType = 2131296657;
			
			public const int spAllowanceTypes = 2131296658;
			
			public const int spCallbackPriorities = 2131296659;
			
			public const int spCausesOfProblem = 2131296660;
			
			public const int spClaimTypes = 2131296661;
			
			public const int spCompletes = 2131296662;
			
			public const int spinner_date_type = 2131296663;
			
			public const int spJobUrgent = 2131296664;
			
			public const int spOTRequests = 2131296665;
			
			public const int spPriorities = 2131296666;
			
			public const int spResolutions = 2131296667;
			
			public const int spRoutes = 2131296668;
			
			public const int spTransportTypes = 2131296669;
			
			public const int spTypeOfProblem = 2131296670;
			
			public const int spTypesOfProblem = 2131296671;
			
			public const int spTypesOfService = 2131296672;
			
			public const int spTypesOfWork = 2131296673;
			
			public const int sReasons = 2131296674;
			
			public const int sResolutions = 2131296675;
			
			public const int sRoute = 2131296676;
			
			public const int sTypesOfProblem = 2131296677;
			
			public const int sTypesOfService = 2131296678;
			
			public const int tabAttachment = 2131313288;
			
			public const int tabAttachments = 2131315260;
			
			public const int tabChecklist = 2131313284;
			
			public const int tabChecklistForSafety = 2131313285;
			
			public const int tabComment = 2131313287;
			
			public const int tabComments = 2131315261;
			
			public const int tabDetails = 2131315259;
			
			public const int tabEquipmentMaintenanceHistory = 2131313289;
			
			public const int tabMenuBg = 2131296679;
			
			public const int tabMenuContent = 2131296680;
			
			public const int tabResolution = 2131313280;
			
			public const int tabSignature = 2131313286;
			
			public const int tabTechnicians = 2131313281;
			
			public const int tabTechnicianTrackingHistory = 2131313283;
			
			public const int tabWorkAssignmentHistory = 2131313282;
			
			public const int textview_name = 2131296681;
			
			public const int tf_technician = 2131313275;
			
			public const int toolbar_container = 2131296682;
			
			public const int txtAllowanceEnd = 2131315271;
			
			public const int txtAllowanceStart = 2131315270;
			
			public const int txtAmount = 2131315280;
			
			public const int txtBody = 2131296683;
			
			public const int txtClaimDateFrom = 2131315256;
			
			public const int txtClaimDateTo = 2131315257;
			
			public const int txtClaimNumber = 2131315262;
			
			public const int txtDateOfClaims = 2131315265;
			
			public const int txtDestinationFrom = 2131315277;
			
			public const int txtDestinationTo = 2131315278;
			
			public const int txtDistance = 2131315279;
			
			public const int txtEmployee = 2131315264;
			
			public const int txtFileDescription = 2131315268;
			
			public const int txtFileName = 2131315267;
			
			public const int txtKeyword = 2131296684;
			
			public const int txtOdometerFrom = 2131315275;
			
			public const int txtOdometerTo = 2131315276;
			
			public const int txtRemarks = 2131315281;
			
			public const int txtSearchBox = 2131296685;
			
			public const int txtStatus = 2131315263;
			
			public const int txtTransportEnd = 2131315273;
			
			public const int txtTransportStart = 2131315272;
			
			public const int txtVehicleNumber = 2131315274;
			
			public const int v_color_picker = 2131296686;
			
			public const int viewAdd = 2131296687;
			
			static Id() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Id() {
			}
		}
		
		public partial class Integer {
			
			public const int abc_config_activityDefaultDur = 2131361792;
			
			public const int abc_config_activityShortDur = 2131361793;
			
			public const int app_bar_elevation_anim_duration = 2131361794;
			
			public const int bottom_sheet_slide_duration = 2131361795;
			
			public const int cancel_button_image_alpha = 2131361796;
			
			public const int config_tooltipAnimTime = 2131361797;
			
			public const int design_snackbar_text_max_lines = 2131361798;
			
			public const int google_play_services_version = 2131361799;
			
			public const int hide_password_duration = 2131361800;
			
			public const int show_password_duration = 2131361801;
			
			public const int status_bar_notification_info_maxnum = 2131361802;
			
			static Integer() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Integer() {
			}
		}
		
		public partial class Layout {
			
			public const int abc_action_bar_title_item = 2131427328;
			
			public const int abc_action_bar_up_container = 2131427329;
			
			public const int abc_action_bar_view_list_nav_layout = 2131427330;
			
			public const int abc_action_menu_item_layout = 2131427331;
			
			public const int abc_action_menu_layout = 2131427332;
			
			public const int abc_action_mode_bar = 2131427333;
			
			public const int abc_action_mode_close_item_material = 2131427334;
			
			public const int abc_activity_chooser_view = 2131427335;
			
			public const int abc_activity_chooser_view_list_item = 2131427336;
			
			public const int abc_alert_dialog_button_bar_material = 2131427337;
			
			public const int abc_alert_dialog_material = 2131427338;
			
			public const int abc_alert_dialog_title_material = 2131427339;
			
			public const int abc_dialog_title_material = 2131427340;
			
			public const int abc_expanded_menu_layout = 2131427341;
			
			public const int abc_list_menu_item_checkbox = 2131427342;
			
			public const int abc_list_menu_item_icon = 2131427343;
			
			public const int abc_list_menu_item_layout = 2131427344;
			
			public const int abc_list_menu_item_radio = 2131427345;
			
			public const int abc_popup_menu_header_item_layout = 2131427346;
			
			public const int abc_popup_menu_item_layout = 2131427347;
			
			public const int abc_screen_content_include = 2131427348;
			
			public const int abc_screen_simple = 2131427349;
			
			public const int abc_screen_simple_overlay_action_mode = 2131427350;
			
			public const int abc_screen_toolbar = 2131427351;
			
			public const int abc_search_dropdown_item_icons_2line = 2131427352;
			
			public const int abc_search_view = 2131427353;
			
			public const int abc_select_dialog_material = 2131427354;
			
			public const int add_text_dialog = 2131427355;
			
			public const int AddClaimItem = 2131427356;
			
			public const int AddClaimItemView = 2131427357;
			
			public const int AttachmentFragment = 2131427358;
			
			public const int AttachmentItem = 2131427359;
			
			public const int BreakdownDialog = 2131427360;
			
			public const int ChangePasswordView = 2131427361;
			
			public const int CheckboxItem = 2131427362;
			
			public const int ChecklistForSafetyFragment = 2131427363;
			
			public const int ChecklistFragment = 2131427364;
			
			public const int ChecklistItem = 2131427365;
			
			public const int ChecklistView = 2131427366;
			
			public const int ClaimAttachmentFragment = 2131427367;
			
			public const int ClaimCommentItem = 2131427368;
			
			public const int ClaimCommentsFragment = 2131427369;
			
			public const int ClaimDetailsFragment = 2131427370;
			
			public const int ClaimDetailsView = 2131427371;
			
			public const int ClaimItem = 2131427372;
			
			public const int ClaimListFragment = 2131427373;
			
			public const int color_picker_item_list = 2131427374;
			
			public const int CommentFragment = 2131427375;
			
			public const int CommentItem = 2131427376;
			
			public const int CreateClaimFooter = 2131427377;
			
			public const int CreateClaimHeader = 2131427378;
			
			public const int CreateClaimView = 2131427379;
			
			public const int CreateJobView = 2131427380;
			
			public const int CreateOTRequestView = 2131427381;
			
			public const int CustomProgressDialog = 2131427382;
			
			public const int design_bottom_navigation_item = 2131427383;
			
			public const int design_bottom_sheet_dialog = 2131427384;
			
			public const int design_layout_snackbar = 2131427385;
			
			public const int design_layout_snackbar_include = 2131427386;
			
			public const int design_layout_tab_icon = 2131427387;
			
			public const int design_layout_tab_text = 2131427388;
			
			public const int design_menu_item_action_area = 2131427389;
			
			public const int design_navigation_item = 2131427390;
			
			public const int design_navigation_item_header = 2131427391;
			
			public const int design_navigation_item_separator = 2131427392;
			
			public const int design_navigation_item_subheader = 2131427393;
			
			public const int design_navigation_menu = 2131427394;
			
			public const int design_navigation_menu_item = 2131427395;
			
			public const int design_text_input_password_icon = 2131427396;
			
			public const int DropdownItem = 2131427397;
			
			public const int EditImageActivity = 2131427398;
			
			public const int EquipmentMaintenanceHistoryFragment = 2131427399;
			
			public const int EquipmentMaintenanceHistoryHeader = 2131427400;
			
			public const int EquipmentMaintenanceHistoryItem = 2131427401;
			
			public const int EquipmentMovementHistoryItem = 2131427402;
			
			public const int EquipmentMovementHistoryView = 2131427403;
			
			public const int FilterClaimView = 2131427404;
			
			public const int FilterJobView = 2131427405;
			
			public const int FilterOtRequestView = 2131427406;
			
			public const int FooterJobView = 2131427407;
			
			public const int ForgetPasswordView = 2131427408;
			
			public const int fragment_bottom_properties_dialog = 2131427409;
			
			public const int HeaderAttachmentView = 2131427410;
			
			public const int HeaderCommentView = 2131427411;
			
			public const int HeaderWorkCostView = 2131427412;
			
			public const int hockeyapp_activity_expiry_info = 2131427413;
			
			public const int hockeyapp_activity_feedback = 2131427414;
			
			public const int hockeyapp_activity_login = 2131427415;
			
			public const int hockeyapp_fragment_update = 2131427416;
			
			public const int hockeyapp_view_feedback_message = 2131427417;
			
			public const int JobButtons = 2131427418;
			
			public const int JobDetailsFragment = 2131427419;
			
			public const int JobFragment = 2131427420;
			
			public const int JobItem = 2131427421;
			
			public const int LeftSideMenu = 2131427422;
			
			public const int LoginView = 2131427423;
			
			public const int MainView = 2131427424;
			
			public const int MapDetailDialog = 2131427425;
			
			public const int MapFragment = 2131427426;
			
			public const int MultiSpinnerItem = 2131427427;
			
			public const int notification_action = 2131427428;
			
			public const int notification_action_tombstone = 2131427429;
			
			public const int notification_media_action = 2131427430;
			
			public const int notification_media_cancel_action = 2131427431;
			
			public const int notification_template_big_media = 2131427432;
			
			public const int notification_template_big_media_custom = 2131427433;
			
			public const int notification_template_big_media_narrow = 2131427434;
			
			public const int notification_template_big_media_narrow_custom = 2131427435;
			
			public const int notification_template_custom_big = 2131427436;
			
			public const int notification_template_icon_group = 2131427437;
			
			public const int notification_template_lines_media = 2131427438;
			
			public const int notification_template_media = 2131427439;
			
			public const int notification_template_media_custom = 2131427440;
			
			public const int notification_template_part_chronometer = 2131427441;
			
			public const int notification_template_part_time = 2131427442;
			
			public const int OtRequestDetailView = 2131427443;
			
			public const int OtRequestFragment = 2131427444;
			
			public const int OtRequestItem = 2131427445;
			
			public const int RadioItem = 2131427446;
			
			public const int ResolutionFragment = 2131427447;
			
			public const int row_editing_tools = 2131427448;
			
			public const int row_filter_view = 2131427449;
			
			public const int SearchItem = 2131427450;
			
			public const int SearchView = 2131427451;
			
			public const int select_dialog_item_material = 2131427452;
			
			public const int select_dialog_multichoice_material = 2131427453;
			
			public const int select_dialog_singlechoice_material = 2131427454;
			
			public const int SelectRouteDialog = 2131427455;
			
			public const int SelectRouteItem = 2131427456;
			
			public const int SignatureFragment = 2131427457;
			
			public const int SplashView = 2131427458;
			
			public const int support_simple_spinner_dropdown_item = 2131427459;
			
			public const int TechnicianDropdownItem = 2131427460;
			
			public const int TechnicianDropdownItem2 = 2131427461;
			
			public const int TechnicianItem = 2131427462;
			
			public const int TechnicianMovementHistoryHeader = 2131427463;
			
			public const int TechnicianMovementHistoryItem = 2131427464;
			
			public const int TechniciansFragment = 2131427465;
			
			public const int TechniciansHeader = 2131427466;
			
			public const int TechnicianTrackingHistoryFragment = 2131427467;
			
			public const int TechnicianTrackingHistoryHeader = 2131427468;
			
			public const int TechnicianTrackingHistoryItem = 2131427469;
			
			public const int tooltip = 2131427470;
			
			public const int UploadAttachmentDialog = 2131427471;
			
			public const int view_photo_editor_image = 2131427472;
			
			public const int view_photo_editor_text = 2131427473;
			
			public const int WorkAssignmentHistoryFragment = 2131427474;
			
			public const int WorkCostFragment = 2131427475;
			
			public const int WorkflowActionButtonItem = 2131427476;
			
			public const int WorkflowActionsView = 2131427477;
			
			public const int action_change_password = 2131427478;
			
			public const int action_claim_details = 2131427479;
			
			public const int action_create_claim = 2131427480;
			
			public const int activity_edit_image = 2131427481;
			
			public const int activity_equipment_movement_history = 2131427482;
			
			public const int activity_filter_claim = 2131427483;
			
			public const int activity_filter_job = 2131427484;
			
			public const int activity_filter_ot_request = 2131427485;
			
			public const int activity_forgot_password = 2131427486;
			
			public const int add_claim_item_view = 2131427487;
			
			public const int AddTextView = 2131427488;
			
			public const int custom_toolbar_workflow = 2131427489;
			
			public const int HeaderFooterView = 2131427490;
			
			public const int item_properties_spacebefore = 2131427491;
			
			public const int item_workflow_button = 2131427492;
			
			public const int job_summary_view = 2131427493;
			
			public const int layout_checklist_item = 2131427494;
			
			public const int login_view = 2131427495;
			
			public const int main_view = 2131427496;
			
			public const int ot_request_details_view = 2131427497;
			
			public const int screen_map = 2131427498;
			
			public const int screen_work_order_job = 2131427499;
			
			public const int screen_work_order_job_details = 2131427500;
			
			public const int screen_work_order_ot_request = 2131427501;
			
			public const int search_view = 2131427502;
			
			public const int splash_view = 2131427503;
			
			public const int TechnicianListViewItemHeader = 2131427504;
			
			public const int TechnicianWorkTrackingHistoryListViewItemHeader = 2131427505;
			
			public const int view_attachment = 2131427506;
			
			public const int view_checklist = 2131427507;
			
			public const int view_checklist_for_safety = 2131427508;
			
			public const int view_claim_attachment = 2131427509;
			
			public const int view_claim_comment = 2131427510;
			
			public const int view_claim_details_tab = 2131427511;
			
			public const int view_claim_list = 2131427512;
			
			public const int view_color_item = 2131427513;
			
			public const int view_comment = 2131427514;
			
			public const int view_equipment_maintenance_history = 2131427515;
			
			public const int view_list_footer_claim_details = 2131427516;
			
			public const int view_list_footer_loading = 2131427517;
			
			public const int view_list_header_attachment = 2131427518;
			
			public const int view_list_header_claim_details = 2131427519;
			
			public const int view_list_header_comment = 2131427520;
			
			public const int view_list_header_equipment_history = 2131427521;
			
			public const int view_start = 2131427522;
			
			public const int ViewCreateJob = 2131427523;
			
			public const int ViewCreateOTRequest = 2131427524;
			
			public const int WorkAssignmentHistoryListViewItemHeader = 2131427525;
			
			public const int WorkCostListViewItemHeader = 2131427526;
			
			static Layout() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Layout() {
			}
		}
		
		public partial class Mipmap {
			
			public const int ic_launcher = 2131492864;
			
			static Mipmap() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Mipmap() {
			}
		}
		
		public partial class String {
			
			public const int label_brush = 2131623936;
			
			public const int label_eraser = 2131623937;
			
			public const int label_filter = 2131623938;
			
			public const int label_text = 2131623939;
			
			static String() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private String() {
			}
		}
		
		public partial class Style {
			
			public const int progressingDialog = 2131689472;
			
			static Style() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Style() {
			}
		}
		
		public partial class Styleable {
			
			public static int[] CustomImageView = new int[] {
					2130903040};
			
			public const int CustomImageView_image = 0;
			
			static Styleable() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Styleable() {
			}
		}
	}
}
namespace _Microsoft.Android.Resource.Designer {
	
	// The namespace .NET for Android gives its resource designer assembly (Controls/CustomImageView.cs imports it).
	public partial class ResourceConstant {
	}
}
#pragma warning restore 1591
