/*
 * One customer-service entry: a label that keeps its trailing colon, and the text after it.
 */
namespace QWData
{
    public class ServiceInfoCell
    {
        public string name;
        public string content;
    }
}
