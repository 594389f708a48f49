namespace VersionControl
{
    /// <summary>
    /// A progress display for a download: shown, given a text and a fraction done, closed.
    /// </summary>
    public interface IProgress
    {
        void Show(bool isShow);

        void SetTips(string tips);

        void Update(float progress);

        void Close();
    }
}
