/// <summary>
/// What WindowManager does with the current top window when another window is opened.
/// </summary>
public enum CreateWinMode
{
    /// <summary>Closes the current top window.</summary>
    CloseCurWin,
    /// <summary>Leaves the current top window open underneath.</summary>
    KeepCurWin,
    /// <summary>Hides the current top window; it is shown again when the new one closes.</summary>
    HideCurWin,
    /// <summary>Closes every open window.</summary>
    CloseAllWin,
    /// <summary>Opens the window as the only one of its kind; the windows below stay as they are.</summary>
    OnlyOne,
    /// <summary>Replaces every open window: the same value as CloseAllWin.</summary>
    ReplaceAll = CloseAllWin,
}
