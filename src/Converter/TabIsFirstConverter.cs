/*
 * Hides a tab unless it is visible and at least one earlier tab in the list is visible; values[0]
 * is the tab and values[1] is the list, both reached through dynamic dispatch. Any failure yields
 * Visible.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Galvalin.Windows.Controls.Converter;
public class TabIsFirstConverter : IMultiValueConverter
{
    public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
    {
        try
        {
            dynamic tabList = values[1];
            dynamic currentTab = values[0];

            if (tabList.IndexOf(currentTab) == 0)
            {
                return Visibility.Hidden;
            }

            bool arePreviousTabsHidden = true;

            // For example, with tabs [A hidden, B visible, C visible], C sees B as visible and
            // stays Visible, while B sees only hidden tabs before it and becomes Hidden. A tab
            // that is not in the list gets index -1, so the loop does not run and the tab is
            // Hidden.
            for (int i = tabList.IndexOf(currentTab) - 1; i > -1; i--)
            {
                arePreviousTabsHidden
                    &= tabList[i].Visibility != Visibility.Visible;
            }

            if (arePreviousTabsHidden)
            {
                return Visibility.Hidden;
            }

            if (currentTab.Visibility != Visibility.Visible)
            {
                return Visibility.Hidden;
            }

            return Visibility.Visible;
        }
        catch (Exception ex)
        {
            Trace.WriteLine(ex.Message);
            return Visibility.Visible;
        }
    }

    public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
    {
        throw new NotImplementedException();
    }
}
