/*
 * Plain data holder with four unsigned integers and a StateItem, all settable without validation.
 */
namespace QWData
{
    public class CheckInBroadcastModel
    {
        public uint ActivityId { get; set; }

        public uint Period { get; set; }

        public StateItem ActivityStage { get; set; }

        public uint Pool { get; set; }

        public uint Number { get; set; }
    }
}
