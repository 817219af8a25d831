/*
 * Enumerates the loading styles; their values run 0 to 7 in declaration order.
 */
namespace Galvalin.Windows.Controls.Enums;

public enum EnumLoadingType
{
    DoubleArc,
    DoubleRound,
    SingleRound,
    Win10,
    Android,
    Apple,
    Cogs,
    Normal
}
