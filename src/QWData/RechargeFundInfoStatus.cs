namespace QWData
{
    /// <summary>
    /// RechargeFundDayModel.Status: 0 not yet claimed, 1 claimed.
    /// </summary>
    public enum RechargeFundInfoStatus
    {
        Available = 0,
        AlreadyReceived = 1,
    }
}
