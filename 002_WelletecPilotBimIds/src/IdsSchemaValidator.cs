/*
 * Checks whether an IDS file declares the supported schema version. It reads the schemaLocation
 * attribute and takes the version from the buildingSMART IDS schema URL.
 */
using System.IO;
using System.Text.RegularExpressions;
using System.Xml;
using Welletec.Pilot.BimIds.Properties;
using Xbim.InformationSpecifications;
using Microsoft.Extensions.Logging;

namespace Welletec.Pilot.BimIds
{
	/// <summary>
	/// Схема валидации для ids файла
	/// </summary>
	public class IdsSchemaValidator
	{
		public const string VALID_IDS_VERSION = "1.0";

		private static readonly Regex ids_version_regex = new Regex(@"standards.buildingsmart.org/IDS/(.+?)/ids.xsd", RegexOptions.Compiled);

		/// <summary>
		/// Проверяет валидность файла по версии
		/// </summary>
		/// <param name="fileName"></param>
		/// <returns></returns>
		public static bool IsValidIDSFile(string fileName, out string version)
		{
			// On success, version also keeps this not-found message; it changes only when a
			// different version is found.
			version = Resources.IdsVersionNotFound;

			using (var reader = XmlReader.Create(fileName))
			{
				var xml_doc = new XmlDocument();
				xml_doc.Load(reader);

				// The XPath takes the first schemaLocation attribute in any namespace anywhere in
				// the document.
				var schema_location_value = xml_doc.DocumentElement.SelectSingleNode("//@*[local-name()='schemaLocation']")?.Value;

				if (schema_location_value == null)
					return false;

				// Example: ".../IDS/1.0/ids.xsd" yields "1.0"; with no match the group is empty,
				// so the check fails and version becomes empty.
				var ids_version = ids_version_regex.Match(schema_location_value).Groups[1].Value;

				if (!ids_version.Equals(VALID_IDS_VERSION, System.StringComparison.InvariantCultureIgnoreCase))
				{
					version = ids_version;

					return false;
				}
			}

			return true;
		}
	}
}
