/*
 * Holds the default look for the library's custom WinForms controls as one ITheme object: fonts,
 * colors, paddings, sizes and corner values, grouped by control kind. The constructor gives most
 * auto-implemented properties their starting values, and the getter-only members return fixed
 * values built on each read. Settable properties carry DisplayName and Category attributes, so a
 * PropertyGrid or designer shows them under readable names in per-control groups. Every member is
 * virtual, so a derived theme can replace any value, including the fixed ones. Two internal static
 * helpers turn a six-digit hex string into an opaque Color and reduce a Color to an opaque gray.
 */
namespace C2WinControls.Controls.Themes
{
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;

    /// <summary>
    /// State lives only in the instance auto-properties; the two helpers are the only static
    /// members. Each instance builds its own Font objects, so two themes can be tuned
    /// independently.
    /// </summary>
    public class C2Theme : ITheme
    {
        /// <summary>
        /// Assigns starting values group by group; each value is only a default that any later
        /// assignment through a setter replaces. Every Color.FromArgb(r, g, b) call here yields a
        /// fully opaque color with alpha 255.
        /// </summary>
        public C2Theme()
        {
			FocusRectangleMargin = 3;

			ButtonCorners = 3;
			// Font sizes are in points, the Font constructor's default unit; 8.25f with no style
			// argument gives a regular-weight font.
			ButtonFont = new Font("Tahoma", 8.25f);
			ButtonTextColor = Color.FromArgb(48, 48, 48);
			ButtonArrowColor = Color.Black;
			ButtonDisableTextColor = Color.FromArgb(97, 97, 97);
			ButtonNormalStateBackground = Color.FromArgb(240, 240, 240);
			// Each button state has a flat background, a gradient start/end pair and a border; in
			// the normal state the gradient goes from 230 down to 212 on every channel.
			ButtonNormalStateGradientStart = Color.FromArgb(230, 230, 230);
			ButtonNormalStateGradientEnd = Color.FromArgb(212, 212, 212);
			ButtonNormalStateBorder = Color.FromArgb(171, 172, 173);
			ButtonHotStateBackground = Color.FromArgb(219, 240, 255);
			ButtonHotStateGradientStart = Color.FromArgb(191, 229, 255);
			ButtonHotStateGradientEnd = Color.FromArgb(190, 229, 255);
			ButtonHotStateBorder = Color.FromArgb(134, 195, 255);
			ButtonPressedStateBackground = Color.FromArgb(155, 215, 255);
			ButtonPressedStateGradientStart = Color.FromArgb(127, 204, 255);
			ButtonPressedStateGradientEnd = Color.FromArgb(104, 195, 255);
			ButtonPressedStateBorder = Color.FromArgb(60, 142, 251);
			// The disabled background and both gradient ends are the same gray, 218, so any
			// gradient between the start and end values comes out uniform.
			ButtonDisableStateBackground = Color.FromArgb(218, 218, 218);
			ButtonDisableStateGradientStart = Color.FromArgb(218, 218, 218);
			ButtonDisableStateGradientEnd   = Color.FromArgb(218, 218, 218);
			ButtonDisableStateBorder        = Color.FromArgb(171, 172, 173);

			// Padding arguments run left, top, right, bottom; all zeros means the text gets no
			// inset.
			TextMargin = new Padding(0, 0, 0, 0);
			TextColor = Color.FromArgb(50, 50, 50);
			TextFont = new Font("Arial", 9.0f);
			// The flags are bit values combined with |. NoWrap keeps a string on one line instead
			// of wrapping it at the layout rectangle's edge. FitBlackBox lets parts of glyphs
			// overhang that rectangle rather than being moved inside it.
			TextStringFormatFlags = StringFormatFlags.FitBlackBox | StringFormatFlags.NoWrap;

			Dialog_TitleBarBackgroundColor = Color.FromArgb(255, 255, 255);
			Dialog_TitleBarTextFont = new Font("Arial", 9.0f);
			// Title text inset is 20 on the left and 10 on the top, right and bottom.
			Dialog_TitleBarTextMargin = new Padding(20, 10, 10, 10);
			Dialog_TitleBarTextColor = Color.FromArgb(40, 67, 117);
			Dialog_TitleBarBottomLineColor = Color.FromArgb(200, 200, 200);
			Dialog_PanelBackgroundColor = Color.FromArgb(235, 235, 235);
			Dialog_PanelBorderOutsideColor = Color.FromArgb(255, 255, 255);
			Dialog_PanelBorderInsideColor = Color.FromArgb(200, 200, 200);
			// Border widths are stored as Padding so each side can differ; the inner border is 1
			// on every side, against 2 for the outer border below.
			Dialog_PanelBorderInsideWidth = new Padding(1, 1, 1, 1);
			Dialog_PanelBorderOutsideWidth = new Padding(2, 2, 2, 2);
			// The bottom value, 50, is much larger than the other sides: left 6, top 12 and right
			// 6.
			Dialog_PanelPadding = new Padding(6, 12, 6, 50);
			Dialog_BackgroundColor = Color.FromArgb(225, 225, 225);

			// All four link states share one color, so by default a link looks the same whether
			// active, disabled, visited or not yet followed; assign them separately to tell the
			// states apart.
			Hyperlink_ActiveLinkColor = Color.FromArgb(40, 67, 117);
			Hyperlink_DisabledLinkColor = Color.FromArgb(40, 67, 117);
			Hyperlink_LinkColor = Color.FromArgb(40, 67, 117);
			Hyperlink_VisitedLinkColor = Color.FromArgb(40, 67, 117);
			Hyperlink_TextFont = new Font("Arial", 9.0f);
			
			// Tab captions use bold Arial at 8.25 points, while the button, list box and checkbox
			// fonts are regular Tahoma.
			TabControlTextFont = new Font("Arial", 8.25f, FontStyle.Bold);
			TabControlHoverStateTextColor = Color.FromArgb(41, 148, 200);
			TabControlItemMargin = new Padding(2, 2, 0, 0);
			// The tab corner value 10 is larger than the 3 used by ButtonCorners and
			// ProgressBarCorners.
			TabControlCornerRadius = 10;
			TabControlUnselectedStartTabColor = Color.FromArgb(173, 175, 178);
			TabControlUnselectedEndTabColor = Color.FromArgb(225, 225, 225);
			TabControlHoverStartTabColor = Color.FromArgb(208, 210, 211);
			TabControlHoverEndTabColor = Color.White;
			TabControlSelectedTabBackground = Color.White;
			// Size(100, 30) is width 100 and height 30.
			TabControlItemSize = new Size(100, 30);
			TabControlBackgroundImageMargin = new Padding(4, 0, 4, 0);

			NumericUpDownButtonNormalStateBackground = Color.Wheat;
			NumericUpDownButtonHotStateBackground = Color.Yellow;
			NumericUpDownButtonPressedStateBackground = Color.Red;
			NumericUpDownBorder = Color.Red;
			NumericUpDownArrow = Color.Black;

			ListBoxItemFont = new Font("Tahoma", 8.25f);
			ListBoxBackgroundColor = Color.FromArgb(255, 255, 255);
			ListBoxItemLineColor = Color.FromArgb(220, 223, 225);
			ListBoxFrameColor = Color.FromArgb(171, 172, 173);
			ListBoxTextColor = Color.FromArgb(21, 66, 139);
			// The brighter and darker selected-item frame colors start out identical, so the pair
			// shows no contrast until one of them is changed.
			ListBoxSelectedItemBrighterFrameColor = Color.FromArgb(138, 192, 245);
			ListBoxSelectedItemDarkerFrameColor = Color.FromArgb(138, 192, 245);
			ListBoxSelectedItemGradientStartColor = Color.FromArgb(218, 231, 253);
			ListBoxSelectedItemGradientEndColor = Color.FromArgb(144, 199, 253);
			ListBoxSelectedTextColor = Color.FromArgb(56, 85, 185);
			ListBoxSelectedItemMargin = new Padding(2, 0, 3, 0);
			ListBoxInactiveTextColor = Color.FromArgb(150, 150, 150);
			ListBoxInactiveSelectedTextColor = Color.FromArgb(150, 150, 150);
			ListBoxItemTextMargin = new Padding(1, 1, 0, 0);
			ListBoxHoverItemGradientStartColor = Color.FromArgb(255, 255, 255);
			ListBoxHoverItemGradientEndColor = Color.FromArgb(174, 229, 253);
			// The left and right margins for the item line are plain ints, 16 and 30, not a
			// Padding.
			ListBoxItemLineMarginLeft = 16;
			ListBoxItemLineMarginRight = 30;
			// Item line drawing starts switched off; the line color and margins above keep their
			// values either way.
			IsDrawItemLine = false;

			PanelBackgroundColor = Color.FromArgb(235, 235, 235);
			PanelBorderColorOutside = Color.AliceBlue;
			PanelBorderColorInside = Color.FromArgb(212, 208, 200);

			SplitterColor = Color.FromArgb(97, 135, 172);

			// Toolbar buttons use a 7.25-point Tahoma, one point smaller than the 8.25-point font
			// of regular buttons.
			ToolbarButtonFont = new Font("Tahoma", 7.25f);
			ToolbarButtonTextColor = Color.FromArgb(40, 67, 117);

			CheckBoxFontColor = Color.FromArgb(21, 66, 139);
			CheckBoxFont = new Font("Tahoma", 8.25f);
			CheckBoxGlyphColor = Color.FromArgb(27, 83, 136);
			CheckBoxGlyphBorderColor = Color.FromArgb(27, 83, 136);
			CheckBoxGlyphHotBackgroundStartColor = Color.FromArgb(227, 230, 240);
			CheckBoxGlyphHotBackgroundEndColor = Color.FromArgb(255, 255, 255);

			LabelBackgroundColorStart = Color.FromArgb(235, 235, 235);
			LabelBackgroundColorEnd = Color.White;
			// Label text sits 12 in from the left and 1 down from the top, with no right or bottom
			// inset.
			LabelTextMargin = new Padding(12, 1, 0, 0);
			LabelTextFont = new Font("Tahoma", 8.25f);
			LabelTextColor = Color.FromArgb(40, 67, 117);

			ProgressBarProgressGradientStart = Color.FromArgb(73, 227, 255);
			ProgressBarProgressGradientEnd = Color.FromArgb(1, 198, 234);
			ProgressBarBackgroundGradientStart = Color.White;
			ProgressBarBackgroundGradientEnd = Color.FromArgb(200, 200, 200);
			// The corner value 3 matches ButtonCorners, so progress bars and buttons start with
			// the same corner setting.
			ProgressBarCorners = 3;
			ProgressBarBorder = Color.FromArgb(96, 96, 96);
        }

