namespace DRADELOR.Battle
{
    /// <summary>How a buff's value changes a stat: added, or multiplied in thousandths (1000 = x1).</summary>
    public enum BuffOperation
    {
        Add = 0,
        Multiply = 1,
    }
}
