// Stand-in for MahApps.Metro, which no registry here serves. It holds only what PDF Minimizer
// calls: the window, the tile, the toggle switch and the message dialog, built on plain WPF.
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://metro.mahapps.com/winfx/xaml/controls", "MahApps.Metro.Controls")]

namespace MahApps.Metro.Controls
{
    /// <summary>
    /// The window that every window of the program derives from.
    /// </summary>
    public class MetroWindow : Window
    {
    }

    /// <summary>
    /// A button that shows its Title as its text.
    /// </summary>
    public class Tile : Button
    {
        public string Title
        {
            get { return Content as string; }
            set { Content = value; }
        }
    }

    /// <summary>
    /// An on/off switch that shows its Header beside it.
    /// </summary>
    public class ToggleSwitch : CheckBox
    {
        public object Header
        {
            get { return Content; }
            set { Content = value; }
        }

        public bool IsOn
        {
            get { return IsChecked == true; }
            set { IsChecked = value; }
        }
    }
}

namespace MahApps.Metro.Controls.Dialogs
{
    public enum MessageDialogStyle
    {
        Affirmative,
        AffirmativeAndNegative
    }

    public enum MessageDialogResult
    {
        Negative,
        Affirmative
    }

    public class MetroDialogSettings
    {
        public bool AnimateShow { get; set; }
        public bool AnimateHide { get; set; }
        public string AffirmativeButtonText { get; set; } = "OK";
        public string NegativeButtonText { get; set; } = "Cancel";
    }

    public static class DialogExtensions
    {
        /// <summary>
        /// Shows a modal dialog owned by the window and answers with the button that was pressed.
        /// Closing the dialog without a button answers Negative.
        /// </summary>
        public static Task<MessageDialogResult> ShowMessageAsync(this MetroWindow window, string title, string message, MessageDialogStyle style, MetroDialogSettings settings)
        {
            MessageDialogResult result = MessageDialogResult.Negative;
            Window dialog = new Window
            {
                Title = title,
                Owner = window,
                SizeToContent = SizeToContent.WidthAndHeight,
                MaxWidth = 600,
                ResizeMode = ResizeMode.NoResize,
                WindowStartupLocation = WindowStartupLocation.CenterOwner
            };

            StackPanel buttons = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right };
            Button affirmative = new Button { Content = settings.AffirmativeButtonText, IsDefault = true, Margin = new Thickness(5), Padding = new Thickness(10, 2, 10, 2) };
            affirmative.Click += (sender, e) =>
            {
                result = MessageDialogResult.Affirmative;
                dialog.Close();
            };
            buttons.Children.Add(affirmative);
            if (style == MessageDialogStyle.AffirmativeAndNegative)
            {
                Button negative = new Button { Content = settings.NegativeButtonText, IsCancel = true, Margin = new Thickness(5), Padding = new Thickness(10, 2, 10, 2) };
                buttons.Children.Add(negative);
            }

            StackPanel panel = new StackPanel { Margin = new Thickness(15) };
            panel.Children.Add(new TextBlock { Text = title, FontSize = 18, Margin = new Thickness(0, 0, 0, 10) });
            panel.Children.Add(new TextBlock { Text = message, TextWrapping = TextWrapping.Wrap });
            panel.Children.Add(buttons);
            dialog.Content = panel;

            dialog.ShowDialog();
            return Task.FromResult(result);
        }
    }
}
