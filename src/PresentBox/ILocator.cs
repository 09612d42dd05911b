namespace DRADELOR.PresentBox {
    /// <summary>
    /// A registry that hands out one object per type.
    /// </summary>
    public interface ILocator {
    }
}
