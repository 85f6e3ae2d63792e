/*
 * Checks a static keeper that holds report containers by string key: a stored container comes back
 * as the same instance until removed, and then lookups give null. The two tests use different
 * keys, "job" and "rules", so they don't touch each other's entries in the shared store.
 */
using System;
using Welletec.Pilot.Bim.ReportCommon;
using Welletec.Pilot.Bim.SDK.ModelStorage;
using Xunit;

public class ReportContainerKeeperTests
{
    /// <summary>
    /// Stub whose members all return null, since the tests only compare container identity.
    /// </summary>
    private class Container : IBimReportContainer
    {
        public IReportModelSearchManager ModelSearchManager => null;
        public IModelStorage GetModelStorage(Guid modelId) => null;
        public IBimReportJournalsService BimReportJournalsService => null;
        public ICoordinationModelLoadingParamsSelector CoordinationModelLoadingParamsSelector => null;
    }

    [Fact]
    public void KeepsContainerUntilRemoved()
    {
        var container = new Container();
        BimReportContainerKeeper.AddContainer("job", container);
        Assert.Same(container, BimReportContainerKeeper.GetContainer("job"));
        BimReportContainerKeeper.RemoveContainer("job");
        Assert.Null(BimReportContainerKeeper.GetContainer("job"));
    }

    [Fact]
    public void SameKeyReplacesAndUnknownKeyIsHarmless()
    {
        var second = new Container();
        BimReportContainerKeeper.AddContainer("rules", new Container());
        // A second add under an existing key must replace the first container rather than throw.
        BimReportContainerKeeper.AddContainer("rules", second);
        Assert.Same(second, BimReportContainerKeeper.GetContainer("rules"));
        Assert.Null(BimReportContainerKeeper.GetContainer("unknown"));
        BimReportContainerKeeper.RemoveContainer("rules");
        // Removing an already removed key or an unknown key must not throw, or the test fails.
        BimReportContainerKeeper.RemoveContainer("rules");
        BimReportContainerKeeper.RemoveContainer("unknown");
        Assert.Null(BimReportContainerKeeper.GetContainer("rules"));
    }
}
