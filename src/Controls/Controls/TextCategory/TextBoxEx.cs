/*
 * Extends the WPF TextBox with a drop-down suggestion list, a clear button, a delayed text-changed
 * command and a scroll-to-bottom load-more command. OnApplyTemplate first creates the delay
 * helper, then looks up the template parts by name and wires mouse, key, text and combo box
 * events. Typing feeds Text into the delay helper, whose notification runs DelayTextChangedCommand
 * with the current Text. Picking an item in the combo box copies it into SelectedItem, whose
 * callback converts it into Text through SelectedItemConverter. Changes to the combo box Items
 * collection open or close the drop-down, and scrolling its list to the bottom runs
 * OnSrcollViewRowBottomCommand.
 */
using Galvalin.Windows.Controls.Extend;
using Galvalin.Windows.Controls.Helper;
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;

namespace Galvalin.Windows.Controls.Controls.Controls.TextCategory
{
    //Clear input button
    [TemplatePart(Name = "DelecteButton", Type = typeof(Button))]
    //The combination drop-down box control
    [TemplatePart(Name = "PART_ComboBox", Type = typeof(ComboBox))]
    //Validation status control
    [TemplatePart(Name = "PART_Validation", Type = typeof(TextBlock))]
    public class TextBoxEx : TextBox
    {
        #region Dependency Properties

        #region IsShowError Property
        /// <summary>
        /// Whether to show error indication text
        /// </summary>
        public static readonly DependencyProperty IsShowErrorProperty = DependencyProperty.Register("IsShowError", typeof(Boolean)
            , typeof(TextBoxEx), new PropertyMetadata(true));

        #endregion

        #region DelayTextChangedCommand Property
        /// <summary>
        /// Delayed text input trigger
        /// </summary>
        public static readonly DependencyProperty DelayTextChangedCommandProperty =
            DependencyProperty.Register(
        "DelayTextChangedCommand", typeof(ICommand), typeof(TextBoxEx), new PropertyMetadata(null));

        /// <summary>
        /// Delayed text input trigger
        /// </summary>
        public ICommand DelayTextChangedCommand
        {
            // The command is invoked with the TextBox's Text at the moment the delay helper
            // notifies, not with the value it was handed.
            get { return (ICommand)GetValue(DelayTextChangedCommandProperty); }
            set { SetValue(DelayTextChangedCommandProperty, value); }
        }
        #endregion

        #region IsShowError Property
        /// <summary>
        /// Controls whether error information is displayed
        /// </summary>
        public bool IsShowError
        {
            // Defaults to true through the registered metadata.
            get { return (bool)GetValue(IsShowErrorProperty); }
            set { SetValue(IsShowErrorProperty, value); }
        }
        #endregion

        #region DelayTime Dependency Property
        /// <summary>
        /// Delay response time
        /// </summary>
        public static readonly DependencyProperty DelayTimeProperty =
            DependencyProperty.Register(
        "DelayTime", typeof(Int32), typeof(TextBoxEx), new PropertyMetadata(500, OnDelayTimePropertyChanged));

        /// <summary>
        /// Delay response time
        /// </summary>
        public Int32 DelayTime
        {
            // Defaults to 500 and is copied into the helper's DelayMilliseconds, so it is read as
            // milliseconds; each change re-runs CreateDelayNotification through the property
            // callback.
            get { return (Int32)GetValue(DelayTimeProperty); }
            set { SetValue(DelayTimeProperty, value); }
        }
        #endregion

        #region IsShowDeleteButton Dependency Property
        /// <summary>
        /// Whether to display the delete command button of the input box
        /// </summary>
        public static readonly DependencyProperty IsShowDeleteButtonProperty =
            DependencyProperty.Register(
        "IsShowDeleteButton", typeof(Boolean), typeof(TextBoxEx), new PropertyMetadata(false));

        /// <summary>
        /// Whether to display the delete command button of the input box
        /// </summary>
        public Boolean IsShowDeleteButton
        {
            get { return (Boolean)GetValue(IsShowDeleteButtonProperty); }
            set { SetValue(IsShowDeleteButtonProperty, value); }
        }
        #endregion

        #region The ItemContainerStyle dependency property
        /// <summary>
        /// Drop-down item style
        /// </summary>
        public static readonly DependencyProperty ItemContainerStyleProperty =
            DependencyProperty.Register(
        "ItemContainerStyle", typeof(Style), typeof(TextBoxEx), new PropertyMetadata(null));

