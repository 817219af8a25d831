/*
 * Shows a caption with a secondary text value and an optional red dot, and turns a left mouse
 * press anywhere on the control into a command call. SelectedString and RedDot are dependency
 * properties whose change callbacks copy their new values into the SelectedValue and RedDotVis
 * elements. A press passes the current caption to MakeSureCommand.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Galvalin.Windows.Controls.Controls.Bar
{
    /// <summary>
    /// 标题 附属图标区域
    /// </summary>
    public partial class ButtonBar : UserControl
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public ButtonBar()
        {
            // This must run before the handler is added and before any property callback, because
            // both use named elements that the XAML creates.
            InitializeComponent();
            MouseLeftButtonDown += (s, e) => //当鼠标左键单击的时候执行的方法
            {
                // When no command is bound, a press does nothing; the caption text is the command
                // parameter.
                MakeSureCommand?.Execute(Caption);
            };
        }
        /// <summary>
        /// 标题内容
        /// </summary>
        public string Caption
        {
            // This is a plain CLR property over the TextBlock, so it can be set in XAML but cannot
            // be a binding target.
            get { return CaptionText.Text; }
            set { CaptionText.Text = value; }
        }
        /// <summary>
        /// 标题点击的命令
        /// </summary>
        public static readonly DependencyProperty MakeSureCommandProperty =
            DependencyProperty.Register("MakeSureCommand", typeof(ICommand), typeof(ButtonBar), new PropertyMetadata(null));
        /// <summary>
        /// 标题命令
        /// </summary>
        public ICommand MakeSureCommand
        {
            get { return (ICommand)GetValue(MakeSureCommandProperty); }
            set { SetValue(MakeSureCommandProperty, value); }
        }
        /// <summary>
        ///  附属内容
        /// </summary>
        public static readonly DependencyProperty SelectedStringProperty =
            DependencyProperty.Register("SelectedString", typeof(string), typeof(ButtonBar), new PropertyMetadata(null, OnSelectedStringPropertyChanged));
        /// <summary>
        /// 附属内容
        /// </summary>
        public string SelectedString
        {
            // Setting this runs OnSelectedStringPropertyChanged, which copies the new string into
            // SelectedValue. The default null raises no callback, so SelectedValue keeps its XAML
            // text until the value first changes.
            get { return (string)GetValue(SelectedStringProperty); }
            set { SetValue(SelectedStringProperty, value); }
        }
        /// <summary>
        /// 属性变化更新显示
        /// </summary>
        /// <param name="d"></param>
        /// <param name="e"></param>
        private static void OnSelectedStringPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as ButtonBar).SelectedValue.Text = (string)e.NewValue;//属性变化的时候更新显示图层的值
        }
        /// <summary>
        /// 依赖属性用于定义是否显示红点
        /// </summary>
        public static readonly DependencyProperty RedDotProperty =
            DependencyProperty.Register("RedDot", typeof(bool), typeof(ButtonBar), new PropertyMetadata(false, OnRedDotPropertyChanged));
        /// <summary>
        /// 属性，用于设置是否显示红点
        /// </summary>
        public bool RedDot
        {
            // True makes RedDotVis Visible and false makes it Hidden, which keeps its layout
            // space. The default false raises no callback, so the dot starts as the XAML defines
            // it.
            get { return (bool)GetValue(RedDotProperty); }
            set { SetValue(RedDotProperty, value); }
        }
        /// <summary>
        /// 属性变化执行方法
        /// </summary>
        /// <param name="d"></param>
        /// <param name="e"></param>
        private static void OnRedDotPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as ButtonBar).RedDotVis.Visibility = (bool)e.NewValue ? Visibility.Visible : Visibility.Hidden;
        }
    }
}
