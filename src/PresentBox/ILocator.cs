namespace DRADELOR.PresentBox {
    /// <summary>
    /// A registry that hands out one object per type.
    /// </summary>
    public interface ILocator {
        void LoadOrReplace<T>(T component);
        T Get<T>();
    }
}
