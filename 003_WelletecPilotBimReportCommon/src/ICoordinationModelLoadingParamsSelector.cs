/*
 * Chooses coordination model loading parameters from a set of model identifiers.
 */
using System;
using System.Collections.Generic;

namespace Welletec.Pilot.Bim.ReportCommon
{
    public interface ICoordinationModelLoadingParamsSelector
    {
        ICoordinationModelLoadingParams GetModelParams(IEnumerable<Guid> modelIds);
    }
}
