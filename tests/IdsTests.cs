/*
 * Tests IDS reading with xUnit. IdsParser turns each specification into a model whose
 * applicability and requirement entries are triples of a readable name, a search set JSON and a
 * cardinality option; the tests inspect the JSON through System.Text.Json. Other tests cover facet
 * and value descriptions, number bounds read the same under any culture, requirement cardinality
 * matched to facets by index, and IdsSchemaValidator's version check. Most tests read
 * Data/sample.ids, and WriteIds makes temporary files for the cases the sample lacks.
 */
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;
using Welletec.Pilot.BimIds;
using Welletec.Pilot.BimIds.Properties;
using Xbim.InformationSpecifications;
using Xunit;
using Cardinality = Xbim.InformationSpecifications.RequirementCardinalityOptions.Cardinality;

public class IdsTests
{
    private const string Sample = "Data/sample.ids";

    private static JsonElement Root(string json) => JsonDocument.Parse(json).RootElement;

    /// <summary>
    /// The default namespace is the IDS one, so Xids finds the specification elements.
    /// rootAttributes can add namespace declarations or a schemaLocation, and the file stays at the
    /// temporary path after the test.
    /// </summary>
    private static string WriteIds(string rootAttributes, string specifications = "")
    {
        var path = Path.GetTempFileName();
        File.WriteAllText(path, $"<ids xmlns=\"http://standards.buildingsmart.org/IDS\" {rootAttributes}><specifications>{specifications}</specifications></ids>");
        return path;
    }

    [Fact]
    public void LoadAndParseGivesOneModelPerSpecification()
    {
        var models = IdsParser.LoadAndParse(new FileInfo(Sample));

        Assert.Equal(2, models.Count);
        var walls = models[0];
        // Description, MinOccures and MaxOccures are compared as one tuple, so a single failure
        // shows all four values.
        Assert.Equal(("Walls", "Walls have a fire rating", 1L, -1L), (walls.Name, walls.Description, walls.MinOccures, walls.MaxOccures));
        var (name, json, option) = Assert.Single(walls.Applicability);
        Assert.Equal("IFCWALL : any", name);
        // Xids creates the Applicability group without RequirementOptions, so ReadFacets adds no
        // option there and every applicability entry has a null cardinality.
        Assert.Null(option);
        var type = Assert.Single(Root(json).GetProperty("Expressions").EnumerateArray());
        Assert.Equal("IFCWALL", type.GetProperty("Value").GetString());
        Assert.Equal(3, walls.Requirements.Count);
        var doors = models[1];
        // The doors specification is expected to give an empty description, not null.
        Assert.Equal((string.Empty, 0L, 2L), (doors.Description, doors.MinOccures, doors.MaxOccures));
        Assert.Equal("IFCDOOR : any. MaterialValue = Wood", Assert.Single(doors.Applicability).name);
        Assert.Empty(doors.Requirements);
    }

    [Fact]
    public void IsValidIdsFileAcceptsVersion10()
    {
        Assert.True(IdsSchemaValidator.IsValidIDSFile(Sample, out _));
    }

    [Fact]
    public void DescriptionsOfFacetsAndValues()
    {
        var requirement = Xids.Load(new FileInfo(Sample), null).AllSpecifications().First().Requirement;
        var width = (IfcPropertyFacet)requirement.Facets[1];

        // The expected text comes from the library's resource strings and includes their
        // non-English words, so a change to those resources breaks this assertion.
        Assert.Equal("FireRating in Pset_WallCommon = REI60, REI90 имеет тип данных = (IFCLABEL )", requirement.Facets[0].GetDescription());
        Assert.Equal(" >= 0.1 and  < 1", width.PropertyValue.GetShortDescription());
    }

    [Fact]
    public void ExactValuesBecomeAlternativesAndRangeBoundsOneGroup()
    {
        var requirements = IdsParser.LoadAndParse(new FileInfo(Sample))[0].Requirements;

        // Two exact values of one property become an OR subgroup with one EqualTo-style expression
        // per value, here REI60 then REI90.
        var alternatives = Assert.Single(Root(requirements[0].value).GetProperty("Groups").EnumerateArray());
        Assert.Equal("OR", alternatives.GetProperty("Operator").GetString());
        Assert.Equal(new[] { "REI60", "REI90" }, alternatives.GetProperty("Expressions").EnumerateArray().Select(e => e.GetProperty("Value").GetString()));

        // Both bounds of one range go into a single AND subgroup, and the maximum comes before the
        // minimum: LessThan 1, then GreaterThanOrEqual 0.1.
        var range = Assert.Single(Root(requirements[1].value).GetProperty("Groups").EnumerateArray());
        Assert.Equal("AND", range.GetProperty("Operator").GetString());
        // GetDouble only succeeds if the bounds are written as JSON numbers, not as strings.
        Assert.Equal(new[] { "LessThan:1", "GreaterThanOrEqual:0.1" },
            range.GetProperty("Expressions").EnumerateArray().Select(e => $"{e.GetProperty("Operator").GetString()}:{e.GetProperty("Value").GetDouble()}"));
    }

