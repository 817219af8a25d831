/*
 * Provides a title bar with a back button. The caption is held in the CaptionText element, and a
 * click on PART_GoBackBtn runs GoBackCommand with that caption as its parameter.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Galvalin.Windows.Controls.Controls.Bar
{
    /// <summary>
    ///  返回上一个界面的控件的标题栏
    /// </summary>
    public partial class GoBackBar : UserControl
    {
        /// <summary>
        /// 构造函数，订阅点击事件
        /// </summary>
        public GoBackBar()
        {
            InitializeComponent();
            // The subscription must come after InitializeComponent, because PART_GoBackBtn exists
            // only once the XAML has loaded.
            PART_GoBackBtn.Click += PART_GoBackBtn_Click;
        }
        /// <summary>
        /// 点击事件需要执行的方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PART_GoBackBtn_Click(object sender, RoutedEventArgs e)
        {
            // A click does nothing when no command is bound; the receiver gets the caption of the
            // bar that was clicked.
            GoBackCommand?.Execute(Caption);
        }
        /// <summary>
        /// 界面的标题
        /// </summary>
        public string Caption
        {
            // This is a plain CLR property over the TextBlock, so it cannot be a binding target.
            get { return CaptionText.Text; }
            set { CaptionText.Text = value; }
        }
        /// <summary>
        /// 依赖属性点击返回的命令
        /// </summary>
        public static readonly DependencyProperty GoBackCommandProperty =
            DependencyProperty.Register("GoBackCommand", typeof(ICommand), typeof(GoBackBar), new PropertyMetadata(null));
        /// <summary>
        /// 点击返回的命令
        /// </summary>
        public ICommand GoBackCommand
        {
            get { return (ICommand)GetValue(GoBackCommandProperty); }
            set { SetValue(GoBackCommandProperty, value); }
        }
    }
}
