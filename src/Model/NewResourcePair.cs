namespace DRADELOR.Model
{
    /// <summary>A reward row of a quest clear (drops, first-clear and area rewards).</summary>
    public class NewResourcePair : ResourcePair
    {
    }
}
