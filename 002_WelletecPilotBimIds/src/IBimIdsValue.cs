namespace Welletec.Pilot.BimIds
{
    /// <summary>
    /// A requirement value of any kind: exact, pattern or range.
    /// </summary>
    public interface IBimIdsValue
    {
    }
}
