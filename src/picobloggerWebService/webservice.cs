/*
 * Plain data classes marked with System.Xml.Serialization attributes, so an XmlSerializer can turn
 * them into XML in one shared type namespace and read them back. Every class is private backing
 * fields behind public get/set properties, with no checks, no derived values and no logic.
 * Whatever a caller stores is exactly what gets written, and whatever the XML holds is exactly
 * what gets read. Objects nest by reference: a Post holds its Blog, Author, Comments, Attachments
 * and Subscribers, and each Comment holds a Post and a User again. Property names, case included,
 * become element or attribute names. The XmlAttribute markings decide which members go on the
 * start tag instead of into child elements.
 */
namespace PicoBlogger.picobloggerWebService {
    /// <summary>
    /// Flat record that combines an attachment's own figures with its post, blog and cell numbers
    /// in one object. The three attributes put the type in the shared XML namespace, make the
    /// debugger step over these accessors, and mark the class as code for the designer. The same
    /// trio heads every class below.
    /// </summary>
    [System.Xml.Serialization.XmlType(Namespace = "http://www.welsalor.com")]
    [System.Diagnostics.DebuggerStepThrough()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class AttachmentInfo {
        
        /// <summary>
        /// Kept as a string, unlike the int ids of Post, Blog and User, so no numeric parsing
        /// happens on read. A null id is left out of the XML instead of being written empty.
        /// </summary>
        private string idField;
        
        private string titleField;
        
        private string postLocationField;
        
        /// <summary>
        /// The timestamp is plain text, so the serializer neither parses nor formats it. Whatever
        /// string the sender wrote arrives unchanged, and any date handling is up to the code that
        /// reads it.
        /// </summary>
        private string creationTimeField;
        
        private int postIdField;
        
        private string postTitleField;
        
        /// <summary>
        /// The same three numbers that ProximityPoint groups into one object sit flat on this
        /// record. As ints they are always written, so an unknown value goes out as 0 rather than
        /// being omitted.
        /// </summary>
        private int mobileCountryCodeField;
        
        private int mobileNetworkCodeField;
        
        private int cellTowerIdField;
        
        private int sizeField;
        
        private int hitCountField;
        
        /// <summary>
        /// Ratings are kept as two raw counters with no stored average. A reader that divides
        /// totalRating by rateCount must cope with rateCount 0, which is also the default when the
        /// element is missing. For example, totalRating 14 over rateCount 4 gives 3.5 only if the
        /// division is done in floating point.
        /// </summary>
        private int rateCountField;
        
        private int totalRatingField;
        
        private int heightField;
        
        private int widthField;
        
        private int durationField;
        
        /// <summary>
        /// A plain int with no enum behind it, so any number round-trips without checking.
        /// </summary>
        private int typeField;
        
        private string mimeTypeField;
        
        /// <summary>
        /// A nested Blog is written as a child element named after this property, and all of its
        /// members appear as attributes on that element.
        /// </summary>
        private Blog blogField;
        
        private int blogServiceProviderIdField;
        
        /// <summary>
        /// Written as a &lt;tags&gt; wrapper holding one element per item. A null array is left out
        /// entirely, while an empty array is written as an empty &lt;tags /&gt; element, so the two
        /// cases differ on the wire.
        /// </summary>
        private Tag[] tagsField;
        
        /// <summary>
        /// Only carried as text. AttachmentInfo holds no bytes, so nothing here computes or checks
        /// the hash.
        /// </summary>
        private string mD5HashField;
        
        /// <summary>
        /// Element names come from property names, case included, so this member is read and
        /// written as &lt;id&gt;. Renaming it to Id would change the XML and stop matching data
        /// that uses &lt;id&gt;.
        /// </summary>
        public string id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        public string Title {
            get {
                return this.titleField;
            }
            set {
                this.titleField = value;
            }
        }
        
        public string PostLocation {
            get {
                return this.postLocationField;
            }
            set {
                this.postLocationField = value;
            }
        }
        
        public string CreationTime {
            get {
                return this.creationTimeField;
            }
            set {
                this.creationTimeField = value;
            }
        }
        
        public int PostId {
            get {
                return this.postIdField;
            }
            set {
                this.postIdField = value;
            }
        }
        
        public string PostTitle {
            get {
                return this.postTitleField;
            }
            set {
                this.postTitleField = value;
            }
        }
        
        public int MobileCountryCode {
            get {
                return this.mobileCountryCodeField;
            }
            set {
                this.mobileCountryCodeField = value;
            }
        }
        
        public int MobileNetworkCode {
            get {
                return this.mobileNetworkCodeField;
            }
            set {
                this.mobileNetworkCodeField = value;
            }
        }
        
        public int CellTowerId {
            get {
                return this.cellTowerIdField;
            }
            set {
                this.cellTowerIdField = value;
            }
        }
        
        /// <summary>
        /// Lower-case name, so the element is &lt;size&gt;, whereas Post and Attachment use
        /// &lt;Size&gt;.
        /// </summary>
        public int size {
            get {
                return this.sizeField;
            }
            set {
                this.sizeField = value;
            }
        }
        
        public int hitCount {
            get {
                return this.hitCountField;
            }
            set {
                this.hitCountField = value;
            }
        }
        
        public int rateCount {
            get {
                return this.rateCountField;
            }
            set {
                this.rateCountField = value;
            }
        }
        
        public int totalRating {
            get {
                return this.totalRatingField;
            }
            set {
                this.totalRatingField = value;
            }
        }
        
        public int height {
            get {
                return this.heightField;
            }
            set {
                this.heightField = value;
            }
        }
        
        public int width {
            get {
                return this.widthField;
            }
            set {
                this.widthField = value;
            }
        }
        
        public int duration {
            get {
                return this.durationField;
            }
            set {
                this.durationField = value;
            }
        }
        
        public int type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        public string MimeType {
            get {
                return this.mimeTypeField;
            }
            set {
                this.mimeTypeField = value;
            }
        }
        
        public Blog Blog {
            get {
                return this.blogField;
            }
            set {
                this.blogField = value;
            }
        }
        
        public int BlogServiceProviderId {
            get {
                return this.blogServiceProviderIdField;
            }
            set {
                this.blogServiceProviderIdField = value;
            }
        }
        
        /// <summary>
        /// Same element name as the string[] tags in MediaSearchCriteria, but here each item is a
        /// Tag object rather than a string.
        /// </summary>
        public Tag[] tags {
            get {
                return this.tagsField;
            }
            set {
                this.tagsField = value;
            }
        }
        
        public string MD5Hash {
            get {
                return this.mD5HashField;
            }
            set {
                this.mD5HashField = value;
            }
        }
    }
    
    /// <summary>
    /// Minimal blog reference whose three members are all XmlAttribute. A Blog therefore serializes
    /// as an empty element such as &lt;Blog Id="3" Name="x" Url="y" /&gt;, and a null Name or Url
    /// simply drops that attribute.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough()]
    [System.Xml.Serialization.XmlType(Namespace = "http://www.welsalor.com")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class Blog {
        
        private int idField;
        
        private string nameField;
        
        private string urlField;
        
        /// <summary>
        /// As an int attribute it is always present, so a Blog created without values still carries
        /// Id="0".
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int Id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Url {
            get {
                return this.urlField;
            }
            set {
                this.urlField = value;
            }
        }
    }
    
    /// <summary>
    /// Search request combining keyword, location, proximity, tag, date, type and blog filters with
    /// paging and sort flags. Nothing here validates combinations. Every bool, int and DateTime
    /// member is always written even when left at its default, while null arrays are left out.
    /// </summary>
    [System.Xml.Serialization.XmlType(Namespace = "http://www.welsalor.com")]
    [System.Diagnostics.DebuggerStepThrough()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class MediaSearchCriteria {
        
        private bool advancedSearchField;
        
        /// <summary>
        /// A string array is written with one &lt;string&gt; child per item, for example
        /// &lt;keywords&gt;&lt;string&gt;cat&lt;/string&gt;&lt;string&gt;dog&lt;/string&gt;&lt;/keywords&gt;.
        /// </summary>
        private string[] keywordsField;
        
        private CriteriaCombinationMode combinationModeField;
        
        /// <summary>
        /// Each entry is written as a &lt;ProximityPoint&gt; element holding its three numeric
        /// children, so several points can be sent in one request.
        /// </summary>
        private ProximityPoint[] proximityPointsField;
        
        private string[] locationsField;
        
        private int attachmentTypeField;
        
        private MoblogVisibility scopeField;
        
        /// <summary>
        /// Despite the singular name, this holds many ids, written as
        /// &lt;BlogId&gt;&lt;int&gt;5&lt;/int&gt;&lt;int&gt;9&lt;/int&gt;&lt;/BlogId&gt;.
        /// </summary>
        private int[] blogIdField;
        
        /// <summary>
        /// Paging is three independent fields. Nothing ties PageSize or PageNumber to Paged, and
        /// both are 0 when unset; whether page numbers start at 0 or 1 is not fixed here.
        /// </summary>
        private bool pagedField;
        
        private int pageSizeField;
        
        private int pageNumberField;
        
        /// <summary>
        /// unTagged and tags can both be set at once, and nothing in this class treats them as
        /// exclusive.
        /// </summary>
        private bool unTaggedField;
        
        private string[] tagsField;
        
        /// <summary>
        /// A DateTime is a value type, so an unset fromDate or toDate is not omitted. It goes out
        /// as DateTime.MinValue (0001-01-01T00:00:00), and the receiver sees a date at the start of
        /// the calendar rather than no date at all.
        /// </summary>
        private System.DateTime fromDateField;
        
        private System.DateTime toDateField;
        
        /// <summary>
        /// One of seven separate sort flags. Nothing here stops several from being true at once or
        /// picks a precedence among them, so any priority is decided by whatever reads the
        /// criteria.
        /// </summary>
        private bool orderByPostDateField;
        
        private bool orderByNumberOfViewsField;
        
        private bool orderByRatesField;
        
        private bool orderByAuthorNameField;
        
        private bool orderByTitleField;
        
        private bool orderByTypeField;
        
        private bool orderBySizeField;
        
        /// <summary>
        /// A single direction flag shared by whichever sort flags are set, not one per sort key.
        /// </summary>
        private bool orderDescendingField;
        
        /// <summary>
        /// The fields are lower-case but the properties are Width and Height, so the elements are
        /// &lt;Width&gt; and &lt;Height&gt;; only the property names matter for the XML.
        /// </summary>
        private int widthField;
        
        private int heightField;
        
        public bool advancedSearch {
            get {
                return this.advancedSearchField;
            }
            set {
                this.advancedSearchField = value;
            }
        }
        
        public string[] keywords {
            get {
                return this.keywordsField;
            }
            set {
                this.keywordsField = value;
            }
        }
        
        public CriteriaCombinationMode CombinationMode {
            get {
                return this.combinationModeField;
            }
            set {
                this.combinationModeField = value;
            }
        }
        
        public ProximityPoint[] proximityPoints {
            get {
                return this.proximityPointsField;
            }
            set {
                this.proximityPointsField = value;
            }
        }
        
        public string[] Locations {
            get {
                return this.locationsField;
            }
            set {
                this.locationsField = value;
            }
        }
        
        public int attachmentType {
            get {
                return this.attachmentTypeField;
            }
            set {
                this.attachmentTypeField = value;
            }
        }
        
        public MoblogVisibility scope {
            get {
                return this.scopeField;
            }
            set {
                this.scopeField = value;
            }
        }
        
        public int[] BlogId {
            get {
                return this.blogIdField;
            }
            set {
                this.blogIdField = value;
            }
        }
        
        public bool Paged {
            get {
                return this.pagedField;
            }
            set {
                this.pagedField = value;
            }
        }
        
        public int PageSize {
            get {
                return this.pageSizeField;
            }
            set {
                this.pageSizeField = value;
            }
        }
        
        public int PageNumber {
            get {
                return this.pageNumberField;
            }
            set {
                this.pageNumberField = value;
            }
        }
        
        public bool unTagged {
            get {
                return this.unTaggedField;
            }
            set {
                this.unTaggedField = value;
            }
        }
        
        public string[] tags {
            get {
                return this.tagsField;
            }
            set {
                this.tagsField = value;
            }
        }
        
        public System.DateTime fromDate {
            get {
                return this.fromDateField;
            }
            set {
                this.fromDateField = value;
            }
        }
        
        public System.DateTime toDate {
            get {
                return this.toDateField;
            }
            set {
                this.toDateField = value;
            }
        }
        
        public bool orderByPostDate {
            get {
                return this.orderByPostDateField;
            }
            set {
                this.orderByPostDateField = value;
            }
        }
        
        public bool orderByNumberOfViews {
            get {
                return this.orderByNumberOfViewsField;
            }
            set {
                this.orderByNumberOfViewsField = value;
            }
        }
        
        public bool orderByRates {
            get {
                return this.orderByRatesField;
            }
            set {
                this.orderByRatesField = value;
            }
        }
        
        public bool orderByAuthorName {
            get {
                return this.orderByAuthorNameField;
            }
            set {
                this.orderByAuthorNameField = value;
            }
        }
        
        public bool orderByTitle {
            get {
                return this.orderByTitleField;
            }
            set {
                this.orderByTitleField = value;
            }
        }
        
        public bool orderByType {
            get {
                return this.orderByTypeField;
            }
            set {
                this.orderByTypeField = value;
            }
        }
        
        public bool orderBySize {
            get {
                return this.orderBySizeField;
            }
            set {
                this.orderBySizeField = value;
            }
        }
        
        public bool orderDescending {
            get {
                return this.orderDescendingField;
            }
            set {
                this.orderDescendingField = value;
            }
        }
        
        public int Width {
            get {
                return this.widthField;
            }
            set {
                this.widthField = value;
            }
        }
        
        public int Height {
            get {
                return this.heightField;
            }
            set {
                this.heightField = value;
            }
        }
    }
    
    /// <summary>
    /// Groups three numeric codes into one object. AttachmentInfo and Comment carry the same
    /// numbers as flat members under differently cased names. All three are ints that are always
    /// written, so an empty point serializes as three zeros.
    /// </summary>
    [System.Xml.Serialization.XmlType(Namespace = "http://www.welsalor.com")]
    [System.Diagnostics.DebuggerStepThrough()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class ProximityPoint {
        
        private int countryCodeField;
        
        private int networkCodeField;
        
        private int cellTowerIdField;
        
        public int CountryCode {
            get {
                return this.countryCodeField;
            }
            set {
                this.countryCodeField = value;
            }
        }
        
        public int NetworkCode {
            get {
                return this.networkCodeField;
            }
            set {
                this.networkCodeField = value;
            }
        }
        
        public int CellTowerId {
            get {
                return this.cellTowerIdField;
            }
            set {
                this.cellTowerIdField = value;
            }
        }
    }
    
    /// <summary>
    /// Cut-down user record holding only id, name and the photo flag. It shares no base type with
    /// User, so turning one into the other means copying these three members by hand.
    /// </summary>
    [System.Xml.Serialization.XmlType(Namespace = "http://www.welsalor.com")]
    [System.Diagnostics.DebuggerStepThrough()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class ClientUserMini {
        
        private int idField;
        
        private string usernameField;
        
        private bool profilePhotoExistsField;
        
        public int Id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        public string Username {
            get {
                return this.usernameField;
            }
            set {
                this.usernameField = value;
            }
        }
        
        public bool ProfilePhotoExists {
            get {
                return this.profilePhotoExistsField;
            }
            set {
                this.profilePhotoExistsField = value;
            }
        }
    }
    
    /// <summary>
    /// Comment on a post, with its own text, time and cell numbers plus full Post and User objects.
    /// It also has a provider-side id kept apart from the int Id.
    /// </summary>
    [System.Xml.Serialization.XmlType(Namespace = "http://www.welsalor.com")]
    [System.Diagnostics.DebuggerStepThrough()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class Comment {
        
        private int idField;
        
        private string bodyField;
        
        private string locationField;
        
        /// <summary>
        /// Stored as text like the other CreationTime members, so no date format is enforced.
        /// </summary>
        private string creationTimeField;
        
        /// <summary>
        /// Lower-case here, giving &lt;countryCode&gt;, while ProximityPoint writes
        /// &lt;CountryCode&gt;. XML names are case-sensitive, so the two do not match each other.
        /// </summary>
        private int countryCodeField;
        
        private int networkCodeField;
        
        private int cellTowerIdField;
        
        /// <summary>
        /// A Comment holds a full Post while Post.Comments holds Comment objects. If a comment's
        /// Moblog points back at the Post that lists it, XmlSerializer detects the circular
        /// reference and throws InvalidOperationException, so the object graph passed in must form
        /// a tree with one side of that link left null.
        /// </summary>
        private Post moblogField;
        
        /// <summary>
        /// A full User, not ClientUserMini, so every profile member of the author is written inside
        /// the comment.
        /// </summary>
        private User authorField;
        
        /// <summary>
        /// A string id kept separately from the int Id, so the two can hold unrelated values.
        /// </summary>
        private string providerCommentIdField;
        
        public int Id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        public string Body {
            get {
                return this.bodyField;
            }
            set {
                this.bodyField = value;
            }
        }
        
        public string Location {
            get {
                return this.locationField;
            }
            set {
                this.locationField = value;
            }
        }
        
        public string CreationTime {
            get {
                return this.creationTimeField;
            }
            set {
                this.creationTimeField = value;
            }
        }
        
        public int countryCode {
            get {
                return this.countryCodeField;
            }
            set {
                this.countryCodeField = value;
            }
        }
        
        public int networkCode {
            get {
                return this.networkCodeField;
            }
            set {
                this.networkCodeField = value;
            }
        }
        
        public int cellTowerId {
            get {
                return this.cellTowerIdField;
            }
            set {
                this.cellTowerIdField = value;
            }
        }
        
        public Post Moblog {
            get {
                return this.moblogField;
            }
            set {
                this.moblogField = value;
            }
        }
        
        public User Author {
            get {
                return this.authorField;
            }
            set {
                this.authorField = value;
            }
        }
        
        public string ProviderCommentId {
            get {
                return this.providerCommentIdField;
            }
            set {
                this.providerCommentIdField = value;
            }
        }
    }
    
    /// <summary>
    /// The richest record in this set. It holds post text and metadata together with nested Blog,
    /// Author, Proximity, Attachments, Comments and Subscribers. Only Id is an attribute; every
    /// other member becomes a child element, and null nested objects or arrays are left out.
    /// </summary>
    [System.Xml.Serialization.XmlType(Namespace = "http://www.welsalor.com")]
    [System.Diagnostics.DebuggerStepThrough()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class Post {
        
        /// <summary>
        /// Kept apart from the nested Blog member, and nothing here keeps TargetBlogId equal to
        /// Blog.Id.
        /// </summary>
        private int targetBlogIdField;
        
        private string targetBlogPasswordField;
        
        private string titleField;
        
        private string bodyField;
        
        private string footerField;
        
        private int sizeField;
        
        /// <summary>
        /// Both creation and update times are plain strings, so no ordering between them is
        /// checked.
        /// </summary>
        private string creationTimeField;
        
        private string updatedTimeField;
        
        private string locationField;
        
        private int hitCountField;
        
        /// <summary>
        /// A single nested point, where AttachmentInfo carries the same numbers as flat ints.
        /// Unlike those ints, a null Proximity is omitted from the XML.
        /// </summary>
        private ProximityPoint proximityField;
        
        /// <summary>
        /// A stored count, not a computed one, so it can differ from AttachmentList.Length. For
        /// example, AttachmentCount 3 can arrive with a null list when only the count was sent.
        /// </summary>
        private int attachmentCountField;
        
        /// <summary>
        /// Each Attachment can carry its bytes inline as base64, so the size of a serialized Post
        /// grows with every attachment that has Data set.
        /// </summary>
        private Attachment[] attachmentListField;
        
        /// <summary>
        /// A plain int, while MediaSearchCriteria.scope uses the MoblogVisibility type; nothing in
        /// this class links the two.
        /// </summary>
        private int visibilityField;
        
        private bool publishField;
        
        /// <summary>
        /// A single string, unlike the string[] and Tag[] tag members elsewhere, so any splitting
        /// into separate tags is left to the reader.
        /// </summary>
        private string tagsField;
        
        /// <summary>
        /// String-typed like Attachment.Id, but nothing here checks that it names an item in
        /// AttachmentList.
        /// </summary>
        private string thumbnailIdField;
        
        private User authorField;
        
        private Blog blogField;
        
        /// <summary>
        /// Same pattern as the attachments: CommentsCount is set independently and need not equal
        /// Comments.Length.
        /// </summary>
        private Comment[] commentsField;
        
        private int commentsCountField;
        
        private int contentTypeField;
        
        /// <summary>
        /// Holds full User objects, so each subscriber brings its whole profile, blogs and
        /// attendance into the serialized post.
        /// </summary>
        private User[] subscribersField;
        
        private int blogServiceProviderIdField;
        
        private int idField;
        
        public int TargetBlogId {
            get {
                return this.targetBlogIdField;
            }
            set {
                this.targetBlogIdField = value;
            }
        }
        
        public string TargetBlogPassword {
            get {
                return this.targetBlogPasswordField;
            }
            set {
                this.targetBlogPasswordField = value;
            }
        }
        
        public string Title {
            get {
                return this.titleField;
            }
            set {
                this.titleField = value;
            }
        }
        
        public string Body {
            get {
                return this.bodyField;
            }
            set {
                this.bodyField = value;
            }
        }
        
        public string Footer {
            get {
                return this.footerField;
            }
            set {
                this.footerField = value;
            }
        }
        
        public int Size {
            get {
                return this.sizeField;
            }
            set {
                this.sizeField = value;
            }
        }
        
        public string CreationTime {
            get {
                return this.creationTimeField;
            }
            set {
                this.creationTimeField = value;
            }
        }
        
        public string UpdatedTime {
            get {
                return this.updatedTimeField;
            }
            set {
                this.updatedTimeField = value;
            }
        }
        
        public string Location {
            get {
                return this.locationField;
            }
            set {
                this.locationField = value;
            }
        }
        
        public int HitCount {
            get {
                return this.hitCountField;
            }
            set {
                this.hitCountField = value;
            }
        }
        
        public ProximityPoint Proximity {
            get {
                return this.proximityField;
            }
            set {
                this.proximityField = value;
            }
        }
        
        public int AttachmentCount {
            get {
                return this.attachmentCountField;
            }
            set {
                this.attachmentCountField = value;
            }
        }
        
        public Attachment[] AttachmentList {
            get {
                return this.attachmentListField;
            }
            set {
                this.attachmentListField = value;
            }
        }
        
        public int Visibility {
            get {
                return this.visibilityField;
            }
            set {
                this.visibilityField = value;
            }
        }
        
        public bool Publish {
            get {
                return this.publishField;
            }
            set {
                this.publishField = value;
            }
        }
        
        public string Tags {
            get {
                return this.tagsField;
            }
            set {
                this.tagsField = value;
            }
        }
        
        public string ThumbnailId {
            get {
                return this.thumbnailIdField;
            }
            set {
                this.thumbnailIdField = value;
            }
        }
        
        public User Author {
            get {
                return this.authorField;
            }
            set {
                this.authorField = value;
            }
        }
        
        public Blog Blog {
            get {
                return this.blogField;
            }
            set {
                this.blogField = value;
            }
        }
        
        public Comment[] Comments {
            get {
                return this.commentsField;
            }
            set {
                this.commentsField = value;
            }
        }
        
        public int CommentsCount {
            get {
                return this.commentsCountField;
            }
            set {
                this.commentsCountField = value;
            }
        }
        
        public int ContentType {
            get {
                return this.contentTypeField;
            }
            set {
                this.contentTypeField = value;
            }
        }
        
        public User[] Subscribers {
            get {
                return this.subscribersField;
            }
            set {
                this.subscribersField = value;
            }
        }
        
        public int BlogServiceProviderId {
            get {
                return this.blogServiceProviderIdField;
            }
            set {
                this.blogServiceProviderIdField = value;
            }
        }
        
        /// <summary>
        /// The only attribute member, so it appears on the start tag, e.g. &lt;Post Id="42"&gt;,
        /// and is written as 0 when unset.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int Id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
    }
    
    /// <summary>
    /// A single attachment that can carry its content inline, a URL, rating figures and a hash. Id
    /// and Rate are attributes; the rest are elements.
    /// </summary>
    [System.Xml.Serialization.XmlType(Namespace = "http://www.welsalor.com")]
    [System.Diagnostics.DebuggerStepThrough()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class Attachment {
        
        /// <summary>
        /// TotalNumberOfRates and TotalRates are raw counters like those on AttachmentInfo, and no
        /// average is derived here.
        /// </summary>
        private int totalNumberOfRatesField;
        
        private int totalRatesField;
        
        private int typeField;
        
        private string titleField;
        
        /// <summary>
        /// Because of base64Binary, the serializer writes these bytes as base64 text, 4 characters
        /// for every 3 bytes. A 300-byte file becomes 400 characters and a 301-byte file becomes
        /// 404 with padding; a null array is left out.
        /// </summary>
        private byte[] dataField;
        
        /// <summary>
        /// Data and AttachmentUrl are independent; nothing here requires one, forbids both, or
        /// checks the URL.
        /// </summary>
        private string attachmentUrlField;
        
        private string mimeTypeField;
        
        /// <summary>
        /// Set separately from Data, so Size need not equal Data.Length.
        /// </summary>
        private int sizeField;
        
        private int viewsField;
        
        /// <summary>
        /// Only carried as text and never computed from Data in this class, so a mismatch passes
        /// through unnoticed.
        /// </summary>
        private string mD5HashField;
        
        private string idField;
        
        private int rateField;
        
        public int TotalNumberOfRates {
            get {
                return this.totalNumberOfRatesField;
            }
            set {
                this.totalNumberOfRatesField = value;
            }
        }
        
        public int TotalRates {
            get {
                return this.totalRatesField;
            }
            set {
                this.totalRatesField = value;
            }
        }
        
        public int type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        public string Title {
            get {
                return this.titleField;
            }
            set {
                this.titleField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType = "base64Binary")]
        public byte[] Data {
            get {
                return this.dataField;
            }
            set {
                this.dataField = value;
            }
        }
        
        public string AttachmentUrl {
            get {
                return this.attachmentUrlField;
            }
            set {
                this.attachmentUrlField = value;
            }
        }
        
        public string MimeType {
            get {
                return this.mimeTypeField;
            }
            set {
                this.mimeTypeField = value;
            }
        }
        
        public int Size {
            get {
                return this.sizeField;
            }
            set {
                this.sizeField = value;
            }
        }
        
        public int Views {
            get {
                return this.viewsField;
            }
            set {
                this.viewsField = value;
            }
        }
        
        public string MD5Hash {
            get {
                return this.mD5HashField;
            }
            set {
                this.mD5HashField = value;
            }
        }
        
        /// <summary>
        /// The string id is written as an attribute, so a null value drops the attribute rather
        /// than writing an empty one.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        /// <summary>
        /// As an int attribute, it is written as Rate="0" when unset.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int Rate {
            get {
                return this.rateField;
            }
            set {
                this.rateField = value;
            }
        }
    }
    
    /// <summary>
    /// Full user profile with contact, location, personal and role fields, the user's blogs and
    /// attendance entries. Name and Id are attributes on the start tag; the rest are elements, many
    /// of them lower-case, with names that follow each property exactly.
    /// </summary>
    [System.Xml.Serialization.XmlType(Namespace = "http://www.welsalor.com")]
    [System.Diagnostics.DebuggerStepThrough()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class User {
        
        /// <summary>
        /// FirstName, LastName and the Name attribute are stored separately; Name is not built from
        /// the other two.
        /// </summary>
        private string firstNameField;
        
        private string lastNameField;
        
        private string emailField;
        
        private string mobileNumberField;
        
        private string homepageField;
        
        /// <summary>
        /// A plain int code with no enum, like the other int profile fields, so any value
        /// round-trips.
        /// </summary>
        private int genderField;
        
        /// <summary>
        /// Kept as a string, so no date format is enforced.
        /// </summary>
        private string birthdayField;
        
        private string interestsField;
        
        private string aboutMeField;
        
        private string occupationField;
        
        private string organizationField;
        
        private string cityField;
        
        private string countryField;
        
        private string stateField;
        
        private string zipCodeField;
        
        /// <summary>
        /// An int; its unit or meaning is not defined anywhere in this class.
        /// </summary>
        private int timeZoneField;
        
        private bool profilePhotoExistsField;
        
        /// <summary>
        /// Each Blog in the array is written as an attribute-only element inside a &lt;Blogs&gt;
        /// wrapper.
        /// </summary>
        private Blog[] blogsField;
        
        private int userRoleField;
        
        /// <summary>
        /// A stored figure, not counted from any post list, since User holds no posts.
        /// </summary>
        private int postCountField;
        
        private int statusField;
        
        private string orientationField;
        
        private string hometownField;
        
        private string religionField;
        
        private int zodiacSignField;
        
        /// <summary>
        /// Bools are always written, so an unset smoke or drink goes out as false, and "unknown"
        /// cannot be told apart from "no".
        /// </summary>
        private bool smokeField;
        
        private bool drinkField;
        
        private string childrenField;
        
        private string likeToMeetField;
        
        /// <summary>
        /// Each Attendance is written as an element with lower-case id, name, date and type
        /// children.
        /// </summary>
        private Attendance[] attendanceField;
        
        private string nameField;
        
        private int idField;
        
        public string FirstName {
            get {
                return this.firstNameField;
            }
            set {
                this.firstNameField = value;
            }
        }
        
        public string LastName {
            get {
                return this.lastNameField;
            }
            set {
                this.lastNameField = value;
            }
        }
        
        public string Email {
            get {
                return this.emailField;
            }
            set {
                this.emailField = value;
            }
        }
        
        public string MobileNumber {
            get {
                return this.mobileNumberField;
            }
            set {
                this.mobileNumberField = value;
            }
        }
        
        public string Homepage {
            get {
                return this.homepageField;
            }
            set {
                this.homepageField = value;
            }
        }
        
        public int Gender {
            get {
                return this.genderField;
            }
            set {
                this.genderField = value;
            }
        }
        
        public string Birthday {
            get {
                return this.birthdayField;
            }
            set {
                this.birthdayField = value;
            }
        }
        
        public string Interests {
            get {
                return this.interestsField;
            }
            set {
                this.interestsField = value;
            }
        }
        
        public string AboutMe {
            get {
                return this.aboutMeField;
            }
            set {
                this.aboutMeField = value;
            }
        }
        
        public string Occupation {
            get {
                return this.occupationField;
            }
            set {
                this.occupationField = value;
            }
        }
        
        public string Organization {
            get {
                return this.organizationField;
            }
            set {
                this.organizationField = value;
            }
        }
        
        public string City {
            get {
                return this.cityField;
            }
            set {
                this.cityField = value;
            }
        }
        
        public string Country {
            get {
                return this.countryField;
            }
            set {
                this.countryField = value;
            }
        }
        
        public string State {
            get {
                return this.stateField;
            }
            set {
                this.stateField = value;
            }
        }
        
        public string ZipCode {
            get {
                return this.zipCodeField;
            }
            set {
                this.zipCodeField = value;
            }
        }
        
        public int TimeZone {
            get {
                return this.timeZoneField;
            }
            set {
                this.timeZoneField = value;
            }
        }
        
        public bool ProfilePhotoExists {
            get {
                return this.profilePhotoExistsField;
            }
            set {
                this.profilePhotoExistsField = value;
            }
        }
        
        public Blog[] Blogs {
            get {
                return this.blogsField;
            }
            set {
                this.blogsField = value;
            }
        }
        
        public int UserRole {
            get {
                return this.userRoleField;
            }
            set {
                this.userRoleField = value;
            }
        }
        
        public int PostCount {
            get {
                return this.postCountField;
            }
            set {
                this.postCountField = value;
            }
        }
        
        /// <summary>
        /// Lower-case property names from here on produce lower-case elements such as
        /// &lt;status&gt;, unlike the capitalised ones above.
        /// </summary>
        public int status {
            get {
                return this.statusField;
            }
            set {
                this.statusField = value;
            }
        }
        
        public string orientation {
            get {
                return this.orientationField;
            }
            set {
                this.orientationField = value;
            }
        }
        
        public string hometown {
            get {
                return this.hometownField;
            }
            set {
                this.hometownField = value;
            }
        }
        
        public string religion {
            get {
                return this.religionField;
            }
            set {
                this.religionField = value;
            }
        }
        
        public int zodiacSign {
            get {
                return this.zodiacSignField;
            }
            set {
                this.zodiacSignField = value;
            }
        }
        
        public bool smoke {
            get {
                return this.smokeField;
            }
            set {
                this.smokeField = value;
            }
        }
        
        public bool drink {
            get {
                return this.drinkField;
            }
            set {
                this.drinkField = value;
            }
        }
        
        public string children {
            get {
                return this.childrenField;
            }
            set {
                this.childrenField = value;
            }
        }
        
        public string likeToMeet {
            get {
                return this.likeToMeetField;
            }
            set {
                this.likeToMeetField = value;
            }
        }
        
        public Attendance[] attendance {
            get {
                return this.attendanceField;
            }
            set {
                this.attendanceField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int Id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
    }
    
    /// <summary>
    /// A small entry of id, name, date text and an int type, used inside User.attendance.
    /// </summary>
    [System.Xml.Serialization.XmlType(Namespace = "http://www.welsalor.com")]
    [System.Diagnostics.DebuggerStepThrough()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class Attendance {
        
        private int idField;
        
        private string nameField;
        
        /// <summary>
        /// A string date, so any format is passed through unchanged.
        /// </summary>
        private string dateField;
        
        private int typeField;
        
        public int id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        public string date {
            get {
                return this.dateField;
            }
            set {
                this.dateField = value;
            }
        }
        
        public int type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
    }
    
    /// <summary>
    /// Account on an external blog service: a username, an endpoint text, the blogs found there,
    /// and the provider id as an attribute.
    /// </summary>
    [System.Xml.Serialization.XmlType(Namespace = "http://www.welsalor.com")]
    [System.Diagnostics.DebuggerStepThrough()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class BlogAccount {
        
        private string usernameField;
        
        /// <summary>
        /// Nothing here requires EndPoint to be set, even when the matching BlogServiceProvider has
        /// a non-zero EndPointRequired.
        /// </summary>
        private string endPointField;
        
        private Blog[] blogListField;
        
        private int blogServiceProviderIdField;
        
        public string Username {
            get {
                return this.usernameField;
            }
            set {
                this.usernameField = value;
            }
        }
        
        public string EndPoint {
            get {
                return this.endPointField;
            }
            set {
                this.endPointField = value;
            }
        }
        
        public Blog[] BlogList {
            get {
                return this.blogListField;
            }
            set {
                this.blogListField = value;
            }
        }
        
        /// <summary>
        /// Links to a BlogServiceProvider only by equal Id values; no object reference is held.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int BlogServiceProviderId {
            get {
                return this.blogServiceProviderIdField;
            }
            set {
                this.blogServiceProviderIdField = value;
            }
        }
    }
    
    /// <summary>
    /// Describes a blog service option, and every member is an XmlAttribute, so a provider
    /// serializes as one empty element with five attributes.
    /// </summary>
    [System.Xml.Serialization.XmlType(Namespace = "http://www.welsalor.com")]
    [System.Diagnostics.DebuggerStepThrough()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class BlogServiceProvider {
        
        private int idField;
        
        private string nameField;
        
        /// <summary>
        /// Typed int rather than bool, unlike Enabled, so values other than 0 and 1 are accepted as
        /// they are.
        /// </summary>
        private int endPointRequiredField;
        
        private bool enabledField;
        
        private int orderField;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int Id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int EndPointRequired {
            get {
                return this.endPointRequiredField;
            }
            set {
                this.endPointRequiredField = value;
            }
        }
        
        /// <summary>
        /// A bool attribute is written as "true" or "false", and it defaults to false when unset.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool Enabled {
            get {
                return this.enabledField;
            }
            set {
                this.enabledField = value;
            }
        }
        
        /// <summary>
        /// A plain int with no uniqueness check, so two providers can carry the same Order.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int Order {
            get {
                return this.orderField;
            }
            set {
                this.orderField = value;
            }
        }
    }
}
