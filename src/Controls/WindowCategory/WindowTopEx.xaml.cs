/*
 * A WPF window that takes the window tracked by WindowsManager as its owner, then becomes the
 * tracked window itself. While it is loaded, it lays a border with the LoadingBackground brush
 * over the owner's Grid content, and it removes that border when closed. Once it has a native
 * handle, it strips the items from its system menu, and it marks Alt+F4 key presses handled.
 */
using Galvalin.Windows.Controls.Validation;
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;

namespace Galvalin.Windows.Controls.Controls.WindowCategory
{
	public class WindowTopEx : Window,IValidationRegister
	{
		private const int MF_BYPOSITION = 0x400;
		private const int MF_DISABLED = 0x0002;

		[DllImport("user32.dll", CharSet = CharSet.Auto)]
		private static extern IntPtr GetSystemMenu(IntPtr hwnd, int revert);

		[DllImport("user32.dll", CharSet = CharSet.Auto)]
		private static extern int RemoveMenu(IntPtr hmenu, int npos, int wflags);

		[DllImport("user32.dll", CharSet = CharSet.Auto)]
		private static extern int GetMenuItemCount(IntPtr hmenu);

		public WindowTopEx()
		{
			try
			{
				ValidationRegister = new ValidationRegister(this);

				ShowInTaskbar = false;

				KeyDown += WindowTopEx_KeyDown;

				SourceInitialized += WindowTopEx_SourceInitialized;

				// Both the Loaded and Closed handlers use this variable, so the overlay is removed
				// from the same Grid it was added to. It stays null when the owner's content is
				// not a Grid.
				Grid grid = null;

				Border border = new Border();
				
				if (this !=WindowsManager.Instance.CurrentWindow)
				{
					Owner = WindowsManager.Instance.CurrentWindow;
				}

				if (Owner == null)
				{
					WindowStartupLocation = WindowStartupLocation.CenterScreen;
				}
				else
				{
					WindowStartupLocation = WindowStartupLocation.CenterOwner;
				}

				border.Background = (SolidColorBrush)Application.Current.Resources["LoadingBackground"];

				// Moves the overlay up by the owner's non-client height; for example, an owner 600
				// high with content 548 high gives -52. With no owner, the exception is logged and
				// -52 is kept.
				double offsetY = -52;
				
				try
				{
					offsetY = -(Owner.ActualHeight - ((FrameworkElement)Owner.Content).ActualHeight);
				}
				catch (Exception exception)
				{
					Trace.WriteLine(exception.Message);
				}

				border.Margin = new Thickness(0, offsetY, 0, 0);

				// This must come after the Owner assignment, or the window would find itself as
				// its own owner.
				WindowsManager.Instance.CurrentWindow = this;

				Loaded += delegate (object sender, RoutedEventArgs e)
				{

					if (Owner != null)
					{

						if (Owner.Content is Grid)
						{
							grid = (Grid)Owner.Content;
						}

						grid?.Children.Add(border);
					}
				};

				Closed += delegate(object sender, EventArgs e)
				{
					if (Owner != null)
					{
						grid?.Children.Remove(border);
					}
				};

			}
			catch (Exception exception)
			{
				Trace.TraceError(exception.Message);
			}
		}

		private void WindowTopEx_SourceInitialized(object sender, EventArgs e)
		{
			IntPtr handle = new WindowInteropHelper(this).Handle;
			IntPtr hMenu = GetSystemMenu(handle, 0);

			// Counts down because removing an item by position shifts the later items down.
			for (int i = GetMenuItemCount(hMenu) - 1; i >= 0; i--)
			{
				RemoveMenu(hMenu, i, MF_BYPOSITION | MF_DISABLED);
			}
		}

		private void WindowTopEx_KeyDown(object sender, KeyEventArgs e)
		{
			//F4
			if ((e.KeyStates == Keyboard.GetKeyStates(Key.F4))
				&& Keyboard.Modifiers == ModifierKeys.Alt)
			{
				// Marks the Alt+F4 key event handled so it is not processed further.
				e.Handled = true;
			}
		}

		public ValidationRegister ValidationRegister
		{
			get;
			set;
		} = null;
	}
}
