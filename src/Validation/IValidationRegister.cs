/*
 * Contract for objects that expose a settable, nullable ValidationRegister reference.
 */
namespace Galvalin.Windows.Controls.Validation
{
    public interface IValidationRegister
    {
        ValidationRegister? ValidationRegister { get; set; }
    }

}