        /// <summary>
        /// Drop-down item style
        /// </summary>
        public Style ItemContainerStyle
        {
            get { return (Style)GetValue(ItemContainerStyleProperty); }
            set { SetValue(ItemContainerStyleProperty, value); }
        }
        #endregion

        #region The ItemsPanelTemplate dependency property
        /// <summary>
        /// Drop-down layout template
        /// </summary>
        public static readonly DependencyProperty ItemsPanelTemplateProperty =
            DependencyProperty.Register(
        "ItemsPanelTemplate", typeof(ItemsPanelTemplate), typeof(TextBoxEx), new PropertyMetadata(null));

        /// <summary>
        /// Drop-down layout template
        /// </summary>
        public ItemsPanelTemplate ItemsPanelTemplate
        {
            get { return (ItemsPanelTemplate)GetValue(ItemsPanelTemplateProperty); }
            set { SetValue(ItemsPanelTemplateProperty, value); }
        }
        #endregion

        #region The ItemSource dependency property
        /// <summary>
        /// Data source
        /// </summary>
        public static readonly DependencyProperty ItemsSourceProperty =
            DependencyProperty.Register(
        "ItemsSource", typeof(IEnumerable), typeof(TextBoxEx), new PropertyMetadata(null, OnItemsSourcePropertyChanged));

