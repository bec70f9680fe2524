using System.Linq;
using System.Xml;

namespace velbeRex.xmp.metadata
{
    /// <summary>
    /// The XMP basic metadata schema namespace - identified by the URI http://ns.adobe.com/xap/1.0/ and
    /// conventionally using the prefix xmp - identifies properties that apply broadly across a range of
    /// industries and applications.
    /// http://www.adobe.com/devnet/xmp/pdfs/XMPSpecificationPart2.pdf (Page 90)
    /// </summary>
    public class XmpBasicMetadata : EXIFLib.xmp.metadata.PhotoMetadata
    {
        /// <summary>
        /// Cached copies of the XML values. LoadInitialData fills them, and the setters write
        /// changes back through ElementUpdated.
        /// </summary>
        private string _advisory;
        private string _baseURL;
        private string _createDate;
        private string _creatorTool;
        private string _identifier;
        private string _label;
        private string _metadataDate;
        private string _modifyDate;
        private string _nickname;
        private string _rating;
        private string _thumbnails;

        // This is here for experimental reasons.
        private string _scheme;

        /// <summary>
        /// Private so instances come only from CreateNewXmpBasicMetadata, which handles a missing
        /// node.
        /// </summary>
        private XmpBasicMetadata(XmlNode node, XmlDocument doc) : base(node, doc) {}

        /// <summary>
        /// For a null node, a fresh node declaring the xmp namespace is created in doc, so a photo
        /// without this section can still be edited. Otherwise the given node is wrapped as is.
        /// </summary>
        public static XmpBasicMetadata CreateNewXmpBasicMetadata(
            XmlNode node, XmlDocument doc)
        {
            if (node == null)
            {
                XmlNode tmp = CreateEmptyNode("xmlns:xmp", "http://ns.adobe.com/xap/1.0/", doc);
                return new XmpBasicMetadata(tmp, doc);
            }
            return new XmpBasicMetadata(node, doc);
        }

        /// <summary>
        /// An unordered array specifying properties that were edited outside the author's control (page 90).
        /// </summary>
        public string Advisory
        {
            get { return _advisory; }
            set
            {
                // The comparison uses the adjusted value. A set that changes nothing after
                // AdjustedValue returns early, with no XML write and no notification.
                var original = AdjustedValue(value);
                if (original == _advisory)
                    return;

                _advisory = original;
                // The type string matches the one used for the same element in LoadInitialData.
                // Keep both in step when changing either.
                ElementUpdated("Advisory", "xmp:Advisory", "bag XPath", original);
            }
        }

        /// <summary>
        /// An absolute or relative URL that establishes the base URL for relative URLs in the contained metadata.
        /// If omitted, the base URL is assumed to be the location of the document containing the XMP packet.
        /// (page 90).
        /// </summary>
        public string BaseURL
        {
            // BaseURL, CreateDate, CreatorTool, MetadataDate, ModifyDate and Thumbnails have no
            // setter. Their values change only through LoadInitialData.
            get { return _baseURL; }
        }

        /// <summary>
        /// The date and time the resource was created. For a digital file, this need not match a file's creation
        /// date from a file system (page 90).
        /// </summary>
        public string CreateDate
        {
            get { return _createDate; }
        }

        /// <summary>
        /// The name of the first known tool used to create the resource. If history is present in the metadata, this
        /// value should match the stEvt:softwareAgent property of the first history entry, if the
        /// stEvt:action property is "created", or no entry, if present, should have the value "created"
        /// (page 90).
        /// </summary>
        public string CreatorTool
        {
            get { return _creatorTool; }
        }

        /// <summary>
        /// An unordered array of text strings that unambiguously identify the resource within a given
        /// context. An array item may be qualified with xmpidq:Scheme to denote the formal identification
        /// system to which that identifier conforms (page 90).
        /// </summary>
        public string Identifier
        {
            get { return _identifier; }
            set
            {
                var original = AdjustedValue(value);
                if (original == _identifier)
                    return;

                _identifier = original;
                ElementUpdated("Identifier", "xmp:Identifier", "bag Text", original);
            }
        }

