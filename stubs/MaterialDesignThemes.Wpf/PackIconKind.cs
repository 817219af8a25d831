// Stand-in for the MaterialDesignThemes package, which is not served here: only the icon names
// that this library and its example use, with no glyphs.
namespace MaterialDesignThemes.Wpf
{
    /// <summary>
    /// Names of the icons that NavigationItem shows.
    /// </summary>
    public enum PackIconKind
    {
        Home,
        Settings
    }
}