    [Fact]
    public void RealBoundsAreReadInvariantlyUnderACommaCulture()
    {
        var culture = CultureInfo.CurrentCulture;
        // de-DE uses a comma as the decimal separator and a dot as the group separator, so a
        // culture-dependent parse could read "0.1" as 1 instead of 0.1.
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        try
        {
            var range = Root(IdsParser.LoadAndParse(new FileInfo(Sample))[0].Requirements[1].value).GetProperty("Groups")[0];
            Assert.Equal(new[] { 1, 0.1 }, range.GetProperty("Expressions").EnumerateArray().Select(e => e.GetProperty("Value").GetDouble()));
        }
        finally
        {
            // Restoring the culture in finally keeps a failing assertion from leaking de-DE into
            // other tests on this thread.
            CultureInfo.CurrentCulture = culture;
        }
    }

    [Fact]
    public void DurationAttributeValueIsMatchedAsText()
    {
        // The attribute's value is an enumeration of the duration "P2D" under an xs:duration base,
        // and the sample has no such case.
        var path = WriteIds("xmlns:xs=\"http://www.w3.org/2001/XMLSchema\"", "<specification name=\"Tasks\"><applicability/><requirements><attribute><name><simpleValue>Duration</simpleValue></name>"
            + "<value><xs:restriction base=\"xs:duration\"><xs:enumeration value=\"P2D\"/></xs:restriction></value></attribute></requirements></specification>");

        var expression = Root(Assert.Single(Assert.Single(IdsParser.LoadAndParse(new FileInfo(path))).Requirements).value).GetProperty("Expressions")[0];
        // The duration is kept as the text "P2D" with the String data type, not converted to a
        // number or a time span.
        Assert.Equal(("String", "P2D"), (expression.GetProperty("DataType").GetString(), expression.GetProperty("Value").GetString()));
    }

    [Fact]
    public void RequirementKeepsItsOwnCardinalityOrNone()
    {
        var ids = Xids.Load(new FileInfo(Sample), null);
        // Removing the third option leaves two options for three facets, and since options are
        // matched to facets by index, the third requirement has no option.
        ids.AllSpecifications().First().Requirement.RequirementOptions.RemoveAt(2);

        var requirements = IdsParser.ParseSpecifications(ids)[0].Requirements;

        // The first facet has no cardinality attribute or says required, so it is Required; the
        // second is Optional.
        Assert.Equal(Cardinality.Required, requirements[0].optional.RelatedFacetCardinality);
        Assert.Equal(Cardinality.Optional, requirements[1].optional.RelatedFacetCardinality);
        Assert.Null(requirements[2].optional);
    }

    [Fact]
    public void AttributeWithoutValueIsDescribedAsDefined()
    {
        // An attribute facet with a name but no value element is described as the name followed by
        // the word for "defined".
        Assert.Equal("Tag определено", IdsParser.LoadAndParse(new FileInfo(Sample))[0].Requirements[2].name);
    }

    [Fact]
    public void OtherVersionOrNoSchemaLocationIsRefused()
    {
        // A schemaLocation that points at another version's xsd is refused, and that version's
        // number, "0.9.7", is given back.
        var other = WriteIds("xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xsi:schemaLocation=\"http://standards.buildingsmart.org/IDS http://standards.buildingsmart.org/IDS/0.9.7/ids.xsd\"");
        Assert.False(IdsSchemaValidator.IsValidIDSFile(other, out var version));
        Assert.Equal("0.9.7", version);

        // Without any schemaLocation the out value is the "version not found" message from the
        // resources, not a number.
        Assert.False(IdsSchemaValidator.IsValidIDSFile(WriteIds(""), out version));
        Assert.Equal(Resources.IdsVersionNotFound, version);
        Assert.Equal("IDS не найден", version);
    }
}
