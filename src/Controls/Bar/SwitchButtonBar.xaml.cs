/*
 * User control pairing a caption text with a toggle button whose checked state is held in a string
 * dependency property, "1" meaning checked and "0" unchecked. A click writes the button state into
 * the property, and any property change, including one from a binding, writes the parsed value
 * back to the button, so the two stay in step in both directions.
 */
using System.Windows;
using System.Windows.Controls;

namespace Galvalin.Windows.Controls.Controls.Bar
{
    /// <summary>
    /// SwitchButtonBar.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class SwitchButtonBar : UserControl
    {
        public SwitchButtonBar()
        {
            InitializeComponent();
            SwitchButton.Click += SwitchButton_Click;
        }

        public string Caption
        {
            get { return CaptionText.Text; }
            set { CaptionText.Text = value; }
        }

        /// <summary>
        /// Defaults to "0", so the button starts unchecked.
        /// </summary>
        public static readonly DependencyProperty SwitchButtonIsCheckedProperty =
            DependencyProperty.Register("SwitchButtonIsChecked", typeof(string), typeof(SwitchButtonBar),
                new PropertyMetadata("0", OnSwitchButtonIsCheckedPropertyChanged));

        public string SwitchButtonIsChecked
        {
            get { return (string)GetValue(SwitchButtonIsCheckedProperty); }
            set { SetValue(SwitchButtonIsCheckedProperty, value); }
        }


        private static void OnSwitchButtonIsCheckedPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var switchButtonBar = (SwitchButtonBar)d;
            // Null or any string other than "1" unchecks the button.
            switchButtonBar.SwitchButton.IsChecked = e.NewValue?.ToString() == "1";
        }

        private void SwitchButton_Click(object sender, RoutedEventArgs e)
        {
            // A null (indeterminate) IsChecked is stored as "0".
            SwitchButtonIsChecked = SwitchButton.IsChecked == true ? "1" : "0";
        }
    }
}
