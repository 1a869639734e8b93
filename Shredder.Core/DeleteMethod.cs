namespace Shredder.Core
{
    /// <summary>
    /// The ways an item can be removed. The main window's method combobox lists them in this order
    /// and its index is cast straight to this type, so the order must not change.
    /// </summary>
    public enum DeleteMethod
    {
        MoveToRecycle,
        NormalDelete,
        ShredBritishHMG1,
        ShredBritishHMG3,
        ShredBruceSchneier,
        ShredCanadianRCMP,
        ShredGermanVSITR,
        ShredGutmann,
        ShredOnePass,
        ShredRussianGOST,
        ShredUSDoD,
        Unlock
    }
}