		//Util

		[DisplayName("Text Margin")]
		[Category("Util")]
		public virtual Padding TextMargin { get; set; }

		[DisplayName("Text Color")]
		[Category("Util")]
		public virtual Color TextColor { get; set; }

		/// <summary>
		/// The default TextFont is Arial 9, the same face and size as the dialog title and
		/// hyperlink fonts. Each of these is a separate Font object, so replacing one leaves the
		/// others unchanged.
		/// </summary>
		[DisplayName("Text Font")]
		[Category("Util")]
		public virtual Font TextFont { get; set; }

		/// <summary>
		/// Stored as the StringFormatFlags enum, so one value can hold several flags; assigning
		/// replaces the whole set rather than adding to it.
		/// </summary>
		[DisplayName("Text String Format Flags")]
		[Category("Util")]
		public virtual StringFormatFlags TextStringFormatFlags { get; set; }

		[DisplayName("Focus Rectangle Margin")]
		[Category("Util")]
		public virtual int FocusRectangleMargin { get; set; }


		//Button

		[DisplayName("Corners")]
		[Category("Button")]
		public virtual int ButtonCorners { get; set; }

		/// <summary>
		/// Setting a new Font only swaps the stored reference; this class neither reuses nor alters
		/// the previous Font object.
		/// </summary>
		[DisplayName("Font")]
		[Category("Button")]
		public virtual Font ButtonFont { get; set; }

