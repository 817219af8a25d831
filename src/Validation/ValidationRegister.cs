using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Galvalin.Windows.Controls.Validation
{
    /// <summary>
    /// Adds the window's binding validation errors to the error container that is its DataContext.
    /// </summary>
    public class ValidationRegister
    {
        private readonly Window window;

        public ValidationRegister(Window window)
        {
            this.window = window;
            // Handled events too, since a control may mark the error event handled on its way up.
            window.AddHandler(System.Windows.Controls.Validation.ErrorEvent, new EventHandler<ValidationErrorEventArgs>(OnValidationError), true);
        }

        private void OnValidationError(object? sender, ValidationErrorEventArgs e)
        {
            if (e.Action == ValidationErrorEventAction.Added && window.DataContext is IValidationErrorContainer container
                && e.Error.BindingInError is BindingExpression binding)
            {
                container.AddError(new ValidationError(binding.ParentBinding.Path.Path, e.Error.ErrorContent?.ToString()));
            }
        }
    }
}