        /// <summary>
        /// A word or short phrase that Metadata users can associate with this resource to indicate that the
        /// resource is part of their collection. For example, a user might set a photograph's Label to
        /// "Family" or "Highway Safety Campaign" (page 90).
        /// </summary>
        public string Label
        {
            get { return _label; }
            set
            {
                var original = AdjustedValue(value);
                if (original == _label)
                    return;

                _label = original;
                ElementUpdated("Label", "xmp:Label", "Text", original);
            }
        }

        /// <summary>
        /// The date and time that any metadata for this resource was last changed. It should be the same as
        /// or more recent than xmp:ModifyDate (page 90).
        /// </summary>
        public string MetadataDate
        {
            get { return _metadataDate; }
        }

        /// <summary>
        /// The date and time the resource was last modified (page 90).
        /// </summary>
        public string ModifyDate
        {
            get { return _modifyDate; }
        }

        /// <summary>
        /// A short informal name for the resource (page 90)
        /// </summary>
        public string Nickname
        {
            get { return _nickname; }
            set
            {
                var original = AdjustedValue(value);
                if (original == _nickname)
                    return;
                
                _nickname = original;
                ElementUpdated("Nickname", "xmp:Nickname", "Text", original);
            }
        }

        /// <summary>
        /// A number that indicates a document's rating on a scale of 1 to 5. -1 means "rejected" -
        /// this is intended to provide a convenient way of assigning a negative but non-destructive
        /// indication to a file, for example to set it aside for deletion (page 90).
        /// </summary>
        public string Rating
        {
            get { return _rating; }
            set
            {
                var original = AdjustedValue(value);
                if (original == _rating)
                    return;

                _rating = original;
                // The value stays text and is not range-checked here. The -1 and 1 to 5 scale in
                // the summary is not enforced.
                ElementUpdated("Rating", "xmp:Rating",
                               "Closed Choice of Integer", original);
            }
        }

        /// <summary>
        /// An alternative array of thumbnail images for a file, which can differ in characteristics such as size
        /// or format (page 90).
        /// </summary>
        public string Thumbnails
        {
            get { return _thumbnails; }
        }

        /// <summary>
        /// Experimental field by Adobe. For more information see page 93 of the
        /// aforementioned link.
        /// </summary>
        public string Scheme
        {
            get { return _scheme; }
            set
            {
                var original = AdjustedValue(value);
                if (original == _scheme)
                    return;

                _scheme = original;
                // Unlike the other properties, this element uses the xmpidq prefix rather than
                // xmp.
                ElementUpdated("Scheme", "xmpidq:Scheme", "Text", original);
            }
        }

        /// <summary>
        /// Loads all variables from the imported XML data.
        /// </summary>
        public override void LoadInitialData()
        {
            // Fields are assigned directly rather than through the setters, so loading never
            // triggers ElementUpdated writes back into the XML. Each field is set before its
            // notification, so listeners read the new value.
            _advisory = GetInitialValue("xmp:Advisory", "bag XPath");
            NotifyPropertyChanged("Advisory");
            _baseURL = GetInitialValue("xmp:BaseURL", "URL");
            NotifyPropertyChanged("BaseURL");
            _createDate = GetInitialValue("xmp:CreateDate", "Date");
            NotifyPropertyChanged("CreateDate");
            _creatorTool = GetInitialValue("xmp:CreatorTool", "AgentName");
            NotifyPropertyChanged("CreatorTool");
            _identifier = GetInitialValue("xmp:Identifier", "bag Text");
            NotifyPropertyChanged("Identifier");
            _label = GetInitialValue("xmp:Label", "Text");
            NotifyPropertyChanged("Label");
            _metadataDate = GetInitialValue("xmp:MetadataDate", "Date");
            NotifyPropertyChanged("MetadataDate");
            _modifyDate = GetInitialValue("xmp:ModifyDate", "Date");
            NotifyPropertyChanged("ModifyDate");
            _nickname = GetInitialValue("xmp:Nickname", "Text");
            NotifyPropertyChanged("Nickname");
            _rating = GetInitialValue("xmp:Rating", "Closed Choice of Integer");
            NotifyPropertyChanged("Rating");
            _thumbnails = GetInitialValue("xmp:Thumbnails", "alt Thumbnail");
            NotifyPropertyChanged("Thumbnails");
            _scheme = GetInitialValue("xmpidq:Scheme", "Text");
            NotifyPropertyChanged("Scheme");
        }
    }
}