		[DisplayName("Text Color")]
		[Category("Button")]
		public virtual Color ButtonTextColor { get; set; }

		[DisplayName("Arrow Color")]
		[Category("Button")]
		public virtual Color ButtonArrowColor { get; set; }

		/// <summary>
		/// Normal text is (48, 48, 48) and disabled text is the lighter gray (97, 97, 97).
		/// </summary>
		[DisplayName("Disable Text Color")]
		[Category("Button")]
		public virtual Color ButtonDisableTextColor { get; set; }

		/// <summary>
		/// The normal, hot, pressed and disabled states each have the same four members:
		/// background, gradient start, gradient end and border. A renderer can therefore pick one
		/// state and read its four values as a set.
		/// </summary>
		[DisplayName("Normal State Background")]
		[Category("Button")]
		public virtual Color ButtonNormalStateBackground { get; set; }

		[DisplayName("Normal State Gradient Start")]
		[Category("Button")]
		public virtual Color ButtonNormalStateGradientStart { get; set; }

		[DisplayName("Normal State Gradient End")]
		[Category("Button")]
		public virtual Color ButtonNormalStateGradientEnd { get; set; }

		[DisplayName("Normal State Border")]
		[Category("Button")]
		public virtual Color ButtonNormalStateBorder { get; set; }

		/// <summary>
		/// The hot border (134, 195, 255) equals Combo_ButtonHotBorderColor, and the pressed border
		/// (60, 142, 251) equals Combo_ButtonPressedBorderColor. They are separate members, so
		/// changing a button color leaves the combo value as it was.
		/// </summary>
		[DisplayName("Hot State Background")]
		[Category("Button")]
		public virtual Color ButtonHotStateBackground { get; set; }

		[DisplayName("Hot State Gradient Start")]
		[Category("Button")]
		public virtual Color ButtonHotStateGradientStart { get; set; }

		[DisplayName("Hot State Gradient End")]
		[Category("Button")]
		public virtual Color ButtonHotStateGradientEnd { get; set; }

		[DisplayName("Hot State Border")]
		[Category("Button")]
		public virtual Color ButtonHotStateBorder { get; set; }

		[DisplayName("Pressed State Background")]
		[Category("Button")]
		public virtual Color ButtonPressedStateBackground { get; set; }

		[DisplayName("Pressed State Gradient Start")]
		[Category("Button")]
		public virtual Color ButtonPressedStateGradientStart { get; set; }

		[DisplayName("Pressed State Gradient End")]
		[Category("Button")]
		public virtual Color ButtonPressedStateGradientEnd { get; set; }

