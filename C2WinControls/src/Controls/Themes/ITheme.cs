using System.Drawing;
using System.Windows.Forms;

namespace C2WinControls.Controls.Themes
{
    /// <summary>
    /// The values the renderer paints with; C2Theme holds the defaults. Values C2Theme fixes in code are
    /// read-only here.
    /// </summary>
    public interface ITheme
    {
        /// <summary>
        /// TextFont, TextColor, TextMargin and TextStringFormatFlags are the general text settings.
        /// Buttons, check boxes, tabs, labels, list boxes, tooltips and dialogs each carry their
        /// own font and colors further down.
        /// </summary>
        Padding TextMargin { get; set; }
        Color TextColor { get; set; }
        Font TextFont { get; set; }
        StringFormatFlags TextStringFormatFlags { get; set; }
        int FocusRectangleMargin { get; set; }
        /// <summary>
        /// This is an int, not a Padding, so one value covers all four corners of a button.
        /// </summary>
        int ButtonCorners { get; set; }
        Font ButtonFont { get; set; }
        Color ButtonTextColor { get; set; }
        Color ButtonArrowColor { get; set; }
        Color ButtonDisableTextColor { get; set; }
        /// <summary>
        /// Each button state (normal, hot, pressed, disabled) has the same four colors: background,
        /// gradient start, gradient end and border. Keep the four sets parallel when adding a
        /// member to one of them.
        /// </summary>
        Color ButtonNormalStateBackground { get; set; }
        Color ButtonNormalStateGradientStart { get; set; }
        Color ButtonNormalStateGradientEnd { get; set; }
        Color ButtonNormalStateBorder { get; set; }
        Color ButtonHotStateBackground { get; set; }
        Color ButtonHotStateGradientStart { get; set; }
        Color ButtonHotStateGradientEnd { get; set; }
        Color ButtonHotStateBorder { get; set; }
        Color ButtonPressedStateBackground { get; set; }
        Color ButtonPressedStateGradientStart { get; set; }
        Color ButtonPressedStateGradientEnd { get; set; }
        Color ButtonPressedStateBorder { get; set; }
        Color ButtonDisableStateBackground { get; set; }
        Color ButtonDisableStateGradientStart { get; set; }
        Color ButtonDisableStateGradientEnd { get; set; }
        Color ButtonDisableStateBorder { get; set; }
        Color ToolbarButtonTextColor { get; set; }
        Font ToolbarButtonFont { get; set; }
        Color CheckBoxFontColor { get; set; }
        Font CheckBoxFont { get; set; }
        Color CheckBoxGlyphColor { get; set; }
        Color CheckBoxGlyphBorderColor { get; set; }
        Color CheckBoxGlyphHotBackgroundStartColor { get; set; }
        Color CheckBoxGlyphHotBackgroundEndColor { get; set; }
        /// <summary>
        /// The RadioButton members have only getters. Code holding an ITheme can read them but
        /// cannot change them, unlike the check box values above.
        /// </summary>
        Color RadioButtonDisabledGlyphColor { get; }
        Color RadioButtonSelectedGlyphBorderColor { get; }
        Color RadioButtonSelectedGlyphBackgroundColor { get; }
        Color RadioButtonHotGlyphBorderColor { get; }
        Color RadioButtonNormalGlyphBorderColor { get; }
        Color RadioButtonNormalGlyphColor { get; }
        Color RadioButtonHotGlyphColor { get; }
        Color PanelBackgroundColor { get; set; }
        Color PanelBorderColorOutside { get; set; }
        Color PanelBorderColorInside { get; set; }
        Padding PanelWorkspacePadding { get; set; }
        /// <summary>
        /// Every Combo_ member is get-only. The bool flags come first and the colors follow, and a
        /// flag and its colors share the part's name (ButtonHot, ButtonPressed and so on).
        /// </summary>
        bool Combo_Border { get; }
        bool Combo_Background { get; }
        bool Combo_ButtonNormalBorder { get; }
        bool Combo_ButtonNormalBackground { get; }
        bool Combo_ButtonHotBorder { get; }
        bool Combo_ButtonHotBackground { get; }
        bool Combo_ButtonPressedBorder { get; }
        bool Combo_ButtonPressedBackground { get; }
        bool Combo_ButtonDisabledBorder { get; }
        bool Combo_ButtonDisabledBackground { get; }
        Color Combo_BackgroundColor2 { get; }
        Color Combo_BackgroundColor1 { get; }
        Color Combo_BackgroundBorderColor { get; }
        Color Combo_BackgroundDisabledColor1 { get; }
        Color Combo_BackgroundDisabledBorderColor { get; }
        Color Combo_ButtonPressedBackgroundColor1 { get; }
        Color Combo_ButtonPressedBackgroundColor2 { get; }
        Color Combo_ButtonPressedBorderColor { get; }
        Color Combo_ButtonHotBackgroundColor2 { get; }
        Color Combo_ButtonHotBackgroundColor1 { get; }
        Color Combo_ButtonHotBorderColor { get; }
        Color Combo_ButtonNormalBackgroundColor2 { get; }
        Color Combo_ButtonNormalBackgroundColor1 { get; }
        Color Combo_ButtonNormalBorderColor { get; }
        Color Combo_ButtonDisabledBackgroundColor1 { get; }
        Color Combo_ButtonDisabledBackgroundColor2 { get; }
        Color Combo_ButtonDisabledBorderColor { get; }
        Color Combo_ArrowDisabled { get; }
        Color Combo_Arrow { get; }
        Color Combo_ItemHotBackgroundColor2 { get; }
        Color Combo_ItemHotBackgroundColor1 { get; }
        Color Combo_ItemHotBorderColor { get; }
        Color Combo_ItemSelectedBackgroundColor2 { get; }
        Color Combo_ItemSelectedBackgroundColor1 { get; }
        Color Combo_ItemSelectedBorderColor { get; }
        Color Combo_ItemNormalBackgroundColor1 { get; }
        Color Combo_ItemNormalBackgroundColor2 { get; }
        Color Combo_ItemNormalBorderColor { get; }
        Color SplitterColor { get; set; }
        Font TabControlTextFont { get; set; }
        Color TabControlHoverStateTextColor { get; set; }
        Padding TabControlItemMargin { get; set; }
        int TabControlCornerRadius { get; set; }
        Color TabControlUnselectedStartTabColor { get; set; }
        Color TabControlUnselectedEndTabColor { get; set; }
        Color TabControlHoverStartTabColor { get; set; }
        Color TabControlHoverEndTabColor { get; set; }
        Color TabControlSelectedTabBackground { get; set; }
        System.Drawing.Size TabControlItemSize { get; set; }
        Image TabControlBackgroundImage { get; set; }
        Padding TabControlBackgroundImageMargin { get; set; }
        /// <summary>
        /// The ContextMenu_ and ToolTip_ values are get-only too, including their fonts and
        /// margins.
        /// </summary>
        Color ContextMenu_HotItemBackGroundColor { get; }
        Color ContextMenu_HotItemBorderColor { get; }
        Color ContextMenu_SeparatorColor { get; }
        Color ContextMenu_IconBarWestColor { get; }
        Color ContextMenu_IconBarEastColor { get; }
        Color ContextMenu_BackgroundColor { get; }
        Color ContextMenu_Border { get; }
        Color ToolTip_BackGroundColorNorth { get; }
        Color ToolTip_BackGroundColorSouth { get; }
        Color ToolTip_BorderColor { get; }
        Color ToolTip_TextColor { get; }
        Font ToolTip_TextFont { get; }
        Padding ToolTip_TextMargin { get; }
        Color ToolTip_TitleColor { get; }
        Font ToolTip_TitleFont { get; }
        Padding ToolTip_TitleMargin { get; }
        /// <summary>
        /// From here the Dialog_ values can be set again. The border widths are Padding values, so
        /// each side's width is given separately.
        /// </summary>
        Color Dialog_TitleBarBackgroundColor { get; set; }
        Font Dialog_TitleBarTextFont { get; set; }
        Padding Dialog_TitleBarTextMargin { get; set; }
        Color Dialog_TitleBarTextColor { get; set; }
        Color Dialog_TitleBarBottomLineColor { get; set; }
        Color Dialog_PanelBackgroundColor { get; set; }
        Color Dialog_PanelBorderOutsideColor { get; set; }
        Color Dialog_PanelBorderInsideColor { get; set; }
        Padding Dialog_PanelBorderInsideWidth { get; set; }
        Padding Dialog_PanelBorderOutsideWidth { get; set; }
        Padding Dialog_PanelPadding { get; set; }
        Color Dialog_BackgroundColor { get; set; }
        Color LabelBackgroundColorStart { get; set; }
        Color LabelBackgroundColorEnd { get; set; }
        Padding LabelTextMargin { get; set; }
        Font LabelTextFont { get; set; }
        Color LabelTextColor { get; set; }
        /// <summary>
        /// TextBoxBorderColor is the one get-only value between the label and list box groups.
        /// </summary>
        Color TextBoxBorderColor { get; }
        Font ListBoxItemFont { get; set; }
        Color ListBoxBackgroundColor { get; set; }
        Color ListBoxItemLineColor { get; set; }
        Color ListBoxFrameColor { get; set; }
        Color ListBoxTextColor { get; set; }
        Color ListBoxSelectedItemBrighterFrameColor { get; set; }
        Color ListBoxSelectedItemDarkerFrameColor { get; set; }
        Color ListBoxSelectedItemGradientStartColor { get; set; }
        Color ListBoxSelectedItemGradientEndColor { get; set; }
        Color ListBoxSelectedTextColor { get; set; }
        Padding ListBoxSelectedItemMargin { get; set; }
        Color ListBoxInactiveTextColor { get; set; }
        Color ListBoxInactiveSelectedTextColor { get; set; }
        /// <summary>
        /// The item line margins are plain ints covering the left and right sides only, while
        /// ListBoxItemTextMargin is a full Padding.
        /// </summary>
        int ListBoxItemLineMarginLeft { get; set; }
        int ListBoxItemLineMarginRight { get; set; }
        Padding ListBoxItemTextMargin { get; set; }
        Color ListBoxHoverItemGradientStartColor { get; set; }
        Color ListBoxHoverItemGradientEndColor { get; set; }
        bool IsDrawItemLine { get; set; }
        Color Hyperlink_ActiveLinkColor { get; set; }
        Color Hyperlink_DisabledLinkColor { get; set; }
        Color Hyperlink_LinkColor { get; set; }
        Color Hyperlink_VisitedLinkColor { get; set; }
        Font Hyperlink_TextFont { get; set; }
        /// <summary>
        /// NumericUpDown has a single background per state, with no gradient colors, unlike Button.
        /// </summary>
        Color NumericUpDownBorder { get; set; }
        Color NumericUpDownArrow { get; set; }
        Color NumericUpDownButtonNormalStateBackground { get; set; }
        Color NumericUpDownButtonHotStateBackground { get; set; }
        Color NumericUpDownButtonPressedStateBackground { get; set; }
        Color NumericUpDownButtonDisableStateBackground { get; set; }
        Color ProgressBarProgressGradientStart { get; set; }
        Color ProgressBarProgressGradientEnd { get; set; }
        Color ProgressBarBackgroundGradientStart { get; set; }
        Color ProgressBarBackgroundGradientEnd { get; set; }
        /// <summary>
        /// Like ButtonCorners, this is a single int that applies to every corner of the bar.
        /// </summary>
        int ProgressBarCorners { get; set; }
        Color ProgressBarBorder { get; set; }
    }
}
