/*
 * Exposes the collisions found for a report as a list.
 */
using System.Collections.Generic;
using Welletec.Pilot.Bim.SDK;

namespace Welletec.Pilot.Bim.ReportCommon
{
    public interface IReportCollisionsResult
    {
        IList<ICollision> Collisions { get; }
    }
}
