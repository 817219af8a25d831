/*
 * Provides a selectable navigation entry with a Material Design icon. Pressing the left mouse
 * button sets IsChecked, and the IsChecked change callback reports the new state through the
 * IsCheckChanged event. The look comes from a default style keyed to this type. Nothing here
 * clears IsChecked, so unchecking happens only when the property is set from outside.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using MaterialDesignThemes.Wpf;

namespace Galvalin.Windows.Controls.Controls.Controls.ContentControlCategory
{
    public class NavigationItem : ContentControl
    {
        /// <summary>
        /// 依赖属性是否被选中
        /// </summary>
        public static readonly DependencyProperty IsCheckedProperty = DependencyProperty.Register("IsChecked", typeof(bool), typeof(NavigationItem), new PropertyMetadata(false, OnIsCheckedPropertyChanged));
        /// <summary>
        /// 依赖属性图标
        /// </summary>
        public static readonly DependencyProperty IconProperty = DependencyProperty.Register("Icon", typeof(PackIconKind), typeof(NavigationItem), new PropertyMetadata(default(PackIconKind)));
        /// <summary>
        /// 图标
        /// </summary>
        public PackIconKind Icon
        {
            get => (PackIconKind)GetValue(IconProperty);
            set => SetValue(IconProperty, value);
        }
        /// <summary>
        /// 是否被选中
        /// </summary>
        public bool IsChecked
        {
            get => (bool)GetValue(IsCheckedProperty);
            set => SetValue(IsCheckedProperty, value);
        }
        /// <summary>
        /// 选中的委托
        /// </summary>
        public event Action<object, bool> IsCheckChanged;
        /// <summary>
        /// 静态构造函数——设置此类型的默认样式为依赖属性的样式
        /// </summary>
        static NavigationItem()
        {
            // Points the default style key at this type, so WPF looks up a style that targets
            // NavigationItem; without such a style the control has no template.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(NavigationItem), new FrameworkPropertyMetadata(typeof(NavigationItem)));
        }
        /// <summary>
        /// 默认的构造函数
        /// </summary>
        public NavigationItem() { }
        /// <summary>
        /// 应用模板的方法——鼠标左键按下时设为选中
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // A press only ever sets true, so pressing an item that is already checked changes
            // nothing and raises no event.
            this.MouseLeftButtonDown += delegate (object sender, MouseButtonEventArgs e)
            {
                IsChecked = true;
            };
        }
        /// <summary>
        /// 属性选中变化之后触发的，触发委托
        /// </summary>
        /// <param name="d"></param>
        /// <param name="e"></param>
        private static void OnIsCheckedPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // The cast holds because this callback is passed only to the IsChecked registration on
            // NavigationItem.
            var item = d as NavigationItem;
            if (item.IsCheckChanged != null && e.NewValue != e.OldValue)
            {
                // The handler receives the item itself and its state read back from the property,
                // which already holds the new value at this point.
                item.IsCheckChanged(item, item.IsChecked);
            }
        }
    }
}
