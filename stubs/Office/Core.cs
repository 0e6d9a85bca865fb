// Stand-in for the Microsoft Office applications (host programs): not a rebuild of Office.
using System.Collections.Generic;

namespace Microsoft.Office.Core
{
    public enum MsoTriState
    {
        msoTrue = -1,
        msoFalse = 0,
        msoCTrue = 1
    }

    /// <summary>One built-in property of a document.</summary>
    public class DocumentProperty
    {
        public string Name { get; internal set; }

        public object Value { get; set; }
    }

    /// <summary>A document's built-in properties Title, Subject and Comments.</summary>
    public class DocumentProperties
    {
        private readonly Dictionary<string, DocumentProperty> properties = new Dictionary<string, DocumentProperty>();

        public DocumentProperties()
        {
            foreach (string name in new[] { "Title", "Subject", "Comments" })
            {
                properties[name] = new DocumentProperty { Name = name, Value = "" };
            }
        }

        /// <summary>The property of that name, or null when there is none.</summary>
        public DocumentProperty this[string name]
        {
            get
            {
                DocumentProperty property;
                return properties.TryGetValue(name, out property) ? property : null;
            }
        }
    }
}
