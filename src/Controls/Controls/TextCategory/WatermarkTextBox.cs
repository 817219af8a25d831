/*
 * Extends TextBox with dependency properties for a watermark, a watermark template, a title, and
 * an embedded button's content, colour and command. This class only stores these values and does
 * not read them itself. After the template is applied, a click on the template part PART_Button is
 * raised again as the bubbling ButtonClick routed event, with this text box as its source.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Galvalin.Windows.Controls.Controls.Controls.TextCategory
{
    public class WatermarkTextBox : TextBox
    {
        public static readonly DependencyProperty WatermarkProperty = DependencyProperty.Register(nameof(Watermark), typeof(string), typeof(WatermarkTextBox));
        public static readonly DependencyProperty TitleProperty = DependencyProperty.Register(nameof(Title), typeof(string), typeof(WatermarkTextBox));
        /// <summary>
        /// Defaults to false; the class does not read this value, so any effect comes through the
        /// template.
        /// </summary>
        public static readonly DependencyProperty KeepWatermarkOnGotFocusProperty = DependencyProperty.Register(nameof(KeepWatermarkOnGotFocus), typeof(bool), typeof(WatermarkTextBox), new UIPropertyMetadata(false));
        public static readonly DependencyProperty WatermarkTemplateProperty = DependencyProperty.Register(nameof(WatermarkTemplate), typeof(DataTemplate), typeof(WatermarkTextBox), new UIPropertyMetadata(null));
        /// <summary>
        /// Bubble routing lets an ancestor element handle the click without holding a reference to
        /// this box.
        /// </summary>
        public static readonly RoutedEvent ButtonClickEvent = EventManager.RegisterRoutedEvent("ButtonClick", RoutingStrategy.Bubble, typeof(EventHandler), typeof(WatermarkTextBox));
        /// <summary>
        /// Defaults to an empty string rather than null, so the button shows empty text until the
        /// content is set.
        /// </summary>
        public static readonly DependencyProperty ButtonContentProperty = DependencyProperty.Register(nameof(ButtonContent),typeof(string), typeof(WatermarkTextBox), new PropertyMetadata(string.Empty));
        public static readonly DependencyProperty ButtonColorProperty = DependencyProperty.Register(nameof(ButtonColor), typeof(SolidColorBrush), typeof(WatermarkTextBox), new PropertyMetadata(null));
        public static DependencyProperty ButtonClickCommandProperty = DependencyProperty.Register(nameof(ButtonClickCommand), typeof(ICommand), typeof(WatermarkTextBox));
        public ICommand ButtonClickCommand
        {
            get => (ICommand)GetValue(ButtonClickCommandProperty);
            set => SetValue(ButtonClickCommandProperty, value);
        }
        public string ButtonContent
        {
            get => (string)GetValue(ButtonContentProperty);
            set => SetValue(ButtonContentProperty, value);
        }
        public SolidColorBrush ButtonColor
        {
            get => (SolidColorBrush)GetValue(ButtonColorProperty);
            set => SetValue(ButtonColorProperty, value);
        }
        public DataTemplate WatermarkTemplate
        {
            get => (DataTemplate)GetValue(WatermarkTemplateProperty);
            set => SetValue(WatermarkTemplateProperty, value);
        }
        public string Watermark
        {
            get => (string)GetValue(WatermarkProperty);
            set => SetValue(WatermarkProperty, value);
        }
        public string Title
        {
            get => (string)GetValue(TitleProperty);
            set => SetValue(TitleProperty, value);
        }
        public bool KeepWatermarkOnGotFocus
        {
            get => (bool)GetValue(KeepWatermarkOnGotFocusProperty);
            set => SetValue(KeepWatermarkOnGotFocusProperty, value);
        }
        /// <summary>
        /// Handlers go through AddHandler and RemoveHandler, so they take part in routing just like
        /// handlers that ancestors add for ButtonClickEvent.
        /// </summary>
        public event RoutedEventHandler ButtonClick
        {
            add => AddHandler(ButtonClickEvent, value);
            remove => RemoveHandler(ButtonClickEvent, value);
        }
        static WatermarkTextBox()
        {
            // Makes WPF look up a style that targets WatermarkTextBox for this control's template.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(WatermarkTextBox), new FrameworkPropertyMetadata(typeof(WatermarkTextBox)));
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // The type test leaves the button unhooked, instead of failing, when the template has
            // no Button named PART_Button.
            if (GetTemplateChild("PART_Button") is Button button)
            {
                button.Click += (sender, args) =>
                {
                    // The source is this text box rather than the inner button, so listeners see
                    // the WatermarkTextBox as the origin.
                    RaiseEvent(new RoutedEventArgs(ButtonClickEvent, this));
                };
            }
        }
    }
}
