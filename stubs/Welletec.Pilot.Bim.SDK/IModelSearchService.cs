// Stand-in for the host program's SDK type Welletec.Pilot.Bim.SDK.Search.IModelSearchService; the project calls no member of it.
namespace Welletec.Pilot.Bim.SDK.Search
{
    public interface IModelSearchService
    {
    }
}
