/*
 * Holds one IDS check rule's name, description, occurrence bounds and the applicability and
 * requirement entries collected for analysing whether the rule is described correctly.
 */
using System.Collections.Generic;
using Xbim.InformationSpecifications;

namespace Welletec.Pilot.BimIds
{
	/// <summary>
	/// Модель данных для анализа корректности описания правил проверки в идс
	/// </summary>
	public class CheckerAnalyticSchemaModel
	{
		public string Name { get; set; }
		public string Description { get; set; }

		/// <summary>
		/// A value of -1 marks an absent bound, and the constructor also turns a null min or max
		/// into -1.
		/// </summary>
		public long MinOccures { get; set; } = -1L;
		public long MaxOccures { get; set; } = -1L;

		/// <summary>
		/// Each entry holds a name, a value and a cardinality option.
		/// </summary>
		public List<(string name, string value, RequirementCardinalityOptions optional)> Applicability { get; set; } = new List<(string name, string value, RequirementCardinalityOptions optional)>();
		public List<(string name, string value, RequirementCardinalityOptions optional)> Requirements { get; set; } = new List<(string name, string value, RequirementCardinalityOptions optional)>();


		public CheckerAnalyticSchemaModel(string name, string description, long? min, long? max)
		{
			// A null name or description becomes an empty string, so neither is null right after
			// construction.
			Name = name ?? string.Empty;
			Description = description ?? string.Empty;
			MinOccures = min ?? -1L;
			MaxOccures = max ?? -1L;
		}
	}
}
