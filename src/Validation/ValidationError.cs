namespace Galvalin.Windows.Controls.Validation
{
    /// <summary>
    /// One error of one bound property: the property's name and the message.
    /// </summary>
    public record ValidationError(string PropertyName, string? Message);
}
