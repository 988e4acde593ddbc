/*
 * Scales WPF element sizes, margins and fonts from a 1366×768 design layout to the primary screen.
 * The ratios sw and sh are computed once, when the type is first used. Example: on a 1920×1080
 * screen, sw ≈ 1.4056 and sh = 1.40625.
 */
using System.Windows;
using System.Windows.Controls;

namespace WaveSim
{
    class SetUI
    {
        #region Member
        public static double sw = SystemParameters.PrimaryScreenWidth / 1366;
        public static double sh = SystemParameters.PrimaryScreenHeight / 768;
        /// <summary>
        /// Equals sw * sh, since 1366 × 768 = 1049088.
        /// </summary>
        static double fh = SystemParameters.PrimaryScreenWidth * SystemParameters.PrimaryScreenHeight / 1049088.0;
        #endregion
        #region static function
        public static void setUIElement(TextBlock ui)
        {
            // Height and Width must be explicit values. An Auto (NaN) size stays NaN after
            // scaling. The font scales by the width ratio only.
            ui.Height = ui.Height * sh;
            ui.Width = ui.Width * sw;
            ui.Margin = new Thickness(ui.Margin.Left * sw, ui.Margin.Top * sh, ui.Margin.Right * sw, ui.Margin.Bottom * sh);
            ui.FontSize = ui.FontSize * sw;
        }
        public static void setUIElement(FrameworkElement ui)
        {
            ui.Height = ui.Height * sh;
            // Keeps scaled heights from collapsing below 1. NaN fails the comparison, so an Auto
            // height is left unchanged.
            if (ui.Height < 1) ui.Height = 1;
            ui.Width = ui.Width * sw;
            ui.Margin = new Thickness(ui.Margin.Left * sw, ui.Margin.Top * sh, ui.Margin.Right * sw, ui.Margin.Bottom * sh);
            // Overloads are picked by static type, so a TextBlock typed as FrameworkElement lands
            // here, and its font is not scaled because it is not a Control.
            Control c = ui as Control;
            if (c != null)
            {
                c.FontSize = c.FontSize * sw;
            }
        }
        public static void setUIElement(Window ui)
        {
            ui.Height = ui.Height * sh;
            ui.Width = ui.Width * sw;
            // Centers the scaled window on the primary screen. Example: an 800-wide design on a
            // 1920 screen becomes ≈1124.5 wide, giving Left ≈ 397.8.
            ui.Left = SystemParameters.PrimaryScreenWidth / 2 - (ui.Width / 2);
            ui.Top = SystemParameters.PrimaryScreenHeight / 2 - (ui.Height / 2);
        }
        public static void setLineUIElement(FrameworkElement ui)
        {
            // Height is left unscaled; only the width and margins change.
            ui.Width = ui.Width * sw;
            ui.Margin = new Thickness(ui.Margin.Left * sw, ui.Margin.Top * sh, ui.Margin.Right * sw, ui.Margin.Bottom * sh);

        }
        #endregion
    }
}
