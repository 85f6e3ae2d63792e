// Stand-in for the host program's SDK type Welletec.Pilot.Bim.SDK.ICollision; the project calls no member of it.
namespace Welletec.Pilot.Bim.SDK
{
    public interface ICollision
    {
    }
}
