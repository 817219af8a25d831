/*
 * A WPF dialog window that stays out of the taskbar and closes on Escape. It takes the
 * application's main window as its owner and registers itself with WindowsManager. While it is
 * loaded, it places a Border with the "LoadingBackground" brush over the owner's Grid content, and
 * clicking that Border closes the dialog. Once the native handle exists, every item in the
 * window's system menu is removed.
 */
using Galvalin.Windows.Controls.Validation;
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Galvalin.Windows.Controls.Controls.WindowCategory;

public class WindowEx : Window, IValidationRegister
{
    private const int MF_BYPOSITION = 0x400;
    private const int MF_DISABLED = 0x00000002;

    [DllImport("user32.dll")]
    private static extern IntPtr GetSystemMenu(IntPtr hwnd, int revert);

    [DllImport("user32.dll")]
    private static extern int RemoveMenu(IntPtr hmenu, int npos, int wflags);

    [DllImport("user32.dll")]
    private static extern int GetMenuItemCount(IntPtr hmenu);        

    public WindowEx()
    {
        try
        {
            ValidationRegister = new(this);

            ShowInTaskbar = false;
            this.SourceInitialized += WindowEx_SourceInitialized;
            // PreviewKeyUp tunnels down from the window, so Escape closes the window even when a
            // focused child would otherwise handle the key.
            PreviewKeyUp += (sender, e) =>
            {
                if (e.Key == Key.Escape)
                    Close();
            };
            // The Loaded and Closed handlers share this variable, and it stays null when the
            // owner's content is not a Grid, so the ?. calls then neither add nor remove the
            // overlay.
            Grid grid = null;

            Border border = new Border();
            border.MouseUp += (sender, e) => this.Close();

            Owner = System.Windows.Application.Current.MainWindow;
            // The owner must be assigned before this is chosen, because CenterOwner only applies
            // when an owner exists.
            this.WindowStartupLocation = Owner == null
                ? WindowStartupLocation.CenterScreen
                : WindowStartupLocation.CenterOwner;
            border.Background = (SolidColorBrush)System.Windows.Application.Current.Resources["LoadingBackground"];
            // The manager adds this window to its list and drops it again when the window closes.
            WindowsManager.Instance.CurrentWindow = this;


            Loaded += (sender, e) =>
            {
                if(Owner is not null)
                {
                    if (Owner.Content is Grid)
                    {
                        grid = (Grid)Owner.Content;
                    }

                    grid?.Children.Add(border);
                }
            };
            this.Closed += (sender, e) =>
            {
                if (Owner is not null)
                {
                    grid?.Children.Remove(border);
                }
            };
        }
        catch (Exception ex)
        {
            // Any exception here skips the remaining setup, so handlers registered after the
            // failing step are never attached.
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            Trace.TraceError(ex.Message);
        }
    }

    public ValidationRegister ValidationRegister { get; set; }        

    private void WindowEx_SourceInitialized(object? sender, EventArgs e)
    {
        IntPtr hWnd = new System.Windows.Interop.WindowInteropHelper(this).Handle;
        IntPtr hMenu = GetSystemMenu(hWnd, 0);

        // The loop runs backwards because removing by position shifts later items down; with 3
        // items it removes positions 2, 1 and 0, and each index is still valid when it is used.
        for (int i = GetMenuItemCount(hMenu) - 1; i >= 0; i--)
        {
            RemoveMenu(hMenu, i, MF_BYPOSITION | MF_DISABLED);
        }
    }
}
