namespace QWData
{
    /// <summary>
    /// A data module held by DataCenter; DataCenter.AddModule runs Init once the module is
    /// registered.
    /// </summary>
    public interface IDataModule
    {
        void Init();
    }
}
