using System;
using System.IO;
using Welletec.Pilot.Bim.ReportCommon;
using Welletec.Pilot.Bim.SDK.ModelStorage;
using Welletec.Pilot.BimIds;

if (args.Length == 2 && args[0] == "keeper")
{
    var container = new ExampleContainer();
    BimReportContainerKeeper.AddContainer(args[1], container);
    Console.WriteLine($"AddContainer(\"{args[1]}\")");
    // The == compares references, so the message names the added container only when the keeper
    // hands back that same object.
    Console.WriteLine($"GetContainer(\"{args[1]}\") returned {(BimReportContainerKeeper.GetContainer(args[1]) == container ? "the added container" : "null")}");
    BimReportContainerKeeper.RemoveContainer(args[1]);
    Console.WriteLine($"RemoveContainer(\"{args[1]}\"); GetContainer now returns {BimReportContainerKeeper.GetContainer(args[1])?.ToString() ?? "null"}");
}
else if (args.Length == 2 && args[0] == "ids")
{
    var valid = IdsSchemaValidator.IsValidIDSFile(args[1], out var version);
    Console.WriteLine(valid ? "IDS 1.0: valid" : $"Not a valid IDS file, version: {version}");
    // The file is parsed even when the version check above failed.
    foreach (var model in IdsParser.LoadAndParse(new FileInfo(args[1])))
    {
        Console.WriteLine($"{model.Name}: {model.Description} (min {model.MinOccures}, max {model.MaxOccures})");
        // Applicability entries carry no cardinality, so their third element is discarded.
        foreach (var (name, json, _) in model.Applicability)
            Console.WriteLine($"  applies to: {name}\n    {json}");
        foreach (var (name, json, cardinality) in model.Requirements)
            Console.WriteLine($"  requires ({cardinality?.RelatedFacetCardinality.ToString() ?? "no cardinality"}): {name}\n    {json}");
    }
}
else
{
    Console.WriteLine("usage: keeper <access key> | ids <file.ids>");
    // Exit code 1 marks bad arguments; both modes fall through to the return of 0.
    return 1;
}
return 0;

/// <summary>
/// The host program's part: it hands the keeper a container of its report services.
/// </summary>
class ExampleContainer : IBimReportContainer
{
    /// <summary>
    /// Every member returns null; this program only stores the container in the keeper and compares
    /// it, and calls none of these members.
    /// </summary>
    public IReportModelSearchManager ModelSearchManager => null;
    public IModelStorage GetModelStorage(Guid modelId) => null;
    public IBimReportJournalsService BimReportJournalsService => null;
    public ICoordinationModelLoadingParamsSelector CoordinationModelLoadingParamsSelector => null;
}