        /// <summary>
        /// Data source
        /// </summary>
        public IEnumerable? ItemsSource
        {
            // Assigning a new collection can open the drop-down at once; see
            // OnItemsSourcePropertyChanged for the conditions.
            get { return (IEnumerable?)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }
        #endregion

        #region The ItemTemplate dependence property
        /// <summary>
        /// Drop-down item template
        /// </summary>
        public static readonly DependencyProperty ItemTemplateProperty =
            DependencyProperty.Register(
        "ItemTemplate", typeof(DataTemplate), typeof(TextBoxEx), new PropertyMetadata(null));

        /// <summary>
        /// Drop-down item template
        /// </summary>
        public DataTemplate ItemTemplate
        {
            get { return (DataTemplate)GetValue(ItemTemplateProperty); }
            set { SetValue(ItemTemplateProperty, value); }
        }
        #endregion

        #region OnSrcollViewRowBottomCommand Dependency Property
        /// <summary>
        /// Scroll to the bottom to trigger more data
        /// </summary>
        public static readonly DependencyProperty OnSrcollViewRowBottomCommandProperty =
            DependencyProperty.Register(
        "OnSrcollViewRowBottomCommand", typeof(ICommand), typeof(TextBoxEx), new PropertyMetadata(null));

        /// <summary>
        /// Scroll to the bottom to trigger more data
        /// </summary>
        public ICommand OnSrcollViewRowBottomCommand
        {
            get { return (ICommand)GetValue(OnSrcollViewRowBottomCommandProperty); }
            set { SetValue(OnSrcollViewRowBottomCommandProperty, value); }
        }
        #endregion

        #region SelectedItemConverter dependency property
        /// <summary>
        /// Selected item binding converter
        /// </summary>
        public static readonly DependencyProperty SelectedItemConverterProperty =
            DependencyProperty.Register(
        "SelectedItemConverter", typeof(IValueConverter), typeof(TextBoxEx), new PropertyMetadata(null));

        /// <summary>
        /// Selected item binding converter
        /// </summary>
        public IValueConverter? SelectedItemConverter
        {
            // Must be set before SelectedItem receives a non-null value, because SetText throws
            // when this converter is null.
            get { return (IValueConverter?)GetValue(SelectedItemConverterProperty); }
            set { SetValue(SelectedItemConverterProperty, value); }
        }

        #endregion

        #region The SelectedItem dependency property
        /// <summary>
        /// Select the selected item
        /// </summary>
        public static readonly DependencyProperty SelectedItemProperty =
            DependencyProperty.Register(
        "SelectedItem", typeof(object), typeof(TextBoxEx), new PropertyMetadata(null, OnSelectedItemPropertyChanged));

        /// <summary>
        /// The item mirrored from the combo box selection; each non-null value is converted into
        /// Text, while null leaves Text untouched.
        /// </summary>
        public object? SelectedItem
        {
            get { return GetValue(SelectedItemProperty); }
            set { SetValue(SelectedItemProperty, value); }
        }
        #endregion

        #region TextBoxHeight dependency property
        /// <summary>
        /// Content height
        /// </summary>
        public static readonly DependencyProperty TextBoxHeightProperty =
            DependencyProperty.Register(
        "TextBoxHeight", typeof(double), typeof(TextBoxEx), new PropertyMetadata(0.0));

        /// <summary>
        /// Content height
        /// </summary>
        public double TextBoxHeight
        {
            get { return (double)GetValue(TextBoxHeightProperty); }
            set { SetValue(TextBoxHeightProperty, value); }
        }
        #endregion

        #region TipText dependency property
        /// <summary>
        /// Progress the prompt message
        /// </summary>
        public static readonly DependencyProperty TipTextProperty = DependencyProperty.Register("TipText", typeof(String), typeof(TextBoxEx)
            , new PropertyMetadata("", OnTipTextPropertyChanged));

        /// <summary>
        /// Progress the prompt message
        /// </summary>
        public String TipText
        {
            get { return (String)GetValue(TipTextProperty); }
            set { SetValue(TipTextProperty, value); }
        }
        #endregion

        #region IconVis dependency property
        /// <summary>
        /// Icon visibility
        /// </summary>
        public static readonly DependencyProperty IconVisProperty = DependencyProperty.Register("IconVis", typeof(Visibility), typeof(TextBoxEx)
            , new PropertyMetadata(Visibility.Collapsed));

        /// <summary>
        /// Icon visibility
        /// </summary>
        public Visibility IconVis
        {
            get { return (Visibility)GetValue(IconVisProperty); }
            set { SetValue(IconVisProperty, value); }
        }
        #endregion

        #endregion

        #region Constructor
        static TextBoxEx()
        {
            // Points the default style key at this type so the theme style and template defined
            // for TextBoxEx are used instead of the plain TextBox style.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(TextBoxEx), new FrameworkPropertyMetadata(typeof(TextBoxEx)));
        }

        #endregion

        /// <summary>
        /// Create notification after delay
        /// </summary>
        public DelayNotificationHelper<String> DelayNotification;

        #region Private members
        /// <summary>
        /// Clear input button
        /// </summary>
        private Button DelecteButton;
        /// <summary>
        /// combobox控件
        /// </summary>
        private ComboBox PART_ComboBox;
        /// <summary>
        /// Validity Verification Control
        /// </summary>
        private TextBlock PART_Validation;
        /// <summary>
        /// Cached from the drop-down's popup each time it opens; it is the scroll viewer watched
        /// for reaching the bottom.
        /// </summary>
        private ScrollViewer scrollViewer;
        #endregion

        #region Override properties and methods

        /// <summary>
        /// template initialization
        /// </summary>
        [SuppressMessage("Routine规范", "需要显示捕获全部异常,但此处没有任何操作", Justification = "<挂起>")]
        public override void OnApplyTemplate()
        {
            // The base call runs first so that the template parts exist before GetTemplateChild
            // looks them up below.
            base.OnApplyTemplate();

            try
            {

                // The helper has to exist before the TextChanged handler is attached, since that
                // handler writes straight into DelayNotification.Value.
                CreateDelayNotification();

                // GetChildControl returns null when a part is missing or of another type; the
                // dereferences below then throw into the catch, and every subscription after the
                // failing line is skipped.
                DelecteButton = this.GetChildControl<Button>("DelecteButton");

                PART_ComboBox = this.GetChildControl<ComboBox>("PART_ComboBox");

                PART_Validation = this.GetChildControl<TextBlock>("PART_Validation");

                // The preview (tunneling) mouse-up runs before the button's own click handling, so
                // the clear happens even if the button marks the event handled.
                DelecteButton.PreviewMouseLeftButtonUp += DelecteButton_PreviewMouseLeftButtonUp;

                // Clicking inside the text area reopens the suggestion list when there are items
                // to show.
                this.PreviewMouseLeftButtonUp += TextBoxEx_PreviewMouseLeftButtonUp;

                this.KeyDown += TextBoxEx_KeyDown;

                this.PreviewKeyDown += TextBoxEx_PreviewKeyDown;

                // Every text change, whether typed, cleared by the button or produced by SetText,
                // goes through this handler into the delay helper.
                this.TextChanged += TextBoxEx_TextChanged;

                // Raised when a touch manipulation hits the edge of the list; it runs the
                // load-more command with true as its parameter.
                PART_ComboBox.ManipulationBoundaryFeedback += PART_ComboBox_ManipulationBoundaryFeedback;

                PART_ComboBox.SelectionChanged += PART_ComboBox_SelectionChanged;

                PART_ComboBox.DropDownOpened += PART_ComboBox_DropDownOpened;

                // Items is an ItemCollection, which implements INotifyCollectionChanged, so the
                // cast lets adds and removes drive the drop-down state.
                if (PART_ComboBox.Items != null)
                {
                    ((INotifyCollectionChanged)PART_ComboBox.Items).CollectionChanged += TextBoxEx_CollectionChanged;
                }
            }
            catch (System.Exception e)
            {
                // Any failure while wiring the template is written to the trace output and
                // swallowed, leaving the control partly wired.
                System.Diagnostics.Trace.TraceError(e.Message);
            }
        }

        /// <summary>
        /// Called from OnApplyTemplate and from every DelayTime change, possibly before the
        /// template exists, so it creates the helper lazily and only once.
        /// </summary>
        private void CreateDelayNotification()
        {
            if (DelayNotification == null)
            {
                DelayNotification = new DelayNotificationHelper<String>(this.DelayTime);
            }
            // Re-applied each time so that a changed DelayTime, for example 500 to 800, takes
            // effect on the existing helper.
            DelayNotification.DelayMilliseconds = this.DelayTime;

            // Removing before adding keeps exactly one subscription no matter how many times this
            // method runs.
            DelayNotification.OnNotifyValue -= DelayNotification_OnNotifyValue;
            DelayNotification.OnNotifyValue += DelayNotification_OnNotifyValue;
        }

        private void DelayNotification_OnNotifyValue(string obj)
        {
            // The notified value is ignored and the live Text is passed, so the command sees
            // whatever the box holds at notification time.
            DelayTextChangedCommand?.Execute(this.Text);
        }
        #endregion

        #region Protected class functions

        protected T? GetChildControl<T>(string controlName) where T : DependencyObject
        {
            // The as-cast yields null instead of throwing when the named part is absent or has a
            // different type.
            return this.GetTemplateChild(controlName) as T;
        }

        #endregion

        #region Static dependency callback method

        /// <summary>
        /// Reaches the instance through the cast so the helper's delay follows the new value,
        /// creating the helper first if the template has not been applied yet.
        /// </summary>
        private static void OnDelayTimePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as TextBoxEx).CreateDelayNotification();
        }