		[DisplayName("Pressed State Border")]
		[Category("Button")]
		public virtual Color ButtonPressedStateBorder { get; set; }

		[DisplayName("Disable State Background")]
		[Category("Button")]
		public virtual Color ButtonDisableStateBackground { get; set; }

		[DisplayName("Disable State Gradient Start")]
		[Category("Button")]
		public virtual Color ButtonDisableStateGradientStart { get; set; }

		[DisplayName("Disable State Gradient End")]
		[Category("Button")]
		public virtual Color ButtonDisableStateGradientEnd { get; set; }

		/// <summary>
		/// The disabled border reuses the normal border color (171, 172, 173) by default. Only the
		/// fills and the text color separate disabled from normal.
		/// </summary>
		[DisplayName("Disable State Border")]
		[Category("Button")]
		public virtual Color ButtonDisableStateBorder { get; set; }


		//Toolbar Button

		[DisplayName("Text Color")]
		[Category("Toolbar Button")]
		public virtual Color ToolbarButtonTextColor { get; set; }

		[DisplayName("Font")]
		[Category("Toolbar Button")]
		public virtual Font ToolbarButtonFont { get; set; }


		//CheckBox

		[DisplayName("Font Color")]
		[Category("CheckBox")]
		public virtual Color CheckBoxFontColor { get; set; }

		[DisplayName("Font")]
		[Category("CheckBox")]
		public virtual Font CheckBoxFont { get; set; }

		[DisplayName("Glyph Color")]
		[Category("CheckBox")]
		public virtual Color CheckBoxGlyphColor { get; set; }

		[DisplayName("Glyph Border Color")]
		[Category("CheckBox")]
		public virtual Color CheckBoxGlyphBorderColor { get; set; }

		/// <summary>
		/// The hot glyph background is a start/end pair that runs from (227, 230, 240) to white.
		/// </summary>
		[DisplayName("Glyph Hot Background Start Color")]
		[Category("CheckBox")]
		public virtual Color CheckBoxGlyphHotBackgroundStartColor { get; set; }

		[DisplayName("Glyph Hot Background End Color")]
		[Category("CheckBox")]
		public virtual Color CheckBoxGlyphHotBackgroundEndColor { get; set; }


		//RadioButton

		public virtual Color RadioButtonDisabledGlyphColor { get { return Color.FromArgb(97, 97, 97); } }
		/// <summary>
		/// The radio button colors have no setter and no designer attributes. Each getter returns a
		/// fixed color, so changing one takes an override in a derived theme.
		/// </summary>
		public virtual Color RadioButtonSelectedGlyphBorderColor { get { return Color.FromArgb(120, 120, 120); } }
		public virtual Color RadioButtonSelectedGlyphBackgroundColor { get { return Color.FromArgb(0, 0, 0); } }
		/// <summary>
		/// The hot glyph and the hot glyph border share (27, 83, 136), the same value as the
		/// default checkbox glyph color.
		/// </summary>
		public virtual Color RadioButtonHotGlyphBorderColor { get { return Color.FromArgb(27, 83, 136); } }
		public virtual Color RadioButtonNormalGlyphBorderColor { get { return Color.FromArgb(0, 0, 0); } }
		public virtual Color RadioButtonNormalGlyphColor { get { return Color.FromArgb(0, 0, 0); } }
		public virtual Color RadioButtonHotGlyphColor { get { return Color.FromArgb(27, 83, 136); } }


		//Panel

		[DisplayName("Background")]
		[Category("Panel")]
		public virtual Color PanelBackgroundColor { get; set; }

		[DisplayName("Border Color Outside")]
		[Category("Panel")]
		public virtual Color PanelBorderColorOutside { get; set; }

		[DisplayName("Border Color Inside")]
		[Category("Panel")]
		public virtual Color PanelBorderColorInside { get; set; }

		/// <summary>
		/// The constructor never assigns workspace padding, so it stays at the default Padding,
		/// with all sides zero, until it is set.
		/// </summary>
		[DisplayName("Workspace Padding")]
		[Category("Panel")]
		public virtual Padding PanelWorkspacePadding { get; set; }


		//ComboBox

		public virtual bool Combo_Border { get { return true; } }
		/// <summary>
		/// This flag and its neighbouring Combo_ flags all return true; a derived theme overrides
		/// one to return false to turn that switch off.
		/// </summary>
		public virtual bool Combo_Background { get { return true; } }
		public virtual bool Combo_ButtonNormalBorder { get { return true; } }
		public virtual bool Combo_ButtonNormalBackground { get { return true; } }
		public virtual bool Combo_ButtonHotBorder { get { return true; } }
		public virtual bool Combo_ButtonHotBackground { get { return true; } }
		public virtual bool Combo_ButtonPressedBorder { get { return true; } }
		public virtual bool Combo_ButtonPressedBackground { get { return true; } }
		public virtual bool Combo_ButtonDisabledBorder { get { return true; } }
		public virtual bool Combo_ButtonDisabledBackground { get { return true; } }

