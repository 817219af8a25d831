using System.Windows.Controls;

namespace Galvalin.Windows.Controls.Extend
{
    public static class ScrollViewerExtend
    {
        /// <summary>
        /// True when the view is scrolled to the bottom of content taller than the view.
        /// </summary>
        public static bool IsVerticalScrollBarAtButtom(this ScrollViewer scrollViewer)
        {
            return scrollViewer.ScrollableHeight > 0 && scrollViewer.VerticalOffset >= scrollViewer.ScrollableHeight;
        }
    }
}
