namespace DRADELOR.Mixin {
    /// <summary>
    /// Marks a part that is put under a parent with SetParentObject (InjectSetParentExtensions).
    /// </summary>
    public interface InjectSetParent {
    }
}