		/// <summary>
		/// Combo colors come in numbered pairs, 1 and 2, for each part and state, with a matching
		/// border color.
		/// </summary>
		public virtual Color Combo_BackgroundColor2 { get { return Color.FromArgb(171, 172, 173); } }
		public virtual Color Combo_BackgroundColor1 { get { return Color.FromArgb(252, 252, 252); } }
		public virtual Color Combo_BackgroundBorderColor { get { return Color.FromArgb(191, 192, 193); } }
		public virtual Color Combo_BackgroundDisabledColor1 { get { return Color.FromArgb(226, 226, 226); } }
		public virtual Color Combo_BackgroundDisabledBorderColor { get { return Color.FromArgb(206, 206, 206); } }

		public virtual Color Combo_ButtonPressedBackgroundColor1 { get { return Color.FromArgb(213, 233, 255); } }
		public virtual Color Combo_ButtonPressedBackgroundColor2 { get { return Color.FromArgb(124, 203, 255); } }
		public virtual Color Combo_ButtonPressedBorderColor { get { return Color.FromArgb(60, 142, 251); } }

		public virtual Color Combo_ButtonHotBackgroundColor2 { get { return Color.FromArgb(190, 229, 255); } }
		public virtual Color Combo_ButtonHotBackgroundColor1 { get { return Color.FromArgb(242, 249, 255); } }
		public virtual Color Combo_ButtonHotBorderColor { get { return Color.FromArgb(134, 195, 255); } }

		public virtual Color Combo_ButtonNormalBackgroundColor2 { get { return Color.FromArgb(214, 214, 214); } }
		public virtual Color Combo_ButtonNormalBackgroundColor1 { get { return Color.FromArgb(249, 249, 249); } }
		public virtual Color Combo_ButtonNormalBorderColor { get { return Color.FromArgb(175, 176, 177); } }

		public virtual Color Combo_ButtonDisabledBackgroundColor1 { get { return Color.FromArgb(218, 218, 218); } }
		public virtual Color Combo_ButtonDisabledBackgroundColor2 { get { return Color.FromArgb(216, 216, 216); } }
		public virtual Color Combo_ButtonDisabledBorderColor { get { return Color.FromArgb(167, 167, 167); } }

		/// <summary>
		/// The disabled arrow (97, 97, 97) is the same gray as the disabled radio glyph and the
		/// default disabled button text.
		/// </summary>
		public virtual Color Combo_ArrowDisabled { get { return Color.FromArgb(97, 97, 97); } }
		public virtual Color Combo_Arrow { get { return Color.FromArgb(10, 10, 10); } }

		public virtual Color Combo_ItemHotBackgroundColor2 { get { return Color.FromArgb(164, 199, 231); } }
		public virtual Color Combo_ItemHotBackgroundColor1 { get { return Color.FromArgb(217, 236, 253); } }
		public virtual Color Combo_ItemHotBorderColor { get { return Color.FromArgb(134, 195, 255); } }

		/// <summary>
		/// Selected items have white in both background colors, and normal items also have a white
		/// border. The selected border (134, 195, 255) is therefore the only value that differs
		/// between the two states.
		/// </summary>
		public virtual Color Combo_ItemSelectedBackgroundColor2 { get { return Color.FromArgb(255, 255, 255); } }
		public virtual Color Combo_ItemSelectedBackgroundColor1 { get { return Color.FromArgb(255, 255, 255); } }
		public virtual Color Combo_ItemSelectedBorderColor { get { return Color.FromArgb(134, 195, 255); } }

		public virtual Color Combo_ItemNormalBackgroundColor1 { get { return Color.FromArgb(255, 255, 255); } }
		public virtual Color Combo_ItemNormalBackgroundColor2 { get { return Color.FromArgb(255, 255, 255); } }
		public virtual Color Combo_ItemNormalBorderColor { get { return Color.FromArgb(255, 255, 255); } }


		//Splitter

		[DisplayName("Splitter Color")]
		[Category("Splitter")]
		public virtual Color SplitterColor { get; set; }

		//TabControl

		[DisplayName("Text Font")]
		[Category("TabControl")]
		public virtual Font TabControlTextFont { get; set; }

		[DisplayName("Hot State Text Color")]
		[Category("TabControl")]
		public virtual Color TabControlHoverStateTextColor { get; set; }

		[DisplayName("Item Margin")]
		[Category("TabControl")]
		public virtual Padding TabControlItemMargin { get; set; }

		[DisplayName("Corners")]
		[Category("TabControl")]
		public virtual int TabControlCornerRadius { get; set; }

		[DisplayName("Unselected State Gradient Start")]
		[Category("TabControl")]
		public virtual Color TabControlUnselectedStartTabColor { get; set; }

		[DisplayName("Unselected State Gradient End")]
		[Category("TabControl")]
		public virtual Color TabControlUnselectedEndTabColor { get; set; }

