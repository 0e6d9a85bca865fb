namespace DorneVo.Resources {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Messages {
        
        private static System.Resources.ResourceManager resourceMan;
        
        private static System.Globalization.CultureInfo resourceCulture;
        
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Messages() {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    System.Resources.ResourceManager temp = new System.Resources.ResourceManager("DorneVo.Resources.Messages", typeof(Messages).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string about {
            get {
                return ResourceManager.GetString("about", resourceCulture);
            }
        }
        
        internal static string addCommentText {
            get {
                return ResourceManager.GetString("addCommentText", resourceCulture);
            }
        }
        
        internal static string addCommentTitle {
            get {
                return ResourceManager.GetString("addCommentTitle", resourceCulture);
            }
        }
        
        internal static string addPicture {
            get {
                return ResourceManager.GetString("addPicture", resourceCulture);
            }
        }
        
        internal static string cancel {
            get {
                return ResourceManager.GetString("cancel", resourceCulture);
            }
        }
        
        internal static string compare {
            get {
                return ResourceManager.GetString("compare", resourceCulture);
            }
        }
        
        internal static string compare_no_document_opened {
            get {
                return ResourceManager.GetString("compare_no_document_opened", resourceCulture);
            }
        }
        
        internal static string compare_version {
            get {
                return ResourceManager.GetString("compare_version", resourceCulture);
            }
        }
        
        internal static string date {
            get {
                return ResourceManager.GetString("date", resourceCulture);
            }
        }
        
        internal static string document {
            get {
                return ResourceManager.GetString("document", resourceCulture);
            }
        }
        
        internal static string documentType {
            get {
                return ResourceManager.GetString("documentType", resourceCulture);
            }
        }
        
        internal static string documentTypeInformation {
            get {
                return ResourceManager.GetString("documentTypeInformation", resourceCulture);
            }
        }
        
        internal static string editProperties {
            get {
                return ResourceManager.GetString("editProperties", resourceCulture);
            }
        }
        
        internal static string editpropertiesbtn_stip {
            get {
                return ResourceManager.GetString("editpropertiesbtn_stip", resourceCulture);
            }
        }
        
        internal static string error_connectingtoserver {
            get {
                return ResourceManager.GetString("error_connectingtoserver", resourceCulture);
            }
        }
        
        internal static string error_duringsave {
            get {
                return ResourceManager.GetString("error_duringsave", resourceCulture);
            }
        }
        
        internal static string error_duringsave01 {
            get {
                return ResourceManager.GetString("error_duringsave01", resourceCulture);
            }
        }
        
        internal static string extended {
            get {
                return ResourceManager.GetString("extended", resourceCulture);
            }
        }
        
        internal static string fileName {
            get {
                return ResourceManager.GetString("fileName", resourceCulture);
            }
        }
        
        internal static string fileVersion {
            get {
                return ResourceManager.GetString("fileVersion", resourceCulture);
            }
        }
        
        internal static string general {
            get {
                return ResourceManager.GetString("general", resourceCulture);
            }
        }
        
        internal static string generalInformation {
            get {
                return ResourceManager.GetString("generalInformation", resourceCulture);
            }
        }
        
        internal static string help {
            get {
                return ResourceManager.GetString("help", resourceCulture);
            }
        }
        
        internal static string info_docnotfromld {
            get {
                return ResourceManager.GetString("info_docnotfromld", resourceCulture);
            }
        }
        
        internal static string info_filecantbeopened {
            get {
                return ResourceManager.GetString("info_filecantbeopened", resourceCulture);
            }
        }
        
        internal static string info_version_same {
            get {
                return ResourceManager.GetString("info_version_same", resourceCulture);
            }
        }
        
        internal static string name {
            get {
                return ResourceManager.GetString("name", resourceCulture);
            }
        }
        
        internal static string open {
            get {
                return ResourceManager.GetString("open", resourceCulture);
            }
        }
        
        internal static string openbtn_stip {
            get {
                return ResourceManager.GetString("openbtn_stip", resourceCulture);
            }
        }
        
        internal static string other {
            get {
                return ResourceManager.GetString("other", resourceCulture);
            }
        }
        
        internal static string question_savebeforeclose {
            get {
                return ResourceManager.GetString("question_savebeforeclose", resourceCulture);
            }
        }
        
        internal static string save {
            get {
                return ResourceManager.GetString("save", resourceCulture);
            }
        }
        
        internal static string saveAs {
            get {
                return ResourceManager.GetString("saveAs", resourceCulture);
            }
        }
        
        internal static string saveasbtn_stip {
            get {
                return ResourceManager.GetString("saveasbtn_stip", resourceCulture);
            }
        }
        
        internal static string savebtn_stip {
            get {
                return ResourceManager.GetString("savebtn_stip", resourceCulture);
            }
        }
        
        internal static string settings {
            get {
                return ResourceManager.GetString("settings", resourceCulture);
            }
        }
        
        internal static string settingsbtn_stip {
            get {
                return ResourceManager.GetString("settingsbtn_stip", resourceCulture);
            }
        }
        
        internal static string size {
            get {
                return ResourceManager.GetString("size", resourceCulture);
            }
        }
        
        internal static string tags {
            get {
                return ResourceManager.GetString("tags", resourceCulture);
            }
        }
        
        internal static string template {
            get {
                return ResourceManager.GetString("template", resourceCulture);
            }
        }
        
        internal static string UNABLE_TO_SAVE_BUT_UPLOADING {
            get {
                return ResourceManager.GetString("UNABLE_TO_SAVE_BUT_UPLOADING", resourceCulture);
            }
        }
        
        internal static string value {
            get {
                return ResourceManager.GetString("value", resourceCulture);
            }
        }
        
        internal static string version {
            get {
                return ResourceManager.GetString("version", resourceCulture);
            }
        }
        
        internal static string versionSelect {
            get {
                return ResourceManager.GetString("versionSelect", resourceCulture);
            }
        }
        
        internal static string warn_operationnotallowed {
            get {
                return ResourceManager.GetString("warn_operationnotallowed", resourceCulture);
            }
        }
        
        internal static string errorTitle {
            get {
                return ResourceManager.GetString("errorTitle", resourceCulture);
            }
        }
        
        internal static string warningTitle {
            get {
                return ResourceManager.GetString("warningTitle", resourceCulture);
            }
        }
        
        internal static string error_property_mandatory {
            get {
                return ResourceManager.GetString("error_property_mandatory", resourceCulture);
            }
        }
        
        internal static string error_customerid_unique {
            get {
                return ResourceManager.GetString("error_customerid_unique", resourceCulture);
            }
        }
        
        internal static string info_ensure_double {
            get {
                return ResourceManager.GetString("info_ensure_double", resourceCulture);
            }
        }
        
        internal static string info_ensure_integer {
            get {
                return ResourceManager.GetString("info_ensure_integer", resourceCulture);
            }
        }
        
        internal static string error_integer_conversion {
            get {
                return ResourceManager.GetString("error_integer_conversion", resourceCulture);
            }
        }
        
        internal static string error_double_conversion {
            get {
                return ResourceManager.GetString("error_double_conversion", resourceCulture);
            }
        }
        
        internal static string error_commit {
            get {
                return ResourceManager.GetString("error_commit", resourceCulture);
            }
        }
        
        internal static string error_cellchange {
            get {
                return ResourceManager.GetString("error_cellchange", resourceCulture);
            }
        }
        
        internal static string error_parsing {
            get {
                return ResourceManager.GetString("error_parsing", resourceCulture);
            }
        }
        
        internal static string error_leavecontrol {
            get {
                return ResourceManager.GetString("error_leavecontrol", resourceCulture);
            }
        }
        
        internal static string error_generic_cell {
            get {
                return ResourceManager.GetString("error_generic_cell", resourceCulture);
            }
        }
    }
}
