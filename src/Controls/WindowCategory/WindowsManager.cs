/*
 * A lazily created single instance that tracks open windows in order. The main window seeds the
 * list, and CurrentWindow returns the newest entry. Windows added through the setter remove
 * themselves when they close.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace Galvalin.Windows.Controls.Controls.WindowCategory;

public class WindowsManager
{
    public List<Window> WindowList;
    static object syncObject = new();
    private static WindowsManager? instance;

    private WindowsManager ()
    {
        WindowList = new List<Window>();
        // The main window gets no Closed handler, so it stays in the list as the fallback for
        // Last().
        WindowList.Add(Application.Current.MainWindow);
    }

    public static WindowsManager Instance
    {
        get
        {
            // The check is repeated inside the lock so two threads racing past the first check
            // cannot both create an instance.
            if (instance == null)
            {
                lock (syncObject)
                {
                    if (instance == null)
                    {
                        instance = new();
                    }
                }
            }
            return instance;
        }
    }

    public Window CurrentWindow
    {
        get
        {
            return this.WindowList.Last();
        }
        set
        {
            // Without this check, the same window would appear twice and get two removal handlers.
            if(!this.WindowList.Contains(value))
            {
                this.WindowList.Add(value);
                value.Closed += (sender, e) =>
                {
                    this.WindowList.Remove(value);
                };
            }
        }
    }
}
