/*
 * Bundles what a report needs: model search, storage for each model, collision journals and
 * selection of coordination model loading parameters.
 */
using System;
using Welletec.Pilot.Bim.SDK.ModelStorage;

namespace Welletec.Pilot.Bim.ReportCommon
{
    public interface IBimReportContainer
    {
        IReportModelSearchManager ModelSearchManager { get; }
        IModelStorage GetModelStorage(Guid modelId);
        IBimReportJournalsService BimReportJournalsService { get; }
        ICoordinationModelLoadingParamsSelector CoordinationModelLoadingParamsSelector { get; }
    }
}
