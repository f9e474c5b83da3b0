namespace Genea {
    using System;
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Messages {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Messages() {
        }
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Genea.Messages", typeof(Messages).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string Address {
            get {
                return ResourceManager.GetString("Address", resourceCulture);
            }
        }
        
        internal static string AddressOfBirth {
            get {
                return ResourceManager.GetString("AddressOfBirth", resourceCulture);
            }
        }
        
        internal static string Age {
            get {
                return ResourceManager.GetString("Age", resourceCulture);
            }
        }
        
        internal static string Cancel {
            get {
                return ResourceManager.GetString("Cancel", resourceCulture);
            }
        }
        
        internal static string CantSaveImageNotInDB {
            get {
                return ResourceManager.GetString("CantSaveImageNotInDB", resourceCulture);
            }
        }
        
        internal static string CantSaveImageNotInDBTitle {
            get {
                return ResourceManager.GetString("CantSaveImageNotInDBTitle", resourceCulture);
            }
        }
        
        internal static string CantSetAsChild {
            get {
                return ResourceManager.GetString("CantSetAsChild", resourceCulture);
            }
        }
        
        internal static string CantSetAsChildTitle {
            get {
                return ResourceManager.GetString("CantSetAsChildTitle", resourceCulture);
            }
        }
        
        internal static string CantSetAsFather {
            get {
                return ResourceManager.GetString("CantSetAsFather", resourceCulture);
            }
        }
        
        internal static string CantSetAsFatherTitle {
            get {
                return ResourceManager.GetString("CantSetAsFatherTitle", resourceCulture);
            }
        }
        
        internal static string CantSetAsMother {
            get {
                return ResourceManager.GetString("CantSetAsMother", resourceCulture);
            }
        }
        
        internal static string CantSetAsMotherTitle {
            get {
                return ResourceManager.GetString("CantSetAsMotherTitle", resourceCulture);
            }
        }
        
        internal static string CantSetAsPartner {
            get {
                return ResourceManager.GetString("CantSetAsPartner", resourceCulture);
            }
        }
        
        internal static string CantSetAsPartnerTitle {
            get {
                return ResourceManager.GetString("CantSetAsPartnerTitle", resourceCulture);
            }
        }
        
        internal static string CantUnregisterDataSource {
            get {
                return ResourceManager.GetString("CantUnregisterDataSource", resourceCulture);
            }
        }
        
        internal static string CantUnregisterDataSourceTitle {
            get {
                return ResourceManager.GetString("CantUnregisterDataSourceTitle", resourceCulture);
            }
        }
        
        internal static string ChosePlaceForImage {
            get {
                return ResourceManager.GetString("ChosePlaceForImage", resourceCulture);
            }
        }
        
        internal static string ChosePlaceForImageTitle {
            get {
                return ResourceManager.GetString("ChosePlaceForImageTitle", resourceCulture);
            }
        }
        
        internal static string Close {
            get {
                return ResourceManager.GetString("Close", resourceCulture);
            }
        }
        
        internal static string CreateFamilyTreeBeforePrintPreview {
            get {
                return ResourceManager.GetString("CreateFamilyTreeBeforePrintPreview", resourceCulture);
            }
        }
        
        internal static string CreateFamilyTreeBeforePrintPreviewTitle {
            get {
                return ResourceManager.GetString("CreateFamilyTreeBeforePrintPreviewTitle", resourceCulture);
            }
        }
        
        internal static string CreateFamilyTreeBeforePrintPrinting {
            get {
                return ResourceManager.GetString("CreateFamilyTreeBeforePrintPrinting", resourceCulture);
            }
        }
        
        internal static string CreateFamilyTreeBeforePrintPrintingTitle {
            get {
                return ResourceManager.GetString("CreateFamilyTreeBeforePrintPrintingTitle", resourceCulture);
            }
        }
        
        internal static string CreatingFamilyTree {
            get {
                return ResourceManager.GetString("CreatingFamilyTree", resourceCulture);
            }
        }
        
        internal static string CreatingFamilyTreeFinished {
            get {
                return ResourceManager.GetString("CreatingFamilyTreeFinished", resourceCulture);
            }
        }
        
        internal static string DBConnectionLost {
            get {
                return ResourceManager.GetString("DBConnectionLost", resourceCulture);
            }
        }
        
        internal static string DBConnectionLostTitle {
            get {
                return ResourceManager.GetString("DBConnectionLostTitle", resourceCulture);
            }
        }
        
        internal static string DBConnectionRegained {
            get {
                return ResourceManager.GetString("DBConnectionRegained", resourceCulture);
            }
        }
        
        internal static string DBConnectionRegainedTitle {
            get {
                return ResourceManager.GetString("DBConnectionRegainedTitle", resourceCulture);
            }
        }
        
        internal static string DBStatusClosed {
            get {
                return ResourceManager.GetString("DBStatusClosed", resourceCulture);
            }
        }
        
        internal static string DBStatusOpen {
            get {
                return ResourceManager.GetString("DBStatusOpen", resourceCulture);
            }
        }
        
        internal static string DataNotSaved {
            get {
                return ResourceManager.GetString("DataNotSaved", resourceCulture);
            }
        }
        
        internal static string DataNotSavedTitle {
            get {
                return ResourceManager.GetString("DataNotSavedTitle", resourceCulture);
            }
        }
        
        internal static string Database {
            get {
                return ResourceManager.GetString("Database", resourceCulture);
            }
        }
        
        internal static string DateOfBaptism {
            get {
                return ResourceManager.GetString("DateOfBaptism", resourceCulture);
            }
        }
        
        internal static string DateOfBirth {
            get {
                return ResourceManager.GetString("DateOfBirth", resourceCulture);
            }
        }
        
        internal static string DateOfDeath {
            get {
                return ResourceManager.GetString("DateOfDeath", resourceCulture);
            }
        }
        
        internal static string DeleteFamilyTree {
            get {
                return ResourceManager.GetString("DeleteFamilyTree", resourceCulture);
            }
        }
        
        internal static string DeleteFamilyTreeTitle {
            get {
                return ResourceManager.GetString("DeleteFamilyTreeTitle", resourceCulture);
            }
        }
        
        internal static string DuplicateNumberIndividual {
            get {
                return ResourceManager.GetString("DuplicateNumberIndividual", resourceCulture);
            }
        }
        
        internal static string DuplicateNumberIndividualTitle {
            get {
                return ResourceManager.GetString("DuplicateNumberIndividualTitle", resourceCulture);
            }
        }
        
        internal static string ErrorWhileExecutingAction {
            get {
                return ResourceManager.GetString("ErrorWhileExecutingAction", resourceCulture);
            }
        }
        
        internal static string ErrorWhileExecutingActionTitle {
            get {
                return ResourceManager.GetString("ErrorWhileExecutingActionTitle", resourceCulture);
            }
        }
        
        internal static string ErrorWhileRedoingAction {
            get {
                return ResourceManager.GetString("ErrorWhileRedoingAction", resourceCulture);
            }
        }
        
        internal static string ErrorWhileRedoingActionTitle {
            get {
                return ResourceManager.GetString("ErrorWhileRedoingActionTitle", resourceCulture);
            }
        }
        
        internal static string ErrorWhileUndoingAction {
            get {
                return ResourceManager.GetString("ErrorWhileUndoingAction", resourceCulture);
            }
        }
        
        internal static string ErrorWhileUndoingActionTitle {
            get {
                return ResourceManager.GetString("ErrorWhileUndoingActionTitle", resourceCulture);
            }
        }
        
        internal static string ExportDataFinished {
            get {
                return ResourceManager.GetString("ExportDataFinished", resourceCulture);
            }
        }
        
        internal static string ExportDataFinishedTitle {
            get {
                return ResourceManager.GetString("ExportDataFinishedTitle", resourceCulture);
            }
        }
        
        internal static string FamilyTreeFor {
            get {
                return ResourceManager.GetString("FamilyTreeFor", resourceCulture);
            }
        }
        
        internal static string Father {
            get {
                return ResourceManager.GetString("Father", resourceCulture);
            }
        }
        
        internal static string FilterAllImageFormats {
            get {
                return ResourceManager.GetString("FilterAllImageFormats", resourceCulture);
            }
        }
        
        internal static string FilterAutomatic {
            get {
                return ResourceManager.GetString("FilterAutomatic", resourceCulture);
            }
        }
        
        internal static string FilterBMP {
            get {
                return ResourceManager.GetString("FilterBMP", resourceCulture);
            }
        }
        
        internal static string FilterEMF {
            get {
                return ResourceManager.GetString("FilterEMF", resourceCulture);
            }
        }
        
        internal static string FilterGIF {
            get {
                return ResourceManager.GetString("FilterGIF", resourceCulture);
            }
        }
        
        internal static string FilterGedcom {
            get {
                return ResourceManager.GetString("FilterGedcom", resourceCulture);
            }
        }
        
        internal static string FilterJPG {
            get {
                return ResourceManager.GetString("FilterJPG", resourceCulture);
            }
        }
        
        internal static string FilterPNG {
            get {
                return ResourceManager.GetString("FilterPNG", resourceCulture);
            }
        }
        
        internal static string FilterTIFF {
            get {
                return ResourceManager.GetString("FilterTIFF", resourceCulture);
            }
        }
        
        internal static string FilterWMF {
            get {
                return ResourceManager.GetString("FilterWMF", resourceCulture);
            }
        }
        
        internal static string FirstName {
            get {
                return ResourceManager.GetString("FirstName", resourceCulture);
            }
        }
        
        internal static string FuneralTypeBurrial {
            get {
                return ResourceManager.GetString("FuneralTypeBurrial", resourceCulture);
            }
        }
        
        internal static string FuneralTypeCremation {
            get {
                return ResourceManager.GetString("FuneralTypeCremation", resourceCulture);
            }
        }
        
        internal static string FuneralTypeOther {
            get {
                return ResourceManager.GetString("FuneralTypeOther", resourceCulture);
            }
        }
        
        internal static string FuneralTypeUnknown {
            get {
                return ResourceManager.GetString("FuneralTypeUnknown", resourceCulture);
            }
        }
        
        internal static string Gender {
            get {
                return ResourceManager.GetString("Gender", resourceCulture);
            }
        }
        
        internal static string Hide {
            get {
                return ResourceManager.GetString("Hide", resourceCulture);
            }
        }
        
        internal static string Id {
            get {
                return ResourceManager.GetString("Id", resourceCulture);
            }
        }
        
        internal static string ImageAlreadySaved {
            get {
                return ResourceManager.GetString("ImageAlreadySaved", resourceCulture);
            }
        }
        
        internal static string ImageAlreadySavedTitle {
            get {
                return ResourceManager.GetString("ImageAlreadySavedTitle", resourceCulture);
            }
        }
        
        internal static string ImportDataFailed {
            get {
                return ResourceManager.GetString("ImportDataFailed", resourceCulture);
            }
        }
        
        internal static string ImportDataFailedTitle {
            get {
                return ResourceManager.GetString("ImportDataFailedTitle", resourceCulture);
            }
        }
        
        internal static string InconsistentDB {
            get {
                return ResourceManager.GetString("InconsistentDB", resourceCulture);
            }
        }
        
        internal static string InconsistentDBTitle {
            get {
                return ResourceManager.GetString("InconsistentDBTitle", resourceCulture);
            }
        }
        
        internal static string InvalidDate {
            get {
                return ResourceManager.GetString("InvalidDate", resourceCulture);
            }
        }
        
        internal static string LanguageList {
            get {
                return ResourceManager.GetString("LanguageList", resourceCulture);
            }
        }
        
        internal static string LanguageListCultureMapping {
            get {
                return ResourceManager.GetString("LanguageListCultureMapping", resourceCulture);
            }
        }
        
        internal static string LastName {
            get {
                return ResourceManager.GetString("LastName", resourceCulture);
            }
        }
        
        internal static string Less {
            get {
                return ResourceManager.GetString("Less", resourceCulture);
            }
        }
        
        internal static string LoadingFamilyTreeGedcomSelectPerson {
            get {
                return ResourceManager.GetString("LoadingFamilyTreeGedcomSelectPerson", resourceCulture);
            }
        }
        
        internal static string LoadingFamilyTreeGedcomSelectPersonTitle {
            get {
                return ResourceManager.GetString("LoadingFamilyTreeGedcomSelectPersonTitle", resourceCulture);
            }
        }
        
        internal static string MailinglistDevelopers {
            get {
                return ResourceManager.GetString("MailinglistDevelopers", resourceCulture);
            }
        }
        
        internal static string MailinglistNewsRegister {
            get {
                return ResourceManager.GetString("MailinglistNewsRegister", resourceCulture);
            }
        }
        
        internal static string More {
            get {
                return ResourceManager.GetString("More", resourceCulture);
            }
        }
        
        internal static string Mother {
            get {
                return ResourceManager.GetString("Mother", resourceCulture);
            }
        }
        
        internal static string Name {
            get {
                return ResourceManager.GetString("Name", resourceCulture);
            }
        }
        
        internal static string NeedDBConnectionForEnteringData {
            get {
                return ResourceManager.GetString("NeedDBConnectionForEnteringData", resourceCulture);
            }
        }
        
        internal static string NeedDBConnectionForEnteringDataTitle {
            get {
                return ResourceManager.GetString("NeedDBConnectionForEnteringDataTitle", resourceCulture);
            }
        }
        
        internal static string NeedDBConnectionForFamilyTree {
            get {
                return ResourceManager.GetString("NeedDBConnectionForFamilyTree", resourceCulture);
            }
        }
        
        internal static string NeedDBConnectionForFamilyTreeTitle {
            get {
                return ResourceManager.GetString("NeedDBConnectionForFamilyTreeTitle", resourceCulture);
            }
        }
        
        internal static string NoDBConnection {
            get {
                return ResourceManager.GetString("NoDBConnection", resourceCulture);
            }
        }
        
        internal static string NoDBConnectionTitle {
            get {
                return ResourceManager.GetString("NoDBConnectionTitle", resourceCulture);
            }
        }
        
        internal static string NoDataChanged {
            get {
                return ResourceManager.GetString("NoDataChanged", resourceCulture);
            }
        }
        
        internal static string NoDataChangedTitle {
            get {
                return ResourceManager.GetString("NoDataChangedTitle", resourceCulture);
            }
        }
        
        internal static string NoEventhandler {
            get {
                return ResourceManager.GetString("NoEventhandler", resourceCulture);
            }
        }
        
        internal static string NoImageToSave {
            get {
                return ResourceManager.GetString("NoImageToSave", resourceCulture);
            }
        }
        
        internal static string NoImageToSaveTitle {
            get {
                return ResourceManager.GetString("NoImageToSaveTitle", resourceCulture);
            }
        }
        
        internal static string NoScanner {
            get {
                return ResourceManager.GetString("NoScanner", resourceCulture);
            }
        }
        
        internal static string NoScannerTitle {
            get {
                return ResourceManager.GetString("NoScannerTitle", resourceCulture);
            }
        }
        
        internal static string NothingToDelete {
            get {
                return ResourceManager.GetString("NothingToDelete", resourceCulture);
            }
        }
        
        internal static string NothingToDeleteTitle {
            get {
                return ResourceManager.GetString("NothingToDeleteTitle", resourceCulture);
            }
        }
        
        internal static string NumberOfChildren {
            get {
                return ResourceManager.GetString("NumberOfChildren", resourceCulture);
            }
        }
        
        internal static string NumberOfHalfSiblings {
            get {
                return ResourceManager.GetString("NumberOfHalfSiblings", resourceCulture);
            }
        }
        
        internal static string NumberOfSiblings {
            get {
                return ResourceManager.GetString("NumberOfSiblings", resourceCulture);
            }
        }
        
        internal static string Occupation {
            get {
                return ResourceManager.GetString("Occupation", resourceCulture);
            }
        }
        
        internal static string PersonDirty {
            get {
                return ResourceManager.GetString("PersonDirty", resourceCulture);
            }
        }
        
        internal static string PlaceAlreadyInUse {
            get {
                return ResourceManager.GetString("PlaceAlreadyInUse", resourceCulture);
            }
        }
        
        internal static string PlaceAlreadyInUseTitle {
            get {
                return ResourceManager.GetString("PlaceAlreadyInUseTitle", resourceCulture);
            }
        }
        
        internal static string ReallyDeleteImage {
            get {
                return ResourceManager.GetString("ReallyDeleteImage", resourceCulture);
            }
        }
        
        internal static string ReallyDeleteImageTitle {
            get {
                return ResourceManager.GetString("ReallyDeleteImageTitle", resourceCulture);
            }
        }
        
        internal static string ReallyDeleteImageDB {
            get {
                return ResourceManager.GetString("ReallyDeleteImageDB", resourceCulture);
            }
        }
        
        internal static string ReallyDeleteImageDBTitle {
            get {
                return ResourceManager.GetString("ReallyDeleteImageDBTitle", resourceCulture);
            }
        }
        
        internal static string ReallyExit {
            get {
                return ResourceManager.GetString("ReallyExit", resourceCulture);
            }
        }
        
        internal static string ReallyExitTitle {
            get {
                return ResourceManager.GetString("ReallyExitTitle", resourceCulture);
            }
        }
        
        internal static string Redo {
            get {
                return ResourceManager.GetString("Redo", resourceCulture);
            }
        }
        
        internal static string RemoveFromFamilyTree {
            get {
                return ResourceManager.GetString("RemoveFromFamilyTree", resourceCulture);
            }
        }
        
        internal static string RemoveFromFamilyTreeTitle {
            get {
                return ResourceManager.GetString("RemoveFromFamilyTreeTitle", resourceCulture);
            }
        }
        
        internal static string ReportBug {
            get {
                return ResourceManager.GetString("ReportBug", resourceCulture);
            }
        }
        
        internal static string SaveAndNext {
            get {
                return ResourceManager.GetString("SaveAndNext", resourceCulture);
            }
        }
        
        internal static string SaveChanges {
            get {
                return ResourceManager.GetString("SaveChanges", resourceCulture);
            }
        }
        
        internal static string SaveImageBeforeLinking {
            get {
                return ResourceManager.GetString("SaveImageBeforeLinking", resourceCulture);
            }
        }
        
        internal static string SaveImageBeforeMoving {
            get {
                return ResourceManager.GetString("SaveImageBeforeMoving", resourceCulture);
            }
        }
        
        internal static string SaveImageBeforeMovingTitle {
            get {
                return ResourceManager.GetString("SaveImageBeforeMovingTitle", resourceCulture);
            }
        }
        
        internal static string SearchLongRunContinue {
            get {
                return ResourceManager.GetString("SearchLongRunContinue", resourceCulture);
            }
        }
        
        internal static string SearchLongRunContinueTitle {
            get {
                return ResourceManager.GetString("SearchLongRunContinueTitle", resourceCulture);
            }
        }
        
        internal static string SelectFather {
            get {
                return ResourceManager.GetString("SelectFather", resourceCulture);
            }
        }
        
        internal static string SelectMother {
            get {
                return ResourceManager.GetString("SelectMother", resourceCulture);
            }
        }
        
        internal static string SelectPersonDialogNoResult {
            get {
                return ResourceManager.GetString("SelectPersonDialogNoResult", resourceCulture);
            }
        }
        
        internal static string SelectPersonDialogResult {
            get {
                return ResourceManager.GetString("SelectPersonDialogResult", resourceCulture);
            }
        }
        
        internal static string SelectPersonDialogSearching {
            get {
                return ResourceManager.GetString("SelectPersonDialogSearching", resourceCulture);
            }
        }
        
        internal static string Show {
            get {
                return ResourceManager.GetString("Show", resourceCulture);
            }
        }
        
        internal static string Undo {
            get {
                return ResourceManager.GetString("Undo", resourceCulture);
            }
        }
        
        internal static string UnknownFiletype {
            get {
                return ResourceManager.GetString("UnknownFiletype", resourceCulture);
            }
        }
        
        internal static string WaitImportData {
            get {
                return ResourceManager.GetString("WaitImportData", resourceCulture);
            }
        }
        
        internal static string WaitImportDataLinkText {
            get {
                return ResourceManager.GetString("WaitImportDataLinkText", resourceCulture);
            }
        }
        
        internal static string WaitOpenSource {
            get {
                return ResourceManager.GetString("WaitOpenSource", resourceCulture);
            }
        }
        
        internal static string WaitOpenSourceLinkText {
            get {
                return ResourceManager.GetString("WaitOpenSourceLinkText", resourceCulture);
            }
        }
    }
}
