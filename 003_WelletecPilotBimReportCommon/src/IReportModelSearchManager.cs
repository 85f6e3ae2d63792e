/*
 * Provides search services either for a single model or for a combined set of model parts.
 */
using System;
using System.Collections.Generic;
using Welletec.Pilot.Bim.SDK.Search;

namespace Welletec.Pilot.Bim.ReportCommon
{
    public interface IReportModelSearchManager
    {
        IModelSearchService GetModelSearchService(Guid modelId);
        IModelSearchService GetModelPartsSearchService(IEnumerable<Guid> modelPartsIds);
    }
}