		[DisplayName("Hot State Gradient End")]
		[Category("TabControl")]
		public virtual Color TabControlHoverStartTabColor { get; set; }

		[DisplayName("Hot State Gradient End")]
		[Category("TabControl")]
		public virtual Color TabControlHoverEndTabColor { get; set; }

		[DisplayName("Selected State Background")]
		[Category("TabControl")]
		public virtual Color TabControlSelectedTabBackground { get; set; }

		[DisplayName("ItemSize")]
		[Category("TabControl")]
		public virtual System.Drawing.Size TabControlItemSize { get; set; }

		/// <summary>
		/// The constructor does not assign the background image, so it reads as null until it is
		/// set.
		/// </summary>
		[DisplayName("Background Image")]
		[Category("TabControl")]
		public virtual Image TabControlBackgroundImage { get; set; }

		/// <summary>
		/// The margin around the background image is 4 on the left and right and 0 on the top and
		/// bottom.
		/// </summary>
		[DisplayName("Background Image Margin")]
		[Category("TabControl")]
		public virtual Padding TabControlBackgroundImageMargin { get; set; }


		//ContextMenu

		public virtual Color ContextMenu_HotItemBackGroundColor { get { return Color.FromArgb(97, 135, 172); } }
		/// <summary>
		/// The hot-item background above equals the default SplitterColor (97, 135, 172), but the
		/// two are independent: changing SplitterColor does not affect this fixed value.
		/// </summary>
		public virtual Color ContextMenu_HotItemBorderColor { get { return Color.FromArgb(137, 175, 212); } }
		public virtual Color ContextMenu_SeparatorColor { get { return Color.FromArgb(222, 236, 254); } }
		public virtual Color ContextMenu_IconBarWestColor { get { return Color.FromArgb(215, 215, 215); } }
		public virtual Color ContextMenu_IconBarEastColor { get { return Color.FromArgb(242, 242, 242); } }
		public virtual Color ContextMenu_BackgroundColor { get { return Color.FromArgb(255, 255, 255); } }
		public virtual Color ContextMenu_Border { get { return Color.FromArgb(171, 172, 173); } }


		//Tooltip

		public virtual Color ToolTip_BackGroundColorNorth { get { return Color.FromArgb(252, 253, 254); } }
		public virtual Color ToolTip_BackGroundColorSouth { get { return Color.FromArgb(219, 229, 242); } }
		public virtual Color ToolTip_BorderColor {get { return Color.FromArgb(119, 119, 119); }}
		public virtual Color ToolTip_TextColor { get { return Color.FromArgb(50, 50, 50); } }
		/// <summary>
		/// Unlike the auto-properties, this getter builds a new Font on every read, so two reads
		/// return two distinct Font objects with equal settings.
		/// </summary>
		public virtual Font ToolTip_TextFont { get { return new Font("Arial", 8.25f); } }
		/// <summary>
		/// Padding is a struct and the getter builds a new one on each read, so changing a returned
		/// value does not change the theme.
		/// </summary>
		public virtual Padding ToolTip_TextMargin { get { return new Padding(5, 5, 5, 5); } }
		public virtual Color ToolTip_TitleColor { get { return Color.FromArgb(50, 50, 50); } }
		/// <summary>
		/// This is the same face and size as ToolTip_TextFont but bold, and each read again
		/// constructs a new instance.
		/// </summary>
		public virtual Font ToolTip_TitleFont { get { return new Font("Arial", 8.25f, FontStyle.Bold); } }
		public virtual Padding ToolTip_TitleMargin { get { return new Padding(5, 5, 5, 5); } }


		//Modal Dialog

		[DisplayName("Titlebar Background Color")]
		[Category("Modal Dialog")]
		public virtual Color Dialog_TitleBarBackgroundColor { get; set; }

		[DisplayName("Titlebar text font")]
		[Category("Modal Dialog")]
		public virtual Font Dialog_TitleBarTextFont { get; set; }

		[DisplayName("Titlebar tekst margin")]
		[Category("Modal Dialog")]
		public virtual Padding Dialog_TitleBarTextMargin { get; set; }

		[DisplayName("Titlebar tekst color")]
		[Category("Modal Dialog")]
		public virtual Color Dialog_TitleBarTextColor { get; set; }

		[DisplayName("Titlebar bottom line color")]
		[Category("Modal Dialog")]
		public virtual Color Dialog_TitleBarBottomLineColor { get; set; }

		[DisplayName("Panel background color")]
		[Category("Modal Dialog")]
		public virtual Color Dialog_PanelBackgroundColor { get; set; }

		[DisplayName("Panel border outside color")]
		[Category("Modal Dialog")]
		public virtual Color Dialog_PanelBorderOutsideColor { get; set; }

		[DisplayName("Panel border inside color")]
		[Category("Modal Dialog")]
		public virtual Color Dialog_PanelBorderInsideColor { get; set; }

