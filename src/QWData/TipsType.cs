namespace QWData
{
    /// <summary>
    /// Values of DailyPackageToggleItem.tipsType, which is a uint: 0 the pack can be bought, 1 a
    /// single-purchase pack already bought, 2 a multi-purchase pack at its limit.
    /// </summary>
    public static class TipsType
    {
        public const uint SHOW_CONTENT = 0;
        public const uint SHOW_BTN = 1;
        public const uint SHOW_TIPS = 2;
    }
}
