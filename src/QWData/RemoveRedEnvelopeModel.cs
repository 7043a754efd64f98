/*
 * Carries only the id of a red envelope, settable from outside.
 */
namespace QWData
{
    public class RemoveRedEnvelopeModel
    {
        public uint RedEnvelopeId { get; set; }
    }
}
