/*
 * Single-value contract: an IBimIdsValue holding one nullable, settable Value.
 */
namespace Welletec.Pilot.BimIds
{
    public interface IBimIdsSingeValue:IBimIdsValue
    {
        object? Value { get; set; }
    }
}
