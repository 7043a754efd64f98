/*
 * An empty data module whose behaviour comes entirely from DataModule.
 */
namespace QWData
{
    public class DataTropedo : DataModule<DataTropedo>
    {
    }
}
