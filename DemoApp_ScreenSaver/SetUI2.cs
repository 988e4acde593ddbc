/*
 * Scales WPF elements and windows to the primary screen: horizontal sizes and margins are
 * multiplied by the screen width divided by 1366 times 0.85, and vertical ones by the height
 * divided by 768 times 0.85. Each call multiplies the current values, so calling it twice on one
 * element scales that element twice.
 */
using System.Windows.Controls;
using System.Windows;


namespace DemoApp_ScreenSaver
{
    class SetUI2
    {
        /// <summary>
        /// On a 1920-wide screen this is 1920 / 1366 * 0.85, about 1.19, so a 100-wide element
        /// becomes about 119 wide.
        /// </summary>
        static double sw = SystemParameters.PrimaryScreenWidth / 1366 * 0.85;
        static double sh = SystemParameters.PrimaryScreenHeight / 768 * 0.85;
        static double fh = SystemParameters.PrimaryScreenWidth * SystemParameters.PrimaryScreenHeight / 1049088;
        public SetUI2()
        {

        }
        public static void setUIElement( TextBlock ui )
        {
            ui.Height = ui.Height * sh;
            ui.Width = ui.Width * sw;
            ui.Margin = new Thickness( ui.Margin.Left * sw, ui.Margin.Top * sh, ui.Margin.Right * sw, ui.Margin.Bottom * sh );
            ui.FontSize = ui.FontSize * sw;
        }
        public static void setUIElement( FrameworkElement ui )
        {
            ui.Height = ui.Height * sh;
            // An Auto height is NaN, stays NaN after scaling and fails this test; only real
            // heights are clamped to at least 1.
            if ( ui.Height < 1 )
            {
                ui.Height = 1;
            }
            ui.Width = ui.Width * sw;
            ui.Margin = new Thickness( ui.Margin.Left * sw, ui.Margin.Top * sh, ui.Margin.Right * sw, ui.Margin.Bottom * sh );

            Control control = ui as Control;
            if ( control != null )
            {
                control.FontSize = control.FontSize * sw;
            }

        }
        public static void setUIElement( System.Windows.Window ui )
        {
            ui.Height = ui.Height * sh;
            ui.Width = ui.Width * sw;
            // Centres the resized window on the primary screen.
            ui.Left = SystemParameters.PrimaryScreenWidth / 2 - ui.Width / 2;
            ui.Top = SystemParameters.PrimaryScreenHeight / 2 - ui.Height / 2;
        }
        public static void setLineUIElement( FrameworkElement ui )
        {
            ui.Width = ui.Width * sw;
            ui.Margin = new Thickness( ui.Margin.Left * sw, ui.Margin.Top * sh, ui.Margin.Right * sw, ui.Margin.Bottom * sh );
        }

    }
}
