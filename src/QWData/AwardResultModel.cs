namespace QWData
{
    /// <summary>
    /// Result of one login-turntable draw. The index fields are the server's slot numbers for
    /// wheels one to three; the layouts turn them into wheel positions.
    /// </summary>
    public class AwardResultModel
    {
        public uint TurntableOneIndex;
        public uint TurntableOneAward;
        public uint TurntableTwoIndex;
        public uint TurntableTwoAward;
        public uint TurntableThreeIndex;
        /// <summary>Login bonus in percent; on the third wheel it is shown in hundredths.</summary>
        public uint LoginBonus;
        /// <summary>VIP bonus in percent.</summary>
        public uint VIPBonus;
        public uint TotalAward;
    }
}