		[DisplayName("Panel border inside width")]
		[Category("Modal Dialog")]
		public virtual Padding Dialog_PanelBorderInsideWidth { get; set; }

		[DisplayName("Panel border outside width")]
		[Category("Modal Dialog")]
		public virtual Padding Dialog_PanelBorderOutsideWidth { get; set; }

		[DisplayName("Panel margin")]
		[Category("Modal Dialog")]
		public virtual Padding Dialog_PanelPadding { get; set; }

		/// <summary>
		/// The dialog background (225) is a little darker than the dialog panel background (235),
		/// which in turn matches the default PanelBackgroundColor.
		/// </summary>
		[DisplayName("Background color")]
		[Category("Modal Dialog")]
		public virtual Color Dialog_BackgroundColor { get; set; }


		//LabelControl

		[DisplayName("Background color start")]
		[Category("LabelControl")]
		public virtual Color LabelBackgroundColorStart { get; set; }

		/// <summary>
		/// The label background is a start/end pair from (235, 235, 235) to white; its start equals
		/// the default panel background.
		/// </summary>
		[DisplayName("Background color stop")]
		[Category("LabelControl")]
		public virtual Color LabelBackgroundColorEnd { get; set; }

		[DisplayName("Text margin")]
		[Category("LabelControl")]
		public virtual Padding LabelTextMargin { get; set; }

		[DisplayName("Text font")]
		[Category("LabelControl")]
		public virtual Font LabelTextFont { get; set; }

		[DisplayName("Text color")]
		[Category("LabelControl")]
		public virtual Color LabelTextColor { get; set; }


		//TextBox

		public virtual Color TextBoxBorderColor { get { return Color.FromArgb(171, 172, 173); } }


		//ListBox

		[DisplayName("Item Font")]
		[Category("ListBox")]
		public virtual Font ListBoxItemFont { get; set; }

		[DisplayName("Background")]
		[Category("ListBox")]
		public virtual Color ListBoxBackgroundColor { get; set; }

		[DisplayName("Item Line Color")]
		[Category("ListBox")]
		public virtual Color ListBoxItemLineColor { get; set; }

		[DisplayName("Frame Color")]
		[Category("ListBox")]
		public virtual Color ListBoxFrameColor { get; set; }

		[DisplayName("Text Color")]
		[Category("ListBox")]
		public virtual Color ListBoxTextColor { get; set; }

		[DisplayName("Selected Item Brighter Frame")]
		[Category("ListBox")]
		public virtual Color ListBoxSelectedItemBrighterFrameColor { get; set; }

		[DisplayName("Selected Item Darker Frame")]
		[Category("ListBox")]
		public virtual Color ListBoxSelectedItemDarkerFrameColor { get; set; }

		[DisplayName("Selected Item Gradient Start")]
		[Category("ListBox")]
		public virtual Color ListBoxSelectedItemGradientStartColor { get; set; }

		[DisplayName("Selected Item Gradient End")]
		[Category("ListBox")]
		public virtual Color ListBoxSelectedItemGradientEndColor { get; set; }

		[DisplayName("Selected Text Color")]
		[Category("ListBox")]
		public virtual Color ListBoxSelectedTextColor { get; set; }

		/// <summary>
		/// The inset for the selected item highlight is 2 on the left and 3 on the right, with none
		/// on the top or bottom.
		/// </summary>
		[DisplayName("Selected Item Margin")]
		[Category("ListBox")]
		public virtual Padding ListBoxSelectedItemMargin { get; set; }

		[DisplayName("Inactive Text Color")]
		[Category("ListBox")]
		public virtual Color ListBoxInactiveTextColor { get; set; }

		/// <summary>
		/// Inactive text and inactive selected text both default to (150, 150, 150).
		/// </summary>
		[DisplayName("Inactive Selected Text Color")]
		[Category("ListBox")]
		public virtual Color ListBoxInactiveSelectedTextColor { get; set; }

		[DisplayName("Item Line Margin Left")]
		[Category("ListBox")]
		public virtual int ListBoxItemLineMarginLeft { get; set; }

		[DisplayName("Item Line Margin Right")]
		[Category("ListBox")]
		public virtual int ListBoxItemLineMarginRight { get; set; }

		[DisplayName("Item Text Margin")]
		[Category("ListBox")]
		public virtual Padding ListBoxItemTextMargin { get; set; }

		[DisplayName("Hover Item Gradient Start Color")]
		[Category("ListBox")]
		public virtual Color ListBoxHoverItemGradientStartColor { get; set; }

		[DisplayName("Hover Item Gradient End Color")]
		[Category("ListBox")]
		public virtual Color ListBoxHoverItemGradientEndColor { get; set; }

        /// <summary>
        /// A plain bool with a designer entry; it is false after construction.
        /// </summary>
        [DisplayName("Draw Item Line")]
        [Category("ListBox")]
        public virtual bool IsDrawItemLine { get; set; }


		//Hyperlink