        //Data source changed
        private static void OnItemsSourcePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            TextBoxEx textBoxEx = d as TextBoxEx;

            // Opens only when all four checks pass: for example, an ObservableCollection with 3
            // items opens a closed drop-down, while a plain List, an empty collection or a
            // template without the combo box leaves it as it is.
            if (e.NewValue is INotifyCollectionChanged && CollectionExtend.Count((IEnumerable)e.NewValue) > 0 && textBoxEx.PART_ComboBox != null && !textBoxEx.PART_ComboBox.IsDropDownOpen)
            {
                textBoxEx.PART_ComboBox.IsDropDownOpen = true;
            }
        }

        /// <summary>
        /// Keeps the drop-down in step with the combo box Items: added items open it, and any
        /// change without added items closes it.
        /// </summary>
        private void TextBoxEx_CollectionChanged(object? sender, NotifyCollectionChangedEventArgs ea)
        {
            if (ea.NewItems != null)
            {
                // An Add of one item while the list is closed opens it; when the list is already
                // open nothing changes.
                if (ea.NewItems.Count > 0)
                {
                    if (!PART_ComboBox.IsDropDownOpen)
                    {
                        PART_ComboBox.IsDropDownOpen = true;

                        return;
                    }
                }
                else
                {
                    // A change that carries an empty NewItems list closes an open drop-down.
                    if (PART_ComboBox.IsDropDownOpen)
                    {
                        PART_ComboBox.IsDropDownOpen = false;

                        return;
                    }
                }
            }
            else if (PART_ComboBox.IsDropDownOpen)
            {
                // Remove and Reset changes carry no NewItems, so clearing or shrinking the list
                // closes an open drop-down.
                PART_ComboBox.IsDropDownOpen = false;
            }
        }

        /// <summary>
        /// Selected projects
        /// </summary>
        private static void OnSelectedItemPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // A cleared list sets SelectedItem back to null, which is no pick.
            if (e.NewValue != null)
            {
                (d as TextBoxEx).SetText();
            }
        }

        /// <summary>
        /// Update the prompt text
        /// </summary>
        private static void OnTipTextPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as TextBoxEx).SetTipText();
        }

        #endregion

        #region Dependency method

        private void DelecteButton_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Setting Text to an empty string raises TextChanged, so the delayed command later
            // runs with an empty Text.
            this.Text = "";
        }

        /// <summary>
        /// After the drop-down box is opened, the scroll bar change event is added
        /// </summary>
        private void PART_ComboBox_DropDownOpened(object? sender, EventArgs e)
        {
            // The popup's ScrollViewer is looked up on each opening rather than once in
            // OnApplyTemplate.
            var popup = PART_ComboBox.FindVisualChild<Popup>();

            // Only a Popup whose Child is a Border wrapping a ScrollViewer matches; any other
            // layout leaves scrollViewer as it was and load-more-on-scroll is not wired.
            if (popup != null && (popup.Child as Border)?.Child is ScrollViewer child)
            {
                scrollViewer = child;

                // Unsubscribing first stops repeated openings from stacking duplicate
                // ScrollChanged handlers on the same viewer.
                scrollViewer.ScrollChanged -= this.ScrollViewer_ScrollChanged;

                scrollViewer.ScrollChanged += this.ScrollViewer_ScrollChanged;
            }

            // Focus goes back to the text box so the user can keep typing while the list is shown.
            this.Focus();
        }
        private void PART_ComboBox_ManipulationBoundaryFeedback(object sender, ManipulationBoundaryFeedbackEventArgs e)
        {
            // The true parameter tells this touch-boundary trigger apart from the scroll trigger,
            // which passes null.
            OnSrcollViewRowBottomCommand?.Execute(true);
        }

        private void PART_ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Setting SelectedItem from here runs OnSelectedItemPropertyChanged, which rewrites
            // Text and so restarts the delayed text notification.
            if (PART_ComboBox != null)
            {
                // Mirrors the combo box selection into SelectedItem, whose change callback fills Text.
                SelectedItem = PART_ComboBox.SelectedItem;
            }
        }

        /// <summary>
        /// Load more data
        /// </summary>
        private void ScrollViewer_ScrollChanged(object? sender, ScrollChangedEventArgs e)
        {
            // The bottom test comes from a ScrollViewer extension; each ScrollChanged raised while
            // the list sits at the bottom runs the command again.
            if ((sender as ScrollViewer).IsVerticalScrollBarAtButtom() && OnSrcollViewRowBottomCommand != null)
            {
                OnSrcollViewRowBottomCommand.Execute(null);
            }
        }

        /// <summary>
        /// Converts SelectedItem to display text with the current culture, passing null for both
        /// target type and parameter; the converter's result must be a string or null or the cast
        /// throws.
        /// </summary>
        private void SetText()
        {
            if (SelectedItemConverter != null)
            {
                Text = (String)SelectedItemConverter.Convert(SelectedItem, null, null, CultureInfo.CurrentCulture);
            }
            else
            {
                // Reached whenever a non-null SelectedItem arrives without a converter; the
                // exception comes out of the property setter that changed SelectedItem.
                throw new Exception("SelectedItemConverter Can not be Null");
            }
        }

        /// <summary>
        /// Default the prompt text when it is empty
        /// </summary>
        private void SetTipText()
        {
            // Property callbacks run only on a real change, so a TipText still at its "" default
            // never comes through here and stays empty.
            if (string.IsNullOrWhiteSpace(TipText))
            {
                // Assigning the literal re-enters OnTipTextPropertyChanged once, but the new value
                // is no longer blank, so the recursion ends there.
                TipText = "TipText";

                return;
            }
        }

        private void TextBoxEx_KeyDown(object sender, KeyEventArgs e)
        {
            // Modifiers must equal Control exactly, so Ctrl+Shift+A or Ctrl+Alt+A does not trigger
            // the select-all here.
            if (e.KeyboardDevice.Modifiers == ModifierKeys.Control && e.Key == Key.A)
            {
                this.SelectAll();
            }
        }

        /// <summary>
        /// Click the input box to pop up the drop -down data display -box information (if any)
        /// </summary>
        private void TextBoxEx_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Opens the list only when ItemsSource has at least one item and the list is closed.
            if (ItemsSource.Count() > 0 && !PART_ComboBox.IsDropDownOpen)
            {
                PART_ComboBox.IsDropDownOpen = true;
            }
        }

        /// <summary>
        /// Key event
        /// </summary>
        private void TextBoxEx_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Any key press closes the drop-down before the key reaches the text, so typing hides
            // the suggestions until the collection changes or the box is clicked again.
            PART_ComboBox.IsDropDownOpen = false;
        }

        private void TextBoxEx_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            // Handing each new Text to the helper is what eventually triggers
            // DelayTextChangedCommand through DelayNotification_OnNotifyValue.
            DelayNotification.Value = this.Text;
        }
        #endregion
    }
}
