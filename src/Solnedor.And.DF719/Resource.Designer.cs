namespace Solnedor.And.DF719
{
  

    public partial class Resource
    {

        public class Color
        {

            // aapt resource value: 0x7f060000
            public const int Gray = 2131099648;

            // aapt resource value: 0x7f060001
            public const int GreenYellow = 2131099649;

            // aapt resource value: 0x7f060002
            public const int Red = 2131099650;

            // aapt resource value: 0x7f060003
            public const int Yellow = 2131099651;

            // aapt resource value: 0x7f060004
            public const int SolneDorBlue = 2131099652;

            // aapt resource value: 0x7f060005
            public const int SolneDorRed = 2131099653;

            // aapt resource value: 0x7f060006
            public const int grayish_green = 2131099654;

            // aapt resource value: 0x7f060007
            public const int light_grayish_color = 2131099655;
            static Color()
            {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Color()
            {
            }
        }
        
        public class Drawable
        {

            // aapt resource value: 0x7f020000
            public const int abc_ab_share_pack_mtrl_alpha = 2130837504;

            // aapt resource value: 0x7f020001
            public const int abc_action_bar_item_background_material = 2130837505;

            // aapt resource value: 0x7f020002
            public const int abc_btn_borderless_material = 2130837506;

            // aapt resource value: 0x7f020003
            public const int abc_btn_check_material = 2130837507;

            // aapt resource value: 0x7f020004
            public const int abc_btn_check_to_on_mtrl_000 = 2130837508;

            // aapt resource value: 0x7f020005
            public const int abc_btn_check_to_on_mtrl_015 = 2130837509;

            // aapt resource value: 0x7f020006
            public const int abc_btn_colored_material = 2130837510;

            // aapt resource value: 0x7f020007
            public const int abc_btn_default_mtrl_shape = 2130837511;

            // aapt resource value: 0x7f020008
            public const int abc_btn_radio_material = 2130837512;

            // aapt resource value: 0x7f020009
            public const int abc_btn_radio_to_on_mtrl_000 = 2130837513;

            // aapt resource value: 0x7f02000a
            public const int abc_btn_radio_to_on_mtrl_015 = 2130837514;

            // aapt resource value: 0x7f02000b
            public const int abc_btn_switch_to_on_mtrl_00001 = 2130837515;

            // aapt resource value: 0x7f02000c
            public const int abc_btn_switch_to_on_mtrl_00012 = 2130837516;

            // aapt resource value: 0x7f02000d
            public const int abc_cab_background_internal_bg = 2130837517;

            // aapt resource value: 0x7f02000e
            public const int abc_cab_background_top_material = 2130837518;

            // aapt resource value: 0x7f02000f
            public const int abc_cab_background_top_mtrl_alpha = 2130837519;

            // aapt resource value: 0x7f020010
            public const int abc_control_background_material = 2130837520;

            // aapt resource value: 0x7f020011
            public const int abc_dialog_material_background = 2130837521;

            // aapt resource value: 0x7f020012
            public const int abc_edit_text_material = 2130837522;

            // aapt resource value: 0x7f020013
            public const int abc_ic_ab_back_material = 2130837523;

            // aapt resource value: 0x7f020014
            public const int abc_ic_arrow_drop_right_black_24dp = 2130837524;

            // aapt resource value: 0x7f020015
            public const int abc_ic_clear_material = 2130837525;

            // aapt resource value: 0x7f020016
            public const int abc_ic_commit_search_api_mtrl_alpha = 2130837526;

            // aapt resource value: 0x7f020017
            public const int abc_ic_go_search_api_material = 2130837527;

            // aapt resource value: 0x7f020018
            public const int abc_ic_menu_copy_mtrl_am_alpha = 2130837528;

            // aapt resource value: 0x7f020019
            public const int abc_ic_menu_cut_mtrl_alpha = 2130837529;

            // aapt resource value: 0x7f02001a
            public const int abc_ic_menu_overflow_material = 2130837530;

            // aapt resource value: 0x7f02001b
            public const int abc_ic_menu_paste_mtrl_am_alpha = 2130837531;

            // aapt resource value: 0x7f02001c
            public const int abc_ic_menu_selectall_mtrl_alpha = 2130837532;

            // aapt resource value: 0x7f02001d
            public const int abc_ic_menu_share_mtrl_alpha = 2130837533;

            // aapt resource value: 0x7f02001e
            public const int abc_ic_search_api_material = 2130837534;

            // aapt resource value: 0x7f02001f
            public const int abc_ic_star_black_16dp = 2130837535;

            // aapt resource value: 0x7f020020
            public const int abc_ic_star_black_36dp = 2130837536;

            // aapt resource value: 0x7f020021
            public const int abc_ic_star_black_48dp = 2130837537;

            // aapt resource value: 0x7f020022
            public const int abc_ic_star_half_black_16dp = 2130837538;

            // aapt resource value: 0x7f020023
            public const int abc_ic_star_half_black_36dp = 2130837539;

            // aapt resource value: 0x7f020024
            public const int abc_ic_star_half_black_48dp = 2130837540;

            // aapt resource value: 0x7f020025
            public const int abc_ic_voice_search_api_material = 2130837541;

            // aapt resource value: 0x7f020026
            public const int abc_item_background_holo_dark = 2130837542;

            // aapt resource value: 0x7f020027
            public const int abc_item_background_holo_light = 2130837543;

            // aapt resource value: 0x7f020028
            public const int abc_list_divider_material = 2130837544;

            // aapt resource value: 0x7f020029
            public const int abc_list_divider_mtrl_alpha = 2130837545;

            // aapt resource value: 0x7f02002a
            public const int abc_list_focused_holo = 2130837546;

            // aapt resource value: 0x7f02002b
            public const int abc_list_longpressed_holo = 2130837547;

            // aapt resource value: 0x7f02002c
            public const int abc_list_pressed_holo_dark = 2130837548;

            // aapt resource value: 0x7f02002d
            public const int abc_list_pressed_holo_light = 2130837549;

            // aapt resource value: 0x7f02002e
            public const int abc_list_selector_background_transition_holo_dark = 2130837550;

            // aapt resource value: 0x7f02002f
            public const int abc_list_selector_background_transition_holo_light = 2130837551;

            // aapt resource value: 0x7f020030
            public const int abc_list_selector_disabled_holo_dark = 2130837552;

            // aapt resource value: 0x7f020031
            public const int abc_list_selector_disabled_holo_light = 2130837553;

            // aapt resource value: 0x7f020032
            public const int abc_list_selector_holo_dark = 2130837554;

            // aapt resource value: 0x7f020033
            public const int abc_list_selector_holo_light = 2130837555;

            // aapt resource value: 0x7f020034
            public const int abc_menu_hardkey_panel_mtrl_mult = 2130837556;

            // aapt resource value: 0x7f020035
            public const int abc_popup_background_mtrl_mult = 2130837557;

            // aapt resource value: 0x7f020036
            public const int abc_ratingbar_indicator_material = 2130837558;

            // aapt resource value: 0x7f020037
            public const int abc_ratingbar_material = 2130837559;

            // aapt resource value: 0x7f020038
            public const int abc_ratingbar_small_material = 2130837560;

            // aapt resource value: 0x7f020039
            public const int abc_scrubber_control_off_mtrl_alpha = 2130837561;

            // aapt resource value: 0x7f02003a
            public const int abc_scrubber_control_to_pressed_mtrl_000 = 2130837562;

            // aapt resource value: 0x7f02003b
            public const int abc_scrubber_control_to_pressed_mtrl_005 = 2130837563;

            // aapt resource value: 0x7f02003c
            public const int abc_scrubber_primary_mtrl_alpha = 2130837564;

            // aapt resource value: 0x7f02003d
            public const int abc_scrubber_track_mtrl_alpha = 2130837565;

            // aapt resource value: 0x7f02003e
            public const int abc_seekbar_thumb_material = 2130837566;

            // aapt resource value: 0x7f02003f
            public const int abc_seekbar_tick_mark_material = 2130837567;

            // aapt resource value: 0x7f020040
            public const int abc_seekbar_track_material = 2130837568;

            // aapt resource value: 0x7f020041
            public const int abc_spinner_mtrl_am_alpha = 2130837569;

            // aapt resource value: 0x7f020042
            public const int abc_spinner_textfield_background_material = 2130837570;

            // aapt resource value: 0x7f020043
            public const int abc_switch_thumb_material = 2130837571;

            // aapt resource value: 0x7f020044
            public const int abc_switch_track_mtrl_alpha = 2130837572;

            // aapt resource value: 0x7f020045
            public const int abc_tab_indicator_material = 2130837573;

            // aapt resource value: 0x7f020046
            public const int abc_tab_indicator_mtrl_alpha = 2130837574;

            // aapt resource value: 0x7f020047
            public const int abc_text_cursor_material = 2130837575;

            // aapt resource value: 0x7f020048
            public const int abc_text_select_handle_left_mtrl_dark = 2130837576;

            // aapt resource value: 0x7f020049
            public const int abc_text_select_handle_left_mtrl_light = 2130837577;

            // aapt resource value: 0x7f02004a
            public const int abc_text_select_handle_middle_mtrl_dark = 2130837578;

            // aapt resource value: 0x7f02004b
            public const int abc_text_select_handle_middle_mtrl_light = 2130837579;

            // aapt resource value: 0x7f02004c
            public const int abc_text_select_handle_right_mtrl_dark = 2130837580;

            // aapt resource value: 0x7f02004d
            public const int abc_text_select_handle_right_mtrl_light = 2130837581;

            // aapt resource value: 0x7f02004e
            public const int abc_textfield_activated_mtrl_alpha = 2130837582;

            // aapt resource value: 0x7f02004f
            public const int abc_textfield_default_mtrl_alpha = 2130837583;

            // aapt resource value: 0x7f020050
            public const int abc_textfield_search_activated_mtrl_alpha = 2130837584;

            // aapt resource value: 0x7f020051
            public const int abc_textfield_search_default_mtrl_alpha = 2130837585;

            // aapt resource value: 0x7f020052
            public const int abc_textfield_search_material = 2130837586;

            // aapt resource value: 0x7f020053
            public const int abc_vector_test = 2130837587;

            // aapt resource value: 0x7f020054
            public const int avd_hide_password = 2130837588;

            // aapt resource value: 0x7f0200ba
            public const int avd_hide_password_1 = 2130837690;

            // aapt resource value: 0x7f0200bb
            public const int avd_hide_password_2 = 2130837691;

            // aapt resource value: 0x7f0200bc
            public const int avd_hide_password_3 = 2130837692;

            // aapt resource value: 0x7f020055
            public const int avd_show_password = 2130837589;

            // aapt resource value: 0x7f0200bd
            public const int avd_show_password_1 = 2130837693;

            // aapt resource value: 0x7f0200be
            public const int avd_show_password_2 = 2130837694;

            // aapt resource value: 0x7f0200bf
            public const int avd_show_password_3 = 2130837695;

            // aapt resource value: 0x7f020056
            public const int baseline_add_black_24 = 2130837590;

            // aapt resource value: 0x7f020057
            public const int baseline_add_circle_black_24 = 2130837591;

            // aapt resource value: 0x7f020058
            public const int baseline_add_circle_outline_black_24 = 2130837592;

            // aapt resource value: 0x7f020059
            public const int baseline_call_to_action_black_24 = 2130837593;

            // aapt resource value: 0x7f02005a
            public const int baseline_code_black_24 = 2130837594;

            // aapt resource value: 0x7f02005b
            public const int baseline_error_black_18 = 2130837595;

            // aapt resource value: 0x7f02005c
            public const int baseline_error_black_24 = 2130837596;

            // aapt resource value: 0x7f02005d
            public const int baseline_flag_black_18 = 2130837597;

            // aapt resource value: 0x7f02005e
            public const int baseline_flag_black_24 = 2130837598;

            // aapt resource value: 0x7f02005f
            public const int baseline_history_black_24 = 2130837599;

            // aapt resource value: 0x7f020060
            public const int baseline_line_weight_black_24 = 2130837600;

            // aapt resource value: 0x7f020061
            public const int baseline_memory_black_18 = 2130837601;

            // aapt resource value: 0x7f020062
            public const int baseline_memory_black_24 = 2130837602;

            // aapt resource value: 0x7f020063
            public const int baseline_menu_black_24 = 2130837603;

            // aapt resource value: 0x7f020064
            public const int baseline_more_vert_black_24 = 2130837604;

            // aapt resource value: 0x7f020065
            public const int baseline_outlined_flag_black_18 = 2130837605;

            // aapt resource value: 0x7f020066
            public const int baseline_outlined_flag_black_24 = 2130837606;

            // aapt resource value: 0x7f020067
            public const int baseline_pause_circle_filled_black_18 = 2130837607;

            // aapt resource value: 0x7f020068
            public const int baseline_pause_circle_filled_black_24 = 2130837608;

            // aapt resource value: 0x7f020069
            public const int baseline_play_arrow_black_24 = 2130837609;

            // aapt resource value: 0x7f02006a
            public const int baseline_playlist_add_black_24 = 2130837610;

            // aapt resource value: 0x7f02006b
            public const int baseline_power_black_24 = 2130837611;

            // aapt resource value: 0x7f02006c
            public const int baseline_power_off_black_24 = 2130837612;

            // aapt resource value: 0x7f02006d
            public const int baseline_public_black_24 = 2130837613;

            // aapt resource value: 0x7f02006e
            public const int baseline_share_black_24 = 2130837614;

            // aapt resource value: 0x7f02006f
            public const int baseline_star_black_18 = 2130837615;

            // aapt resource value: 0x7f020070
            public const int baseline_star_black_24 = 2130837616;

            // aapt resource value: 0x7f020071
            public const int baseline_star_border_black_24 = 2130837617;

            // aapt resource value: 0x7f020072
            public const int baseline_stop_black_24 = 2130837618;

            // aapt resource value: 0x7f020073
            public const int baseline_storage_black_18 = 2130837619;

            // aapt resource value: 0x7f020074
            public const int baseline_storage_black_24 = 2130837620;

            // aapt resource value: 0x7f020075
            public const int baseline_swap_horizontal_circle_black_18 = 2130837621;

            // aapt resource value: 0x7f020076
            public const int baseline_swap_horizontal_circle_black_24 = 2130837622;

            // aapt resource value: 0x7f020077
            public const int baseline_swap_vertical_circle_black_18 = 2130837623;

            // aapt resource value: 0x7f020078
            public const int baseline_swap_vertical_circle_black_24 = 2130837624;

            // aapt resource value: 0x7f020079
            public const int baseline_view_list_black_24 = 2130837625;

            // aapt resource value: 0x7f02007a
            public const int baseline_vpn_lock_black_24 = 2130837626;

            // aapt resource value: 0x7f02007b
            public const int design_bottom_navigation_item_background = 2130837627;

            // aapt resource value: 0x7f02007c
            public const int design_fab_background = 2130837628;

            // aapt resource value: 0x7f02007d
            public const int design_ic_visibility = 2130837629;

            // aapt resource value: 0x7f02007e
            public const int design_ic_visibility_off = 2130837630;

            // aapt resource value: 0x7f02007f
            public const int design_password_eye = 2130837631;

            // aapt resource value: 0x7f020080
            public const int design_snackbar_background = 2130837632;

            // aapt resource value: 0x7f020081
            public const int df_ic_sn_24dp = 2130837633;

            // aapt resource value: 0x7f020082
            public const int ic_add_black_24dp = 2130837634;

            // aapt resource value: 0x7f020083
            public const int ic_add_circle_black_24dp = 2130837635;

            // aapt resource value: 0x7f020084
            public const int ic_add_circle_outline_black_24dp = 2130837636;

            // aapt resource value: 0x7f020085
            public const int ic_clear_black_24dp = 2130837637;

            // aapt resource value: 0x7f020086
            public const int ic_code_black_24dp = 2130837638;

            // aapt resource value: 0x7f020087
            public const int ic_done_black_24dp = 2130837639;

            // aapt resource value: 0x7f020088
            public const int ic_edit_black_24dp = 2130837640;

            // aapt resource value: 0x7f020089
            public const int ic_equalizer_black_24dp = 2130837641;

            // aapt resource value: 0x7f02008a
            public const int ic_error_black_24dp = 2130837642;

            // aapt resource value: 0x7f02008b
            public const int ic_extension_black_24dp = 2130837643;

            // aapt resource value: 0x7f02008c
            public const int ic_info_black_24dp = 2130837644;

            // aapt resource value: 0x7f02008d
            public const int ic_info_outline_black_24dp = 2130837645;

            // aapt resource value: 0x7f02008e
            public const int ic_keyboard_arrow_down_black_24dp = 2130837646;

            // aapt resource value: 0x7f02008f
            public const int ic_keyboard_arrow_up_black_24dp = 2130837647;

            // aapt resource value: 0x7f020090
            public const int ic_list_black_24dp = 2130837648;

            // aapt resource value: 0x7f020091
            public const int ic_menu_black_24dp = 2130837649;

            // aapt resource value: 0x7f020092
            public const int ic_mtrl_chip_checked_black = 2130837650;

            // aapt resource value: 0x7f020093
            public const int ic_mtrl_chip_checked_circle = 2130837651;

            // aapt resource value: 0x7f020094
            public const int ic_mtrl_chip_close_circle = 2130837652;

            // aapt resource value: 0x7f020095
            public const int ic_refresh_black_24dp = 2130837653;

            // aapt resource value: 0x7f020096
            public const int ic_remove_circle_black_24dp = 2130837654;

            // aapt resource value: 0x7f020097
            public const int ic_remove_circle_outline_black_24dp = 2130837655;

            // aapt resource value: 0x7f020098
            public const int ic_search_black_24dp = 2130837656;

            // aapt resource value: 0x7f020099
            public const int ic_warning_black_24dp = 2130837657;

            // aapt resource value: 0x7f02009a
            public const int mtrl_snackbar_background = 2130837658;

            // aapt resource value: 0x7f02009b
            public const int mtrl_tabs_default_indicator = 2130837659;

            // aapt resource value: 0x7f02009c
            public const int navigation_empty_icon = 2130837660;

            // aapt resource value: 0x7f02009d
            public const int notification_action_background = 2130837661;

            // aapt resource value: 0x7f02009e
            public const int notification_bg = 2130837662;

            // aapt resource value: 0x7f02009f
            public const int notification_bg_low = 2130837663;

            // aapt resource value: 0x7f0200a0
            public const int notification_bg_low_normal = 2130837664;

            // aapt resource value: 0x7f0200a1
            public const int notification_bg_low_pressed = 2130837665;

            // aapt resource value: 0x7f0200a2
            public const int notification_bg_normal = 2130837666;

            // aapt resource value: 0x7f0200a3
            public const int notification_bg_normal_pressed = 2130837667;

            // aapt resource value: 0x7f0200a4
            public const int notification_icon_background = 2130837668;

            // aapt resource value: 0x7f0200b8
            public const int notification_template_icon_bg = 2130837688;

            // aapt resource value: 0x7f0200b9
            public const int notification_template_icon_low_bg = 2130837689;

            // aapt resource value: 0x7f0200a5
            public const int notification_tile_bg = 2130837669;

            // aapt resource value: 0x7f0200a6
            public const int notify_panel_notification_icon_bg = 2130837670;

            // aapt resource value: 0x7f0200a7
            public const int outline_arrow_back_black_24 = 2130837671;

            // aapt resource value: 0x7f0200a8
            public const int outline_autorenew_black_24 = 2130837672;

            // aapt resource value: 0x7f0200a9
            public const int outline_history_black_24 = 2130837673;

            // aapt resource value: 0x7f0200aa
            public const int outline_history_black_36 = 2130837674;

            // aapt resource value: 0x7f0200ab
            public const int outline_playlist_add_check_black_24 = 2130837675;

            // aapt resource value: 0x7f0200ac
            public const int outline_power_black_24 = 2130837676;

            // aapt resource value: 0x7f0200ad
            public const int outline_power_off_black_24 = 2130837677;

            // aapt resource value: 0x7f0200ae
            public const int outline_swap_vert_black_24 = 2130837678;

            // aapt resource value: 0x7f0200af
            public const int round_border_color_black_24 = 2130837679;

            // aapt resource value: 0x7f0200b0
            public const int round_keyboard_return_black_24 = 2130837680;

            // aapt resource value: 0x7f0200b1
            public const int round_settings_input_hdmi_black_18 = 2130837681;

            // aapt resource value: 0x7f0200b2
            public const int round_settings_input_hdmi_black_24 = 2130837682;

            // aapt resource value: 0x7f0200b3
            public const int round_star_border_black_18 = 2130837683;

            // aapt resource value: 0x7f0200b4
            public const int round_star_border_black_24 = 2130837684;

            // aapt resource value: 0x7f0200b5
            public const int style_text_marker = 2130837685;

            // aapt resource value: 0x7f0200b6
            public const int tooltip_frame_dark = 2130837686;

            // aapt resource value: 0x7f0200b7
            public const int tooltip_frame_light = 2130837687;
            // aapt resource value: 0x7f0200c0
            public const int ic_network_black_24dp = 2130837696;

            // aapt resource value: 0x7f0200c1
            public const int ic_highlight_off_black_24dp = 2130837697;

            // aapt resource value: 0x7f0200c2
            public const int ic_help_black_24dp = 2130837698;

            static Drawable()
            {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Drawable()
            {
            }
        }
        
        public class Font
        {

            // aapt resource value: 0x7f040000
            public const int lucon = 2130968576;

            // aapt resource value: 0x7f040001
            public const int mplus = 2130968577;
            static Font()
            {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Font()
            {
            }
        }
        
        public class Id
        {

            // aapt resource value: 0x7f0d0039
            public const int ALT = 2131558457;

            // aapt resource value: 0x7f0d003a
            public const int CTRL = 2131558458;

            // aapt resource value: 0x7f0d003b
            public const int FUNCTION = 2131558459;

            // aapt resource value: 0x7f0d003c
            public const int META = 2131558460;

            // aapt resource value: 0x7f0d003d
            public const int SHIFT = 2131558461;

            // aapt resource value: 0x7f0d003e
            public const int SYM = 2131558462;

            // aapt resource value: 0x7f0d00ff
            public const int action0 = 2131558655;

            // aapt resource value: 0x7f0d008d
            public const int action_bar = 2131558541;

            // aapt resource value: 0x7f0d0001
            public const int action_bar_activity_content = 2131558401;

            // aapt resource value: 0x7f0d008c
            public const int action_bar_container = 2131558540;

            // aapt resource value: 0x7f0d0088
            public const int action_bar_root = 2131558536;

            // aapt resource value: 0x7f0d0002
            public const int action_bar_spinner = 2131558402;

            // aapt resource value: 0x7f0d006a
            public const int action_bar_subtitle = 2131558506;

            // aapt resource value: 0x7f0d0069
            public const int action_bar_title = 2131558505;

            // aapt resource value: 0x7f0d00fc
            public const int action_container = 2131558652;

            // aapt resource value: 0x7f0d008e
            public const int action_context_bar = 2131558542;

            // aapt resource value: 0x7f0d0103
            public const int action_divider = 2131558659;

            // aapt resource value: 0x7f0d00fd
            public const int action_image = 2131558653;

            // aapt resource value: 0x7f0d0003
            public const int action_menu_divider = 2131558403;

            // aapt resource value: 0x7f0d0004
            public const int action_menu_presenter = 2131558404;

            // aapt resource value: 0x7f0d008a
            public const int action_mode_bar = 2131558538;

            // aapt resource value: 0x7f0d0089
            public const int action_mode_bar_stub = 2131558537;

            // aapt resource value: 0x7f0d006b
            public const int action_mode_close_button = 2131558507;

            // aapt resource value: 0x7f0d00fe
            public const int action_text = 2131558654;

            // aapt resource value: 0x7f0d010c
            public const int actions = 2131558668;

            // aapt resource value: 0x7f0d006c
            public const int activity_chooser_view_content = 2131558508;

            // aapt resource value: 0x7f0d00cd
            public const int adView1 = 2131558605;

            // aapt resource value: 0x7f0d002e
            public const int add = 2131558446;

            // aapt resource value: 0x7f0d007f
            public const int alertTitle = 2131558527;

            // aapt resource value: 0x7f0d0064
            public const int all = 2131558500;

            // aapt resource value: 0x7f0d003f
            public const int always = 2131558463;

            // aapt resource value: 0x7f0d0065
            public const int async = 2131558501;

            // aapt resource value: 0x7f0d004d
            public const int auto = 2131558477;

            // aapt resource value: 0x7f0d0036
            public const int beginning = 2131558454;

            // aapt resource value: 0x7f0d0066
            public const int blocking = 2131558502;

            // aapt resource value: 0x7f0d0044
            public const int bottom = 2131558468;

            // aapt resource value: 0x7f0d0072
            public const int buttonPanel = 2131558514;

            // aapt resource value: 0x7f0d0100
            public const int cancel_action = 2131558656;

            // aapt resource value: 0x7f0d004c
            public const int center = 2131558476;

            // aapt resource value: 0x7f0d0051
            public const int center_horizontal = 2131558481;

            // aapt resource value: 0x7f0d0052
            public const int center_vertical = 2131558482;

            // aapt resource value: 0x7f0d00fb
            public const int checkBox1 = 2131558651;

            // aapt resource value: 0x7f0d0086
            public const int checkbox = 2131558534;

            // aapt resource value: 0x7f0d0108
            public const int chronometer = 2131558664;

            // aapt resource value: 0x7f0d0061
            public const int clip_horizontal = 2131558497;

            // aapt resource value: 0x7f0d0062
            public const int clip_vertical = 2131558498;

            // aapt resource value: 0x7f0d0040
            public const int collapseActionView = 2131558464;

            // aapt resource value: 0x7f0d00e5
            public const int container = 2131558629;

            // aapt resource value: 0x7f0d0082
            public const int content = 2131558530;

            // aapt resource value: 0x7f0d0075
            public const int contentPanel = 2131558517;

            // aapt resource value: 0x7f0d00e6
            public const int coordinator = 2131558630;

            // aapt resource value: 0x7f0d007c
            public const int custom = 2131558524;

            // aapt resource value: 0x7f0d007b
            public const int customPanel = 2131558523;

            // aapt resource value: 0x7f0d008b
            public const int decor_content_parent = 2131558539;

            // aapt resource value: 0x7f0d006f
            public const int default_activity_button = 2131558511;

            // aapt resource value: 0x7f0d00e8
            public const int design_bottom_sheet = 2131558632;

            // aapt resource value: 0x7f0d00ed
            public const int design_menu_item_action_area = 2131558637;

            // aapt resource value: 0x7f0d00ec
            public const int design_menu_item_action_area_stub = 2131558636;

            // aapt resource value: 0x7f0d00eb
            public const int design_menu_item_text = 2131558635;

            // aapt resource value: 0x7f0d00ea
            public const int design_navigation_view = 2131558634;

            // aapt resource value: 0x7f0d0027
            public const int disableHome = 2131558439;

            // aapt resource value: 0x7f0d0110
            public const int editText1 = 2131558672;

            // aapt resource value: 0x7f0d008f
            public const int edit_query = 2131558543;

            // aapt resource value: 0x7f0d0037
            public const int end = 2131558455;

            // aapt resource value: 0x7f0d010e
            public const int end_padder = 2131558670;

            // aapt resource value: 0x7f0d0046
            public const int enterAlways = 2131558470;

            // aapt resource value: 0x7f0d0047
            public const int enterAlwaysCollapsed = 2131558471;

            // aapt resource value: 0x7f0d0048
            public const int exitUntilCollapsed = 2131558472;

            // aapt resource value: 0x7f0d006d
            public const int expand_activities_button = 2131558509;

            // aapt resource value: 0x7f0d0085
            public const int expanded_menu = 2131558533;

            // aapt resource value: 0x7f0d0112
            public const int fab2 = 2131558674;

            // aapt resource value: 0x7f0d0111
            public const int fab3 = 2131558673;

            // aapt resource value: 0x7f0d0115
            public const int fab4 = 2131558677;

            // aapt resource value: 0x7f0d00d8
            public const int fabAdd = 2131558616;

            // aapt resource value: 0x7f0d00a0
            public const int fabBack = 2131558560;

            // aapt resource value: 0x7f0d0113
            public const int fabConnect = 2131558675;

            // aapt resource value: 0x7f0d00d6
            public const int fabCurrent = 2131558614;

            // aapt resource value: 0x7f0d00d3
            public const int fabCurrentDevices = 2131558611;

            // aapt resource value: 0x7f0d00bc
            public const int fabInfo = 2131558588;

            // aapt resource value: 0x7f0d00a3
            public const int fabMenu = 2131558563;

            // aapt resource value: 0x7f0d00de
            public const int fabMore = 2131558622;

            // aapt resource value: 0x7f0d00ca
            public const int fabRefresh = 2131558602;

            // aapt resource value: 0x7f0d00ce
            public const int fabSN = 2131558606;

            // aapt resource value: 0x7f0d00b1
            public const int fabSave = 2131558577;

            // aapt resource value: 0x7f0d00d5
            public const int fabSaved = 2131558613;

            // aapt resource value: 0x7f0d00d1
            public const int fabSavedDevices = 2131558609;

            // aapt resource value: 0x7f0d00c5
            public const int fabSearch = 2131558597;

            // aapt resource value: 0x7f0d0116
            public const int fabSend = 2131558678;

            // aapt resource value: 0x7f0d00be
            public const int fabServices = 2131558590;

            // aapt resource value: 0x7f0d00c0
            public const int fabSnmp = 2131558592;

            // aapt resource value: 0x7f0d00c2
            public const int fabSnmpDisks = 2131558594;

            // aapt resource value: 0x7f0d00c3
            public const int fabSnmpFDB = 2131558595;

            // aapt resource value: 0x7f0d0114
            public const int fabStar = 2131558676;

            // aapt resource value: 0x7f0d00ba
            public const int fabTerminal = 2131558586;

            // aapt resource value: 0x7f0d00bb
            public const int fabWeb = 2131558587;

            // aapt resource value: 0x7f0d005e
            public const int fill = 2131558494;

            // aapt resource value: 0x7f0d0063
            public const int fill_horizontal = 2131558499;

            // aapt resource value: 0x7f0d0053
            public const int fill_vertical = 2131558483;

            // aapt resource value: 0x7f0d005f
            public const int filled = 2131558495;

            // aapt resource value: 0x7f0d005c
            public const int @fixed = 2131558492;

            // aapt resource value: 0x7f0d0067
            public const int forever = 2131558503;

            // aapt resource value: 0x7f0d000a
            public const int ghost_view = 2131558410;

            // aapt resource value: 0x7f0d0081
            public const int group_divider = 2131558529;

            // aapt resource value: 0x7f0d0005
            public const int home = 2131558405;

            // aapt resource value: 0x7f0d0028
            public const int homeAsUp = 2131558440;

            // aapt resource value: 0x7f0d0071
            public const int icon = 2131558513;

            // aapt resource value: 0x7f0d010d
            public const int icon_group = 2131558669;

            // aapt resource value: 0x7f0d0041
            public const int ifRoom = 2131558465;

            // aapt resource value: 0x7f0d006e
            public const int image = 2131558510;

            // aapt resource value: 0x7f0d00da
            public const int imageView1 = 2131558618;

            // aapt resource value: 0x7f0d00f8
            public const int imageView2 = 2131558648;

            // aapt resource value: 0x7f0d00fa
            public const int imageView3 = 2131558650;

            // aapt resource value: 0x7f0d00f9
            public const int imageView4 = 2131558649;

            // aapt resource value: 0x7f0d0109
            public const int info = 2131558665;

            // aapt resource value: 0x7f0d0068
            public const int italic = 2131558504;

            // aapt resource value: 0x7f0d0000
            public const int item_touch_helper_previous_elevation = 2131558400;

            // aapt resource value: 0x7f0d004e
            public const int labeled = 2131558478;

            // aapt resource value: 0x7f0d00e4
            public const int largeLabel = 2131558628;

            // aapt resource value: 0x7f0d00cc
            public const int layoutAds = 2131558604;

            // aapt resource value: 0x7f0d00d9
            public const int layoutAskFeedback = 2131558617;

            // aapt resource value: 0x7f0d00d2
            public const int layoutCurrentDevices = 2131558610;

            // aapt resource value: 0x7f0d00d4
            public const int layoutSaved = 2131558612;

            // aapt resource value: 0x7f0d00d0
            public const int layoutSavedDevices = 2131558608;

            // aapt resource value: 0x7f0d0054
            public const int left = 2131558484;

            // aapt resource value: 0x7f0d001c
            public const int line1 = 2131558428;

            // aapt resource value: 0x7f0d001d
            public const int line3 = 2131558429;

            // aapt resource value: 0x7f0d010f
            public const int linearLayout0 = 2131558671;

            // aapt resource value: 0x7f0d009e
            public const int linearLayout1 = 2131558558;

            // aapt resource value: 0x7f0d00ac
            public const int linearLayout10 = 2131558572;

            // aapt resource value: 0x7f0d00bf
            public const int linearLayout10a = 2131558591;

            // aapt resource value: 0x7f0d00c1
            public const int linearLayout10b = 2131558593;

            // aapt resource value: 0x7f0d00c4
            public const int linearLayout12 = 2131558596;

            // aapt resource value: 0x7f0d00ad
            public const int linearLayout13 = 2131558573;

            // aapt resource value: 0x7f0d00b4
            public const int linearLayout14 = 2131558580;

            // aapt resource value: 0x7f0d00b6
            public const int linearLayout15 = 2131558582;

            // aapt resource value: 0x7f0d00e0
            public const int linearLayout16 = 2131558624;

            // aapt resource value: 0x7f0d00b8
            public const int linearLayout17 = 2131558584;

            // aapt resource value: 0x7f0d00b9
            public const int linearLayout18 = 2131558585;

            // aapt resource value: 0x7f0d00c6
            public const int linearLayout19 = 2131558598;

            // aapt resource value: 0x7f0d009f
            public const int linearLayout2 = 2131558559;

            // aapt resource value: 0x7f0d00c7
            public const int linearLayout20 = 2131558599;

            // aapt resource value: 0x7f0d00c9
            public const int linearLayout21 = 2131558601;

            // aapt resource value: 0x7f0d00a2
            public const int linearLayout3 = 2131558562;

            // aapt resource value: 0x7f0d00a4
            public const int linearLayout4 = 2131558564;

            // aapt resource value: 0x7f0d00b2
            public const int linearLayout5 = 2131558578;

            // aapt resource value: 0x7f0d00a9
            public const int linearLayout6 = 2131558569;

            // aapt resource value: 0x7f0d00aa
            public const int linearLayout7 = 2131558570;

            // aapt resource value: 0x7f0d00b3
            public const int linearLayout8 = 2131558579;

            // aapt resource value: 0x7f0d00ab
            public const int linearLayout9 = 2131558571;

            // aapt resource value: 0x7f0d0024
            public const int listMode = 2131558436;

            // aapt resource value: 0x7f0d00a7
            public const int listView1 = 2131558567;

            // aapt resource value: 0x7f0d0070
            public const int list_item = 2131558512;

            // aapt resource value: 0x7f0d0118
            public const int masked = 2131558680;

            // aapt resource value: 0x7f0d0102
            public const int media_actions = 2131558658;

            // aapt resource value: 0x7f0d009c
            public const int message = 2131558556;

            // aapt resource value: 0x7f0d0038
            public const int middle = 2131558456;

            // aapt resource value: 0x7f0d0059
            public const int mini = 2131558489;

            // aapt resource value: 0x7f0d0014
            public const int mtrl_child_content_container = 2131558420;

            // aapt resource value: 0x7f0d0015
            public const int mtrl_internal_children_alpha_tag = 2131558421;

            // aapt resource value: 0x7f0d002f
            public const int multiply = 2131558447;

            // aapt resource value: 0x7f0d00e9
            public const int navigation_header_container = 2131558633;

            // aapt resource value: 0x7f0d0042
            public const int never = 2131558466;

            // aapt resource value: 0x7f0d0029
            public const int none = 2131558441;

            // aapt resource value: 0x7f0d0025
            public const int normal = 2131558437;

            // aapt resource value: 0x7f0d010b
            public const int notification_background = 2131558667;

            // aapt resource value: 0x7f0d0105
            public const int notification_main_column = 2131558661;

            // aapt resource value: 0x7f0d0104
            public const int notification_main_column_container = 2131558660;

            // aapt resource value: 0x7f0d0060
            public const int outline = 2131558496;

            // aapt resource value: 0x7f0d0057
            public const int parallax = 2131558487;

            // aapt resource value: 0x7f0d0074
            public const int parentPanel = 2131558516;

            // aapt resource value: 0x7f0d000b
            public const int parent_matrix = 2131558411;

            // aapt resource value: 0x7f0d0058
            public const int pin = 2131558488;

            // aapt resource value: 0x7f0d00e2
            public const int progressBar1 = 2131558626;

            // aapt resource value: 0x7f0d0006
            public const int progress_circular = 2131558406;

            // aapt resource value: 0x7f0d0007
            public const int progress_horizontal = 2131558407;

            // aapt resource value: 0x7f0d0087
            public const int radio = 2131558535;

            // aapt resource value: 0x7f0d0055
            public const int right = 2131558485;

            // aapt resource value: 0x7f0d010a
            public const int right_icon = 2131558666;

            // aapt resource value: 0x7f0d0106
            public const int right_side = 2131558662;

            // aapt resource value: 0x7f0d009d
            public const int rootView = 2131558557;

            // aapt resource value: 0x7f0d000c
            public const int save_image_matrix = 2131558412;

            // aapt resource value: 0x7f0d000d
            public const int save_non_transition_alpha = 2131558413;

            // aapt resource value: 0x7f0d000e
            public const int save_scale_type = 2131558414;

            // aapt resource value: 0x7f0d0030
            public const int screen = 2131558448;

            // aapt resource value: 0x7f0d0049
            public const int scroll = 2131558473;

            // aapt resource value: 0x7f0d007a
            public const int scrollIndicatorDown = 2131558522;

            // aapt resource value: 0x7f0d0076
            public const int scrollIndicatorUp = 2131558518;

            // aapt resource value: 0x7f0d0077
            public const int scrollView = 2131558519;

            // aapt resource value: 0x7f0d005d
            public const int scrollable = 2131558493;

            // aapt resource value: 0x7f0d0091
            public const int search_badge = 2131558545;

            // aapt resource value: 0x7f0d0090
            public const int search_bar = 2131558544;

            // aapt resource value: 0x7f0d0092
            public const int search_button = 2131558546;

            // aapt resource value: 0x7f0d0097
            public const int search_close_btn = 2131558551;

            // aapt resource value: 0x7f0d0093
            public const int search_edit_frame = 2131558547;

            // aapt resource value: 0x7f0d0099
            public const int search_go_btn = 2131558553;

            // aapt resource value: 0x7f0d0094
            public const int search_mag_icon = 2131558548;

            // aapt resource value: 0x7f0d0095
            public const int search_plate = 2131558549;

            // aapt resource value: 0x7f0d0096
            public const int search_src_text = 2131558550;

            // aapt resource value: 0x7f0d009a
            public const int search_voice_btn = 2131558554;

            // aapt resource value: 0x7f0d009b
            public const int select_dialog_listview = 2131558555;

            // aapt resource value: 0x7f0d004f
            public const int selected = 2131558479;

            // aapt resource value: 0x7f0d0083
            public const int shortcut = 2131558531;

            // aapt resource value: 0x7f0d002a
            public const int showCustom = 2131558442;

            // aapt resource value: 0x7f0d002b
            public const int showHome = 2131558443;

            // aapt resource value: 0x7f0d002c
            public const int showTitle = 2131558444;

            // aapt resource value: 0x7f0d00e3
            public const int smallLabel = 2131558627;

            // aapt resource value: 0x7f0d0016
            public const int snackbar_action = 2131558422;

            // aapt resource value: 0x7f0d0017
            public const int snackbar_text = 2131558423;

            // aapt resource value: 0x7f0d004a
            public const int snap = 2131558474;

            // aapt resource value: 0x7f0d004b
            public const int snapMargins = 2131558475;

            // aapt resource value: 0x7f0d0073
            public const int spacer = 2131558515;

            // aapt resource value: 0x7f0d0008
            public const int split_action_bar = 2131558408;

            // aapt resource value: 0x7f0d0031
            public const int src_atop = 2131558449;

            // aapt resource value: 0x7f0d0032
            public const int src_in = 2131558450;

            // aapt resource value: 0x7f0d0033
            public const int src_over = 2131558451;

            // aapt resource value: 0x7f0d0056
            public const int start = 2131558486;

            // aapt resource value: 0x7f0d0101
            public const int status_bar_latest_event_content = 2131558657;

            // aapt resource value: 0x7f0d005b
            public const int stretch = 2131558491;

            // aapt resource value: 0x7f0d0084
            public const int submenuarrow = 2131558532;

            // aapt resource value: 0x7f0d0098
            public const int submit_area = 2131558552;

            // aapt resource value: 0x7f0d0026
            public const int tabMode = 2131558438;

            // aapt resource value: 0x7f0d001e
            public const int tag_transition_group = 2131558430;

            // aapt resource value: 0x7f0d001f
            public const int tag_unhandled_key_event_manager = 2131558431;

            // aapt resource value: 0x7f0d0020
            public const int tag_unhandled_key_listeners = 2131558432;

            // aapt resource value: 0x7f0d0021
            public const int text = 2131558433;

            // aapt resource value: 0x7f0d0022
            public const int text2 = 2131558434;

            // aapt resource value: 0x7f0d00db
            public const int textAskFeedback = 2131558619;

            // aapt resource value: 0x7f0d00d7
            public const int textCurrent = 2131558615;

            // aapt resource value: 0x7f0d00cf
            public const int textHeader = 2131558607;

            // aapt resource value: 0x7f0d00c8
            public const int textMessage = 2131558600;

            // aapt resource value: 0x7f0d00a5
            public const int textSN = 2131558565;

            // aapt resource value: 0x7f0d0079
            public const int textSpacerNoButtons = 2131558521;

            // aapt resource value: 0x7f0d0078
            public const int textSpacerNoTitle = 2131558520;

            // aapt resource value: 0x7f0d005a
            public const int textStart = 2131558490;

            // aapt resource value: 0x7f0d00cb
            public const int textStatus = 2131558603;

            // aapt resource value: 0x7f0d00a6
            public const int textView1 = 2131558566;

            // aapt resource value: 0x7f0d00bd
            public const int textView2 = 2131558589;

            // aapt resource value: 0x7f0d00b5
            public const int textView3 = 2131558581;

            // aapt resource value: 0x7f0d00b7
            public const int textView4 = 2131558583;

            // aapt resource value: 0x7f0d00ee
            public const int text_input_password_toggle = 2131558638;

            // aapt resource value: 0x7f0d0018
            public const int textinput_counter = 2131558424;

            // aapt resource value: 0x7f0d0019
            public const int textinput_error = 2131558425;

            // aapt resource value: 0x7f0d001a
            public const int textinput_helper_text = 2131558426;

            // aapt resource value: 0x7f0d0107
            public const int time = 2131558663;

            // aapt resource value: 0x7f0d0023
            public const int title = 2131558435;

            // aapt resource value: 0x7f0d0080
            public const int titleDividerNoCustom = 2131558528;

            // aapt resource value: 0x7f0d007e
            public const int title_template = 2131558526;

            // aapt resource value: 0x7f0d0045
            public const int top = 2131558469;

            // aapt resource value: 0x7f0d007d
            public const int topPanel = 2131558525;

            // aapt resource value: 0x7f0d00e7
            public const int touch_outside = 2131558631;

            // aapt resource value: 0x7f0d000f
            public const int transition_current_scene = 2131558415;

            // aapt resource value: 0x7f0d0010
            public const int transition_layout_save = 2131558416;

            // aapt resource value: 0x7f0d0011
            public const int transition_position = 2131558417;

            // aapt resource value: 0x7f0d0012
            public const int transition_scene_layoutid_cache = 2131558418;

            // aapt resource value: 0x7f0d0013
            public const int transition_transform = 2131558419;

            // aapt resource value: 0x7f0d00ae
            public const int txtAll = 2131558574;

            // aapt resource value: 0x7f0d00f2
            public const int txtCancel = 2131558642;

            // aapt resource value: 0x7f0d00f7
            public const int txtConnectionInfo = 2131558647;

            // aapt resource value: 0x7f0d00dd
            public const int txtDetectorSetName = 2131558621;

            // aapt resource value: 0x7f0d00f5
            public const int txtDomainName = 2131558645;

            // aapt resource value: 0x7f0d00f1
            public const int txtError = 2131558641;

            // aapt resource value: 0x7f0d00a1
            public const int txtHeader = 2131558561;

            // aapt resource value: 0x7f0d00f4
            public const int txtHostName = 2131558644;

            // aapt resource value: 0x7f0d00f6
            public const int txtISP = 2131558646;

            // aapt resource value: 0x7f0d00b0
            public const int txtInvert = 2131558576;

            // aapt resource value: 0x7f0d00af
            public const int txtNone = 2131558575;

            // aapt resource value: 0x7f0d00f3
            public const int txtOK = 2131558643;

            // aapt resource value: 0x7f0d00e1
            public const int txtProgress = 2131558625;

            // aapt resource value: 0x7f0d00a8
            public const int txtSearchComments = 2131558568;

            // aapt resource value: 0x7f0d00df
            public const int txtTargetCount = 2131558623;

            // aapt resource value: 0x7f0d00dc
            public const int txtTargetNetwork = 2131558620;

            // aapt resource value: 0x7f0d00ef
            public const int txtText = 2131558639;

            // aapt resource value: 0x7f0d00f0
            public const int txtValue = 2131558640;

            // aapt resource value: 0x7f0d0034
            public const int uniform = 2131558452;

            // aapt resource value: 0x7f0d0050
            public const int unlabeled = 2131558480;

            // aapt resource value: 0x7f0d0009
            public const int up = 2131558409;

            // aapt resource value: 0x7f0d002d
            public const int useLogo = 2131558445;

            // aapt resource value: 0x7f0d001b
            public const int view_offset_helper = 2131558427;

            // aapt resource value: 0x7f0d0117
            public const int visible = 2131558679;

            // aapt resource value: 0x7f0d0043
            public const int withText = 2131558467;

            // aapt resource value: 0x7f0d0035
            public const int wrap_content = 2131558453;
            // aapt resource value: 0x7f0d0119
            public const int label = 2131558681;

            // aapt resource value: 0x7f0d011a
            public const int description = 2131558682;

            // aapt resource value: 0x7f0d011b
            public const int ddns = 2131558683;

            // aapt resource value: 0x7f0d011c
            public const int textView31 = 2131558684;

            // aapt resource value: 0x7f0d011d
            public const int textView101 = 2131558685;

            // aapt resource value: 0x7f0d011e
            public const int list_sr_title = 2131558686;

            // aapt resource value: 0x7f0d011f
            public const int list_sr_resultlist = 2131558687;

            // aapt resource value: 0x7f0d0120
            public const int list_sr_description = 2131558688;

            // aapt resource value: 0x7f0d0121
            public const int list_sr_macvendor = 2131558689;

            // aapt resource value: 0x7f0d0122
            public const int list_sr_img_saved_open = 2131558690;

            // aapt resource value: 0x7f0d0123
            public const int list_sr_img_star_white = 2131558691;

            // aapt resource value: 0x7f0d0124
            public const int list_sr_img_star_yellow = 2131558692;

            // aapt resource value: 0x7f0d0125
            public const int list_sr_img_star_yellow_old = 2131558693;

            // aapt resource value: 0x7f0d0126
            public const int list_sr_tnw = 2131558694;

            static Id()
            {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Id()
            {
            }
        }
        
        public class Integer
        {

            // aapt resource value: 0x7f090001
            public const int abc_config_activityDefaultDur = 2131296257;

            // aapt resource value: 0x7f090002
            public const int abc_config_activityShortDur = 2131296258;

            // aapt resource value: 0x7f090006
            public const int app_bar_elevation_anim_duration = 2131296262;

            // aapt resource value: 0x7f090007
            public const int bottom_sheet_slide_duration = 2131296263;

            // aapt resource value: 0x7f090003
            public const int cancel_button_image_alpha = 2131296259;

            // aapt resource value: 0x7f090004
            public const int config_tooltipAnimTime = 2131296260;

            // aapt resource value: 0x7f090005
            public const int design_snackbar_text_max_lines = 2131296261;

            // aapt resource value: 0x7f090008
            public const int design_tab_indicator_anim_duration_ms = 2131296264;

            // aapt resource value: 0x7f090000
            public const int google_play_services_version = 2131296256;

            // aapt resource value: 0x7f090009
            public const int hide_password_duration = 2131296265;

            // aapt resource value: 0x7f09000a
            public const int mtrl_btn_anim_delay_ms = 2131296266;

            // aapt resource value: 0x7f09000b
            public const int mtrl_btn_anim_duration_ms = 2131296267;

            // aapt resource value: 0x7f09000c
            public const int mtrl_chip_anim_duration = 2131296268;

            // aapt resource value: 0x7f09000d
            public const int mtrl_tab_indicator_anim_duration_ms = 2131296269;

            // aapt resource value: 0x7f09000e
            public const int show_password_duration = 2131296270;

            // aapt resource value: 0x7f09000f
            public const int status_bar_notification_info_maxnum = 2131296271;
            static Integer()
            {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Integer()
            {
            }
        }
        
        public class Interpolator
        {

            // aapt resource value: 0x7f080000
            public const int mtrl_fast_out_linear_in = 2131230720;

            // aapt resource value: 0x7f080001
            public const int mtrl_fast_out_slow_in = 2131230721;

            // aapt resource value: 0x7f080002
            public const int mtrl_linear = 2131230722;

            // aapt resource value: 0x7f080003
            public const int mtrl_linear_out_slow_in = 2131230723;
            static Interpolator()
            {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Interpolator()
            {
            }
        }
        
        public class Layout
        {

            // aapt resource value: 0x7f050000
            public const int abc_action_bar_title_item = 2131034112;

            // aapt resource value: 0x7f050001
            public const int abc_action_bar_up_container = 2131034113;

            // aapt resource value: 0x7f050002
            public const int abc_action_menu_item_layout = 2131034114;

            // aapt resource value: 0x7f050003
            public const int abc_action_menu_layout = 2131034115;

            // aapt resource value: 0x7f050004
            public const int abc_action_mode_bar = 2131034116;

            // aapt resource value: 0x7f050005
            public const int abc_action_mode_close_item_material = 2131034117;

            // aapt resource value: 0x7f050006
            public const int abc_activity_chooser_view = 2131034118;

            // aapt resource value: 0x7f050007
            public const int abc_activity_chooser_view_list_item = 2131034119;

            // aapt resource value: 0x7f050008
            public const int abc_alert_dialog_button_bar_material = 2131034120;

            // aapt resource value: 0x7f050009
            public const int abc_alert_dialog_material = 2131034121;

            // aapt resource value: 0x7f05000a
            public const int abc_alert_dialog_title_material = 2131034122;

            // aapt resource value: 0x7f05000b
            public const int abc_cascading_menu_item_layout = 2131034123;

            // aapt resource value: 0x7f05000c
            public const int abc_dialog_title_material = 2131034124;

            // aapt resource value: 0x7f05000d
            public const int abc_expanded_menu_layout = 2131034125;

            // aapt resource value: 0x7f05000e
            public const int abc_list_menu_item_checkbox = 2131034126;

            // aapt resource value: 0x7f05000f
            public const int abc_list_menu_item_icon = 2131034127;

            // aapt resource value: 0x7f050010
            public const int abc_list_menu_item_layout = 2131034128;

            // aapt resource value: 0x7f050011
            public const int abc_list_menu_item_radio = 2131034129;

            // aapt resource value: 0x7f050012
            public const int abc_popup_menu_header_item_layout = 2131034130;

            // aapt resource value: 0x7f050013
            public const int abc_popup_menu_item_layout = 2131034131;

            // aapt resource value: 0x7f050014
            public const int abc_screen_content_include = 2131034132;

            // aapt resource value: 0x7f050015
            public const int abc_screen_simple = 2131034133;

            // aapt resource value: 0x7f050016
            public const int abc_screen_simple_overlay_action_mode = 2131034134;

            // aapt resource value: 0x7f050017
            public const int abc_screen_toolbar = 2131034135;

            // aapt resource value: 0x7f050018
            public const int abc_search_dropdown_item_icons_2line = 2131034136;

            // aapt resource value: 0x7f050019
            public const int abc_search_view = 2131034137;

            // aapt resource value: 0x7f05001a
            public const int abc_select_dialog_material = 2131034138;

            // aapt resource value: 0x7f05001b
            public const int abc_tooltip = 2131034139;

            // aapt resource value: 0x7f05001c
            public const int activity_about = 2131034140;

            // aapt resource value: 0x7f05001d
            public const int activity_detectors = 2131034141;

            // aapt resource value: 0x7f05001e
            public const int activity_device = 2131034142;

            // aapt resource value: 0x7f05001f
            public const int activity_main = 2131034143;

            // aapt resource value: 0x7f050020
            public const int activity_search = 2131034144;

            // aapt resource value: 0x7f050021
            public const int design_bottom_navigation_item = 2131034145;

            // aapt resource value: 0x7f050022
            public const int design_bottom_sheet_dialog = 2131034146;

            // aapt resource value: 0x7f050023
            public const int design_layout_snackbar = 2131034147;

            // aapt resource value: 0x7f050024
            public const int design_layout_snackbar_include = 2131034148;

            // aapt resource value: 0x7f050025
            public const int design_layout_tab_icon = 2131034149;

            // aapt resource value: 0x7f050026
            public const int design_layout_tab_text = 2131034150;

            // aapt resource value: 0x7f050027
            public const int design_menu_item_action_area = 2131034151;

            // aapt resource value: 0x7f050028
            public const int design_navigation_item = 2131034152;

            // aapt resource value: 0x7f050029
            public const int design_navigation_item_header = 2131034153;

            // aapt resource value: 0x7f05002a
            public const int design_navigation_item_separator = 2131034154;

            // aapt resource value: 0x7f05002b
            public const int design_navigation_item_subheader = 2131034155;

            // aapt resource value: 0x7f05002c
            public const int design_navigation_menu = 2131034156;

            // aapt resource value: 0x7f05002d
            public const int design_navigation_menu_item = 2131034157;

            // aapt resource value: 0x7f05002e
            public const int design_text_input_password_icon = 2131034158;

            // aapt resource value: 0x7f05002f
            public const int DFPopoverAskString_Layout = 2131034159;

            // aapt resource value: 0x7f050030
            public const int DFPopoverMenu_Layout = 2131034160;

            // aapt resource value: 0x7f050031
            public const int layout_ConnectionInfo = 2131034161;

            // aapt resource value: 0x7f050032
            public const int ListViewRow_CurrentConnections = 2131034162;

            // aapt resource value: 0x7f050033
            public const int ListViewRow_CurrentDevices = 2131034163;

            // aapt resource value: 0x7f050034
            public const int ListViewRow_DF2Line = 2131034164;

            // aapt resource value: 0x7f050035
            public const int ListViewRow_SavedDevices = 2131034165;

            // aapt resource value: 0x7f050036
            public const int ListViewRow_SavedInstances = 2131034166;

            // aapt resource value: 0x7f050037
            public const int ListViewRow_SearchResult = 2131034167;

            // aapt resource value: 0x7f050038
            public const int ListViewRow_SelectDetectors = 2131034168;

            // aapt resource value: 0x7f050039
            public const int ListViewRow_SnmpInterface = 2131034169;

            // aapt resource value: 0x7f05003a
            public const int lvi_TelnetMesage = 2131034170;

            // aapt resource value: 0x7f05003b
            public const int mtrl_layout_snackbar = 2131034171;

            // aapt resource value: 0x7f05003c
            public const int mtrl_layout_snackbar_include = 2131034172;

            // aapt resource value: 0x7f05003d
            public const int notification_action = 2131034173;

            // aapt resource value: 0x7f05003e
            public const int notification_action_tombstone = 2131034174;

            // aapt resource value: 0x7f05003f
            public const int notification_media_action = 2131034175;

            // aapt resource value: 0x7f050040
            public const int notification_media_cancel_action = 2131034176;

            // aapt resource value: 0x7f050041
            public const int notification_template_big_media = 2131034177;

            // aapt resource value: 0x7f050042
            public const int notification_template_big_media_custom = 2131034178;

            // aapt resource value: 0x7f050043
            public const int notification_template_big_media_narrow = 2131034179;

            // aapt resource value: 0x7f050044
            public const int notification_template_big_media_narrow_custom = 2131034180;

            // aapt resource value: 0x7f050045
            public const int notification_template_custom_big = 2131034181;

            // aapt resource value: 0x7f050046
            public const int notification_template_icon_group = 2131034182;

            // aapt resource value: 0x7f050047
            public const int notification_template_lines_media = 2131034183;

            // aapt resource value: 0x7f050048
            public const int notification_template_media = 2131034184;

            // aapt resource value: 0x7f050049
            public const int notification_template_media_custom = 2131034185;

            // aapt resource value: 0x7f05004a
            public const int notification_template_part_chronometer = 2131034186;

            // aapt resource value: 0x7f05004b
            public const int notification_template_part_time = 2131034187;

            // aapt resource value: 0x7f05004c
            public const int select_dialog_item_material = 2131034188;

            // aapt resource value: 0x7f05004d
            public const int select_dialog_multichoice_material = 2131034189;

            // aapt resource value: 0x7f05004e
            public const int select_dialog_singlechoice_material = 2131034190;

            // aapt resource value: 0x7f05004f
            public const int support_simple_spinner_dropdown_item = 2131034191;

            // aapt resource value: 0x7f050050
            public const int TelnetSession = 2131034192;
            static Layout()
            {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Layout()
            {
            }
        }
        
        public class Mipmap
        {

            // aapt resource value: 0x7f030000
            public const int df_ic_sn_24dp = 2130903040;

            // aapt resource value: 0x7f030001
            public const int df_ic_sn_24dp_a = 2130903041;
            static Mipmap()
            {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Mipmap()
            {
            }
        }
    }
}
