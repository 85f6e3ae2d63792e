// Stand-in for the host program's SDK type Welletec.Pilot.Bim.SDK.ModelStorage.IModelStorage; the project calls no member of it.
namespace Welletec.Pilot.Bim.SDK.ModelStorage
{
    public interface IModelStorage
    {
    }
}