		[DisplayName("Active link Color")]
		[Category("Hyperlink")]
		public virtual Color Hyperlink_ActiveLinkColor { get; set; }

		[DisplayName("Disabled link Color")]
		[Category("Hyperlink")]
		public virtual Color Hyperlink_DisabledLinkColor { get; set; }

		[DisplayName("Link Color")]
		[Category("Hyperlink")]
		public virtual Color Hyperlink_LinkColor { get; set; }

		[DisplayName("Visited link Color")]
		[Category("Hyperlink")]
		public virtual Color Hyperlink_VisitedLinkColor { get; set; }

		[DisplayName("Hyperlink font")]
		[Category("Hyperlink")]
		public virtual Font Hyperlink_TextFont { get; set; }


		//NumericUpDown

		[DisplayName("Border")]
		[Category("NumericUpDown")]
		public virtual Color NumericUpDownBorder { get; set; }

		[DisplayName("Arrow Backgroudn")]
		[Category("NumericUpDown")]
		public virtual Color NumericUpDownArrow { get; set; }

		/// <summary>
		/// NumericUpDown states each have a single background color, with no gradient pair or
		/// per-state border like the button states have.
		/// </summary>
		[DisplayName("Normal State Background")]
		[Category("NumericUpDown")]
		public virtual Color NumericUpDownButtonNormalStateBackground { get; set; }

		[DisplayName("Hot State Background")]
		[Category("NumericUpDown")]
		public virtual Color NumericUpDownButtonHotStateBackground { get; set; }

		[DisplayName("Pressed State Background")]
		[Category("NumericUpDown")]
		public virtual Color NumericUpDownButtonPressedStateBackground { get; set; }

		/// <summary>
		/// The constructor does not assign the disabled background, so it holds default(Color),
		/// which is Color.Empty, until set.
		/// </summary>
		[DisplayName("Disable State Background")]
		[Category("NumericUpDown")]
		public virtual Color NumericUpDownButtonDisableStateBackground { get; set; }


		//ProgressBar
		[DisplayName("Progress Gradient Start")]
		[Category("ProgressBar")]
		public virtual Color ProgressBarProgressGradientStart { get; set; }

		[DisplayName("Progress Gradient End")]
		[Category("ProgressBar")]
		public virtual Color ProgressBarProgressGradientEnd { get; set; }

		[DisplayName("Background Gradient Start")]
		[Category("ProgressBar")]
		public virtual Color ProgressBarBackgroundGradientStart { get; set; }

		[DisplayName("Background Gradient Start")]
		[Category("ProgressBar")]
		public virtual Color ProgressBarBackgroundGradientEnd { get; set; }

		/// <summary>
		/// This is an int like ButtonCorners and TabControlCornerRadius; the tab value starts at
		/// 10, against 3 here.
		/// </summary>
		[DisplayName("Corners")]
		[Category("ProgressBar")]
		public virtual int ProgressBarCorners { get; set; }

		[DisplayName("Border")]
		[Category("ProgressBar")]
		public virtual Color ProgressBarBorder { get; set; }

		/// <summary>
		/// Parses an RGB hex string into an opaque Color, taking six hex digits with or without a
		/// leading '#'. For example, "#1B5388" becomes "1B5388" and then (0x1B, 0x53, 0x88) = (27,
		/// 83, 136).
		/// </summary>
		internal static Color FromHex(string hex)
		{
			// StartsWith on a null string throws NullReferenceException before any other check
			// runs.
			if (hex.StartsWith("#"))
			{
				hex = hex.Substring(1);
			}

			// Only exactly six characters pass the check. Three-digit shorthand such as "FFF" and
			// eight-digit forms with alpha both throw a plain System.Exception.
			if (hex.Length != 6)
			{
				throw new System.Exception("Color not valid");
			}

			// Each two-character slice is parsed as hex, giving 0 to 255 per channel, and a
			// non-hex character such as 'G' makes int.Parse throw FormatException. The
			// three-argument FromArgb sets alpha to 255.
			return Color.FromArgb(
				int.Parse(hex.Substring(0, 2), System.Globalization.NumberStyles.HexNumber),
				int.Parse(hex.Substring(2, 2), System.Globalization.NumberStyles.HexNumber),
				int.Parse(hex.Substring(4, 2), System.Globalization.NumberStyles.HexNumber));
		}

		/// <summary>
		/// Turns a color into an opaque gray by averaging its red, green and blue channels; alpha
		/// is not carried over.
		/// </summary>
		internal static Color ToGray(Color c)
		{
			// Integer division truncates: (27 + 83 + 136) / 3 = 246 / 3 = 82, and (1 + 1 + 0) / 3
			// = 0. The sum is at most 765, so it cannot overflow, and the result stays within 0 to
			// 255.
			int g = (c.R + c.G + c.B) / 3;
			// Equal values on all three channels make the result gray, and the three-argument
			// overload fixes alpha at 255 even for a transparent input.
			return Color.FromArgb(g, g, g);
		}
	}
}
