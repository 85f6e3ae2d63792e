/*
 * Supplies the collision results stored under a given journal identifier.
 */
using System;

namespace Welletec.Pilot.Bim.ReportCommon
{
    public interface IBimReportJournalsService
    {
        IReportCollisionsResult GetCollisionResults(Guid journalId);
    }
}
