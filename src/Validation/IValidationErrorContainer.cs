/*
 * Contract for a holder of validation errors: it counts them, accepts new ones that may be flagged
 * as warnings, returns the errors for a property and raises ErrorsChanged.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;

namespace Galvalin.Windows.Controls.Validation
{
    public interface IValidationErrorContainer
    {
        event EventHandler<DataErrorsChangedEventArgs>? ErrorsChanged;

        int ErrorCount { get; }

        bool AddError(ValidationError error, bool isWarning = false);

        IEnumerable? GetPropertyErrors(string propertyName);
    }
}
