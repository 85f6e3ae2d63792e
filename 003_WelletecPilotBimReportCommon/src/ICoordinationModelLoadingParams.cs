/*
 * Names a project, a coordination model and the model parts a report covers.
 */
using System;

namespace Welletec.Pilot.Bim.ReportCommon
{
    public interface ICoordinationModelLoadingParams
    {
        Guid ProjectId { get; }
        Guid CoordModelId { get; }
        Guid[] ModelPartsForReportIds { get; }
    }
}
