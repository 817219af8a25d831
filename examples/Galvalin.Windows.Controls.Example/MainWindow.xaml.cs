/*
 * A demo window whose commands edit a suggestion list and show messages, and whose handlers keep
 * two navigation items exclusive and open extra windows. The constructor builds the three
 * commands, loads the XAML, then makes the window its own DataContext, so the commands exist
 * before bindings read them. FilterCommand rebuilds Suggestions from the fixed word list, and the
 * other two commands read the current Suggestions and SwitchState.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Galvalin.Windows.Controls.Controls.WindowCategory;

namespace Galvalin.Windows.Controls.Example
{
    /// <summary>
    /// Shows each control of the library once; it is its own DataContext.
    /// </summary>
    public partial class MainWindow : Window
    {
        private static readonly string[] words = { "apple", "apricot", "banana", "blueberry", "cherry", "grape", "lemon", "lime", "mango", "melon", "orange", "peach" };

        public MainWindow()
        {
            FilterCommand = new Command(text =>
            {
                // Clearing first leaves only the current matches. StartsWith is case-sensitive, so
                // "ap" gives apple and apricot, and an empty text gives all twelve words.
                Suggestions.Clear();
                foreach (string word in words.Where(word => word.StartsWith((string)text)))
                {
                    Suggestions.Add(word);
                }
            });
            // Count is read before the add, so after filtering "ap" the added item is "more 2".
            MoreCommand = new Command(parameter => Suggestions.Add("more " + Suggestions.Count));
            // With caption "Save" and SwitchState "1" the message reads "Save, switch 1".
            ShowCommand = new Command(caption => MessageBox.Show(caption + ", switch " + SwitchState));
            InitializeComponent();
            DataContext = this;
        }

        public ObservableCollection<string> Suggestions { get; } = new ObservableCollection<string>();

        public string SwitchState { get; set; } = "1";

        public ICommand FilterCommand { get; }

        public ICommand MoreCommand { get; }

        public ICommand ShowCommand { get; }

        private void NavigationItem_IsCheckChanged(object sender, bool isChecked)
        {
            // Only a check acts, clearing the other item, so at most one of the two stays checked.
            if (isChecked)
            {
                (sender == home ? settings : home).IsChecked = false;
            }
        }

        private void Watermark_ButtonClick(object sender, RoutedEventArgs e)
        {
            MessageBox.Show(watermark.Text);
        }

        private void OpenWindowEx_Click(object sender, RoutedEventArgs e)
        {
            Button open = new Button { Content = "Open WindowTopEx", Margin = new Thickness(30) };
            open.Click += OpenWindowTopEx_Click;
            new WindowEx { Title = "WindowEx", Width = 300, Height = 200, Content = new Grid { Children = { open } } }.Show();
        }

        private void OpenWindowTopEx_Click(object sender, RoutedEventArgs e)
        {
            WindowTopEx window = new WindowTopEx { Title = "WindowTopEx", Width = 240, Height = 120 };
            Button close = new Button { Content = "Close", Margin = new Thickness(20) };
            // The lambda captures this window, so each close button closes only its own
            // WindowTopEx.
            close.Click += (s, a) => window.Close();
            window.Content = close;
            window.Show();
        }
    }
}
