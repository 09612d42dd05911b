namespace DRADELOR.Model
{
    /// <summary>A login bonus row of the MyPage reply.</summary>
    public class LoginBonusPair : ResourcePair
    {
    }
}
