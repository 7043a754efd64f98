/*
 * Pairs a number with a flag that marks whether it is new.
 */
namespace QWData
{
    public class MyNumberModel
    {
        public uint Number { get; set; }
        public bool IsNew { get; set; }
    }


}
