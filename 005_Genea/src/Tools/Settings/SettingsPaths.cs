namespace Genea.Tools.Settings
{
	/// <summary>
	/// Keys of the settings file: XPaths below the root element "settings".
	/// </summary>
	public static class SettingsPaths
	{
		public const string LogfileCount = "LogfileCount";
		public const string Culture = "Culture";
		public const string DatabaseType = "Database/Type";
		public const string DatabaseConnectionSettings = "Database/ConnectionSettings";

		public const string GedcomFilesDirectory = "GedcomFilesDirectory";
		public const string FamilyTreeImageLocation = "FamilyTreeImageLocation";
		public const string FamilyTreeImageFormat = "FamilyTreeImageFormat";
		public const string FamilyTreeZoomFactor = "FamilyTreeZoomFactor";
		public const string DefaultDisplayOptions = "DefaultDisplayOptions";
		public const string DefaultElementOptions = "DefaultElementOptions";

		public const string ScannerAvailable = "ScannerAvailable";

		public const string PrintingShowAlignmentLines = "PrintingShowAlignmentLines";
		public const string PrintingAlignmentLinesColor = "PrintingAlignmentLinesColor";
		public const string PrintingAlignmentLinesFont = "PrintingAlignmentLinesFont";

		public const string CombinedInputDuplicateNumbers = "CombinedInputDuplicateNumbers";
		public const string NumberIndividual = "NumberIndividual";
		public const string NumberEvent = "NumberEvent";
		public const string SearchLongRunLimit = "SearchLongRunLimit";

		public const string InputAssistanceZoomLevel = "InputAssistanceZoomLevel";
		public const string InputAssistanceSourceType = "InputAssistanceSourceType";
		public const string InputAssistanceSourceOrigin = "InputAssistanceSourceOrigin";
		public const string InputAssistanceSourceNumber = "InputAssistanceSourceNumber";
		public const string InputAssistanceSourceIndex = "InputAssistanceSourceIndex";
		public const string InputAssistanceSubsidiaryLinesHeight = "InputAssistanceSubsidiaryLinesHeight";
		public const string InputAssistanceSize = "InputAssistanceSize";
		public const string InputAssistanceLocation = "InputAssistanceLocation";
		public const string InputAssistanceImageFormat = "InputAssistanceImageFormat";
		public const string InputAssistanceImageLocation = "InputAssistanceImageLocation";
	}
}
