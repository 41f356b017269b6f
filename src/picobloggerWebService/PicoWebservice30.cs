/*
 * Client for the blog server's SOAP service. Each operation is a blocking method that packs its
 * arguments into an object array for SoapHttpClientProtocol.Invoke, plus a Begin/End pair for
 * asynchronous use. Invoke finds the calling method's attributes by the name string it is given
 * and writes the array in the order of the declared inputs, so names and order must match. The
 * reply is an array whose element 0 is the return value, nearly always an int ErrorCode, followed
 * by each out parameter in declaration order. The endpoint is fixed per instance by the
 * constructor.
 */
namespace PicoBlogger.picobloggerWebService {
    /// <summary>
    /// Binds these methods to the named SOAP binding in the service namespace. The step-through
    /// attribute that follows makes the debugger step over them rather than into them.
    /// </summary>
    [System.Web.Services.WebServiceBinding(Name="VelbebexWebservice 3.0Soap", Namespace="http://www.mobilejournal.example")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class PicoWebservice30 : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// Every new instance reads the configuration file again. A missing PicoWebservice30 entry
        /// falls back to the built-in address, and the Url can still be changed on the instance
        /// afterwards.
        /// </summary>
        public PicoWebservice30() {
            this.Url = Setting("PicoWebservice30") ?? "http://www.mobilejournal.example/WebServices/Soap/Service.asmx";
        }
        
        // Under Mono the first SOAP call puts System.Web's settings in place of ConfigurationManager.AppSettings,
        // so the program's config file is read directly.
        internal static string Setting(string key) {
            // Opens the running executable's own configuration file on each call, with no caching.
            // An absent key yields a null element instead of an exception.
            System.Configuration.KeyValueConfigurationElement setting = System.Configuration.ConfigurationManager.OpenExeConfiguration(System.Configuration.ConfigurationUserLevel.None).AppSettings.Settings[key];
            // Returning null for a missing key is what lets the constructor's ?? operator pick the
            // default address.
            return setting == null ? null : setting.Value;
        }
        
        /// <summary>
        /// SignUp takes no token and returns one. The six inputs go out in declared order, and the
        /// reply holds the ErrorCode, the new UserToken and the BlogServiceProvider list. Invoke
        /// blocks the calling thread until the reply arrives; a SOAP fault surfaces as
        /// SoapException and a transport failure as WebException, never as an ErrorCode.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.mobilejournal.example/SignUp", RequestNamespace="http://www.mobilejournal.example", ResponseNamespace="http://www.mobilejournal.example", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("ErrorCode")]
        public int SignUp(int UserServiceProviderId, string Username, string Password, string Email, string MobileNumber, ApplicationInfo ApplicationInfo, out string UserToken, out BlogServiceProvider[] BlogServiceProviderList) {
            // The first string names the operation; Invoke uses it to find SignUp's
            // SoapDocumentMethod attribute, which gives the SOAP action and the request element.
            object[] results = this.Invoke("SignUp", new object[] {
                        UserServiceProviderId,
                        Username,
                        Password,
                        Email,
                        MobileNumber,
                        ApplicationInfo});
            // Index 1 is the first out parameter and index 2 the second; index 0, the ErrorCode,
            // is returned last.
            UserToken = ((string)(results[1]));
            BlogServiceProviderList = ((BlogServiceProvider[])(results[2]));
            return ((int)(results[0]));
        }

        /// <summary>
        /// Starts the same SignUp request without blocking. callback runs when it completes, and
        /// asyncState is handed back through the returned IAsyncResult.
        /// </summary>
        public System.IAsyncResult BeginSignUp(int UserServiceProviderId, string Username, string Password, string Email, string MobileNumber, ApplicationInfo ApplicationInfo, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("SignUp", new object[] {
                        UserServiceProviderId,
                        Username,
                        Password,
                        Email,
                        MobileNumber,
                        ApplicationInfo}, callback, asyncState);
        }
        
        /// <summary>
        /// Must receive the IAsyncResult from BeginSignUp. EndInvoke waits if the call is still
        /// running and rethrows any failure, and the outputs are then unpacked exactly as in
        /// SignUp.
        /// </summary>
        public int EndSignUp(System.IAsyncResult asyncResult, out string UserToken, out BlogServiceProvider[] BlogServiceProviderList) {
            object[] results = this.EndInvoke(asyncResult);
            UserToken = ((string)(results[1]));
            BlogServiceProviderList = ((BlogServiceProvider[])(results[2]));
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Signs in with username and password and receives four outputs at once: results[1] the
        /// token, [2] the user's BlogAccount array, [3] the BlogServiceProvider array and [4] the
        /// User profile. Adding or reordering an out parameter shifts every later index, so the
        /// casts must change together with the signature.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.mobilejournal.example/SignIn", RequestNamespace="http://www.mobilejournal.example", ResponseNamespace="http://www.mobilejournal.example", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("ErrorCode")]
        public int SignIn(int UserServiceProviderId, string Username, string Password, ApplicationInfo ApplicationInfo, out string UserToken, out BlogAccount[] BlogAccountList, out BlogServiceProvider[] BlogServiceProviderList, out User UserProfile) {
            // Only four values are sent; the four out parameters have no place in the request.
            object[] results = this.Invoke("SignIn", new object[] {
                        UserServiceProviderId,
                        Username,
                        Password,
                        ApplicationInfo});
            UserToken = ((string)(results[1]));
            BlogAccountList = ((BlogAccount[])(results[2]));
            BlogServiceProviderList = ((BlogServiceProvider[])(results[3]));
            UserProfile = ((User)(results[4]));
            return ((int)(results[0]));
        }

        /// <summary>
        /// Sends the four SignIn inputs asynchronously; nothing is unpacked until EndSignIn.
        /// </summary>
        public System.IAsyncResult BeginSignIn(int UserServiceProviderId, string Username, string Password, ApplicationInfo ApplicationInfo, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("SignIn", new object[] {
                        UserServiceProviderId,
                        Username,
                        Password,
                        ApplicationInfo}, callback, asyncState);
        }
        
        /// <summary>
        /// Unpacks the same four slots as SignIn; each cast assumes its slot holds the declared
        /// type.
        /// </summary>
        public int EndSignIn(System.IAsyncResult asyncResult, out string UserToken, out BlogAccount[] BlogAccountList, out BlogServiceProvider[] BlogServiceProviderList, out User UserProfile) {
            object[] results = this.EndInvoke(asyncResult);
            UserToken = ((string)(results[1]));
            BlogAccountList = ((BlogAccount[])(results[2]));
            BlogServiceProviderList = ((BlogServiceProvider[])(results[3]));
            UserProfile = ((User)(results[4]));
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Links an account at another blog service provider to the signed-in user. Provider ID and
        /// token identify the user; BlogServiceProviderId, Username, Password and EndPoint describe
        /// the other account. results[1] carries a Blog array.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.mobilejournal.example/AddBlogAccount", RequestNamespace="http://www.mobilejournal.example", ResponseNamespace="http://www.mobilejournal.example", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("ErrorCode")]
        public int AddBlogAccount(int UserServiceProviderId, string UserToken, int BlogServiceProviderId, string Username, string Password, string EndPoint, out Blog[] BlogList) {
            object[] results = this.Invoke("AddBlogAccount", new object[] {
                        UserServiceProviderId,
                        UserToken,
                        BlogServiceProviderId,
                        Username,
                        Password,
                        EndPoint});
            BlogList = ((Blog[])(results[1]));
            return ((int)(results[0]));
        }

        /// <summary>
        /// Queues the six AddBlogAccount arguments in the same order as the blocking form; the two
        /// lists must stay in step.
        /// </summary>
        public System.IAsyncResult BeginAddBlogAccount(int UserServiceProviderId, string UserToken, int BlogServiceProviderId, string Username, string Password, string EndPoint, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("AddBlogAccount", new object[] {
                        UserServiceProviderId,
                        UserToken,
                        BlogServiceProviderId,
                        Username,
                        Password,
                        EndPoint}, callback, asyncState);
        }
        
        /// <summary>
        /// Collects the Blog array from slot 1 and the ErrorCode from slot 0.
        /// </summary>
        public int EndAddBlogAccount(System.IAsyncResult asyncResult, out Blog[] BlogList) {
            object[] results = this.EndInvoke(asyncResult);
            BlogList = ((Blog[])(results[1]));
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Takes no arguments, so an empty array is passed and the request element has no children.
        /// results[1] is the BlogServiceProvider list.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.mobilejournal.example/SynchronizeBlogServiceProviders", RequestNamespace="http://www.mobilejournal.example", ResponseNamespace="http://www.mobilejournal.example", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("ErrorCode")]
        public int SynchronizeBlogServiceProviders(out BlogServiceProvider[] BlogServiceProviderList) {
            // An empty array, not null, is passed when there are no inputs.
            object[] results = this.Invoke("SynchronizeBlogServiceProviders", new object[0]);
            BlogServiceProviderList = ((BlogServiceProvider[])(results[1]));
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Starts the argument-free provider sync; the empty array must still be supplied.
        /// </summary>
        public System.IAsyncResult BeginSynchronizeBlogServiceProviders(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("SynchronizeBlogServiceProviders", new object[0], callback, asyncState);
        }
        
        /// <summary>
        /// Slot 1 becomes the provider list and slot 0 the ErrorCode.
        /// </summary>
        public int EndSynchronizeBlogServiceProviders(System.IAsyncResult asyncResult, out BlogServiceProvider[] BlogServiceProviderList) {
            object[] results = this.EndInvoke(asyncResult);
            BlogServiceProviderList = ((BlogServiceProvider[])(results[1]));
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Fetches the BlogAccount array for the user identified by provider ID and token. The
        /// array arrives in results[1] and the code in results[0].
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.mobilejournal.example/SynchronizeBlogAccounts", RequestNamespace="http://www.mobilejournal.example", ResponseNamespace="http://www.mobilejournal.example", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("ErrorCode")]
        public int SynchronizeBlogAccounts(int UserServiceProviderId, string UserToken, out BlogAccount[] BlogAccountList) {
            object[] results = this.Invoke("SynchronizeBlogAccounts", new object[] {
                        UserServiceProviderId,
                        UserToken});
            BlogAccountList = ((BlogAccount[])(results[1]));
            return ((int)(results[0]));
        }

        /// <summary>
        /// Asynchronous form of SynchronizeBlogAccounts, with the same two arguments in the same
        /// order.
        /// </summary>
        public System.IAsyncResult BeginSynchronizeBlogAccounts(int UserServiceProviderId, string UserToken, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("SynchronizeBlogAccounts", new object[] {
                        UserServiceProviderId,
                        UserToken}, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the code and hands out the account array from slot 1.
        /// </summary>
        public int EndSynchronizeBlogAccounts(System.IAsyncResult asyncResult, out BlogAccount[] BlogAccountList) {
            object[] results = this.EndInvoke(asyncResult);
            BlogAccountList = ((BlogAccount[])(results[1]));
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Returns the User profile in results[1] and the profile photo in results[2]. The photo's
        /// base64Binary data type makes the serializer decode the reply text into raw bytes, so
        /// callers get a byte array rather than a base64 string.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.mobilejournal.example/SynchronizeUserProfile", RequestNamespace="http://www.mobilejournal.example", ResponseNamespace="http://www.mobilejournal.example", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("ErrorCode")]
        public int SynchronizeUserProfile(int UserServiceProviderId, string UserToken, out User UserProfile, [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] out byte[] ProfilePhoto) {
            object[] results = this.Invoke("SynchronizeUserProfile", new object[] {
                        UserServiceProviderId,
                        UserToken});
            UserProfile = ((User)(results[1]));
            // The cast succeeds only because the serializer has already produced a byte array from
            // the base64 text.
            ProfilePhoto = ((byte[])(results[2]));
            return ((int)(results[0]));
        }

        /// <summary>
        /// Begins the profile fetch for the given provider ID and token.
        /// </summary>
        public System.IAsyncResult BeginSynchronizeUserProfile(int UserServiceProviderId, string UserToken, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("SynchronizeUserProfile", new object[] {
                        UserServiceProviderId,
                        UserToken}, callback, asyncState);
        }
        
        /// <summary>
        /// Reads profile and photo from slots 1 and 2. Decoding follows the attributes on
        /// SynchronizeUserProfile, which EndInvoke finds through the same operation name.
        /// </summary>
        public int EndSynchronizeUserProfile(System.IAsyncResult asyncResult, out User UserProfile, out byte[] ProfilePhoto) {
            object[] results = this.EndInvoke(asyncResult);
            UserProfile = ((User)(results[1]));
            ProfilePhoto = ((byte[])(results[2]));
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Searches users with seventeen inputs, sent exactly in the listed order from SearchString
        /// to ItemsPerPage. The date bounds go as plain strings with no formatting here, and
        /// Proximity is a ProximityPoint object. The reply holds a page of User objects in slot 1
        /// and TotalSearchResultCount in slot 2.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.mobilejournal.example/SearchUsers", RequestNamespace="http://www.mobilejournal.example", ResponseNamespace="http://www.mobilejournal.example", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("ErrorCode")]
        public int SearchUsers(string SearchString, string Names, string MobileNumbers, int Gender, bool IncludeInterestsAndAbountMe, bool IncludeExtendedAttributes, string Country, string CityOrState, bool OnlyWithPhotos, string OnlyAgesFromDate, string OnlyAgesToDate, ProximityPoint Proximity, int Role, int SortBy, int SortOrder, int PageNumber, int ItemsPerPage, out User[] Users, out int TotalSearchResultCount) {
            // Values are matched to request elements by position, not by name, so this array must
            // mirror the parameter list.
            object[] results = this.Invoke("SearchUsers", new object[] {
                        SearchString,
                        Names,
                        MobileNumbers,
                        Gender,
                        IncludeInterestsAndAbountMe,
                        IncludeExtendedAttributes,
                        Country,
                        CityOrState,
                        OnlyWithPhotos,
                        OnlyAgesFromDate,
                        OnlyAgesToDate,
                        Proximity,
                        Role,
                        SortBy,
                        SortOrder,
                        PageNumber,
                        ItemsPerPage});
            Users = ((User[])(results[1]));
            TotalSearchResultCount = ((int)(results[2]));
            return ((int)(results[0]));
        }

        /// <summary>
        /// Same seventeen inputs, then callback and state; keep this list in step with SearchUsers.
        /// </summary>
        public System.IAsyncResult BeginSearchUsers(string SearchString, string Names, string MobileNumbers, int Gender, bool IncludeInterestsAndAbountMe, bool IncludeExtendedAttributes, string Country, string CityOrState, bool OnlyWithPhotos, string OnlyAgesFromDate, string OnlyAgesToDate, ProximityPoint Proximity, int Role, int SortBy, int SortOrder, int PageNumber, int ItemsPerPage, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("SearchUsers", new object[] {
                        SearchString,
                        Names,
                        MobileNumbers,
                        Gender,
                        IncludeInterestsAndAbountMe,
                        IncludeExtendedAttributes,
                        Country,
                        CityOrState,
                        OnlyWithPhotos,
                        OnlyAgesFromDate,
                        OnlyAgesToDate,
                        Proximity,
                        Role,
                        SortBy,
                        SortOrder,
                        PageNumber,
                        ItemsPerPage}, callback, asyncState);
        }
        
        /// <summary>
        /// The page of users and the total count come from slots 1 and 2.
        /// </summary>
        public int EndSearchUsers(System.IAsyncResult asyncResult, out User[] Users, out int TotalSearchResultCount) {
            object[] results = this.EndInvoke(asyncResult);
            Users = ((User[])(results[1]));
            TotalSearchResultCount = ((int)(results[2]));
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Publishes a Post. Unlike most calls, the token comes before the provider ID, and the
        /// argument array follows that order. ShowOnDashboard and ApplicationInfo are sent with it,
        /// and postId comes back in results[1].
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.mobilejournal.example/SendPost", RequestNamespace="http://www.mobilejournal.example", ResponseNamespace="http://www.mobilejournal.example", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("ErrorCode")]
        public int SendPost(string UserToken, int UserServiceProviderId, Post PostEntry, bool ShowOnDashboard, ApplicationInfo ApplicationInfo, out int postId) {
            object[] results = this.Invoke("SendPost", new object[] {
                        UserToken,
                        UserServiceProviderId,
                        PostEntry,
                        ShowOnDashboard,
                        ApplicationInfo});
            postId = ((int)(results[1]));
            return ((int)(results[0]));
        }

        /// <summary>
        /// Starts SendPost asynchronously, token first as in the blocking call.
        /// </summary>
        public System.IAsyncResult BeginSendPost(string UserToken, int UserServiceProviderId, Post PostEntry, bool ShowOnDashboard, ApplicationInfo ApplicationInfo, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("SendPost", new object[] {
                        UserToken,
                        UserServiceProviderId,
                        PostEntry,
                        ShowOnDashboard,
                        ApplicationInfo}, callback, asyncState);
        }
        
        /// <summary>
        /// Gives postId from slot 1 and returns the ErrorCode from slot 0.
        /// </summary>
        public int EndSendPost(System.IAsyncResult asyncResult, out int postId) {
            object[] results = this.EndInvoke(asyncResult);
            postId = ((int)(results[1]));
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Adds Comment to the post PostId as the signed-in user. Nothing but the ErrorCode
        /// returns, so only slot 0 of the reply is read.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.mobilejournal.example/SendComment", RequestNamespace="http://www.mobilejournal.example", ResponseNamespace="http://www.mobilejournal.example", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("ErrorCode")]
        public int SendComment(int UserServiceProviderId, string UserToken, int PostId, string Comment, ApplicationInfo ApplicationInfo) {
            object[] results = this.Invoke("SendComment", new object[] {
                        UserServiceProviderId,
                        UserToken,
                        PostId,
                        Comment,
                        ApplicationInfo});
            return ((int)(results[0]));
        }

        /// <summary>
        /// Asynchronous SendComment with the same five inputs.
        /// </summary>
        public System.IAsyncResult BeginSendComment(int UserServiceProviderId, string UserToken, int PostId, string Comment, ApplicationInfo ApplicationInfo, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("SendComment", new object[] {
                        UserServiceProviderId,
                        UserToken,
                        PostId,
                        Comment,
                        ApplicationInfo}, callback, asyncState);
        }
        
        /// <summary>
        /// Only the ErrorCode comes back; EndInvoke still rethrows a failed call.
        /// </summary>
        public int EndSendComment(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Needs no provider ID or token, only PostId and CommentSubject. The operation name
        /// SendCommentAnonmously is spelled as it stands and must match the server exactly, since
        /// it forms both the SOAP action and the request element.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.mobilejournal.example/SendCommentAnonmously", RequestNamespace="http://www.mobilejournal.example", ResponseNamespace="http://www.mobilejournal.example", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("ErrorCode")]
        public int SendCommentAnonmously(int PostId, string CommentSubject) {
            object[] results = this.Invoke("SendCommentAnonmously", new object[] {
                        PostId,
                        CommentSubject});
            return ((int)(results[0]));
        }

        /// <summary>
        /// Starts the anonymous comment call with the same two inputs.
        /// </summary>
        public System.IAsyncResult BeginSendCommentAnonmously(int PostId, string CommentSubject, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("SendCommentAnonmously", new object[] {
                        PostId,
                        CommentSubject}, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the ErrorCode from slot 0; there are no outputs.
        /// </summary>
        public int EndSendCommentAnonmously(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Sends a whole User object for the user identified by provider ID and token; only an
        /// ErrorCode returns.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.mobilejournal.example/UpdateUserProfile", RequestNamespace="http://www.mobilejournal.example", ResponseNamespace="http://www.mobilejournal.example", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("ErrorCode")]
        public int UpdateUserProfile(int UserServiceProviderId, string UserToken, User UserProfile) {
            object[] results = this.Invoke("UpdateUserProfile", new object[] {
                        UserServiceProviderId,
                        UserToken,
                        UserProfile});
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Begins the profile update with provider ID, token and the User object.
        /// </summary>
        public System.IAsyncResult BeginUpdateUserProfile(int UserServiceProviderId, string UserToken, User UserProfile, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("UpdateUserProfile", new object[] {
                        UserServiceProviderId,
                        UserToken,
                        UserProfile}, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the update's ErrorCode.
        /// </summary>
        public int EndUpdateUserProfile(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Uploads the photo as an Attachment object rather than a raw byte array, even though
        /// SynchronizeUserProfile hands the photo back as bytes. The reply is only an ErrorCode.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.mobilejournal.example/UpdateUserProfilePhoto", RequestNamespace="http://www.mobilejournal.example", ResponseNamespace="http://www.mobilejournal.example", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("ErrorCode")]
        public int UpdateUserProfilePhoto(int UserServiceProviderId, string UserToken, Attachment ProfilePhoto) {
            object[] results = this.Invoke("UpdateUserProfilePhoto", new object[] {
                        UserServiceProviderId,
                        UserToken,
                        ProfilePhoto});
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Asynchronous photo upload; the Attachment is serialized when the request is written.
        /// </summary>
        public System.IAsyncResult BeginUpdateUserProfilePhoto(int UserServiceProviderId, string UserToken, Attachment ProfilePhoto, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("UpdateUserProfilePhoto", new object[] {
                        UserServiceProviderId,
                        UserToken,
                        ProfilePhoto}, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the upload's ErrorCode.
        /// </summary>
        public int EndUpdateUserProfilePhoto(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Creates a blog from a name, title and description for the user identified by provider ID
        /// and token; results[1] is the Blog object. CreateNewBlog.Ok_Click treats a return of 0 as
        /// success and then reads the Id and Name of this Blog.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.mobilejournal.example/CreateBlog", RequestNamespace="http://www.mobilejournal.example", ResponseNamespace="http://www.mobilejournal.example", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("ErrorCode")]
        public int CreateBlog(int UserServiceProviderId, string UserToken, string BlogName, string BlogTitle, string BlogDescription, out Blog Blog) {
            object[] results = this.Invoke("CreateBlog", new object[] {
                        UserServiceProviderId,
                        UserToken,
                        BlogName,
                        BlogTitle,
                        BlogDescription});
            // The Blog is cast from slot 1 whatever the ErrorCode says; reading it is left to the
            // caller.
            Blog = ((Blog)(results[1]));
            return ((int)(results[0]));
        }

        /// <summary>
        /// Begins CreateBlog with the same five inputs.
        /// </summary>
        public System.IAsyncResult BeginCreateBlog(int UserServiceProviderId, string UserToken, string BlogName, string BlogTitle, string BlogDescription, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("CreateBlog", new object[] {
                        UserServiceProviderId,
                        UserToken,
                        BlogName,
                        BlogTitle,
                        BlogDescription}, callback, asyncState);
        }
        
        /// <summary>
        /// Reads the Blog from slot 1 and the ErrorCode from slot 0.
        /// </summary>
        public int EndCreateBlog(System.IAsyncResult asyncResult, out Blog Blog) {
            object[] results = this.EndInvoke(asyncResult);
            Blog = ((Blog)(results[1]));
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Deletes post PostId using an AuthenticationToken and no provider ID. The id comes first
        /// in the request, before the token.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.mobilejournal.example/DeletePost", RequestNamespace="http://www.mobilejournal.example", ResponseNamespace="http://www.mobilejournal.example", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("ErrorCode")]
        public int DeletePost(int PostId, string AuthenticationToken) {
            object[] results = this.Invoke("DeletePost", new object[] {
                        PostId,
                        AuthenticationToken});
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Begins the post deletion with id and token.
        /// </summary>
        public System.IAsyncResult BeginDeletePost(int PostId, string AuthenticationToken, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("DeletePost", new object[] {
                        PostId,
                        AuthenticationToken}, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the deletion's ErrorCode.
        /// </summary>
        public int EndDeletePost(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Same shape as DeletePost, for comment CommentId: id first, then AuthenticationToken, and
        /// an ErrorCode back.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.mobilejournal.example/DeleteComment", RequestNamespace="http://www.mobilejournal.example", ResponseNamespace="http://www.mobilejournal.example", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("ErrorCode")]
        public int DeleteComment(int CommentId, string AuthenticationToken) {
            object[] results = this.Invoke("DeleteComment", new object[] {
                        CommentId,
                        AuthenticationToken});
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Begins the comment deletion.
        /// </summary>
        public System.IAsyncResult BeginDeleteComment(int CommentId, string AuthenticationToken, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("DeleteComment", new object[] {
                        CommentId,
                        AuthenticationToken}, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the comment deletion's ErrorCode.
        /// </summary>
        public int EndDeleteComment(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Rewrites a post's visibility, title, body and tags in one call. PostId and
        /// AuthenticationToken come first, then the four values. tags is a single string here,
        /// unlike AddTagsToPost, which takes a string array.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.mobilejournal.example/UpdatePost", RequestNamespace="http://www.mobilejournal.example", ResponseNamespace="http://www.mobilejournal.example", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("ErrorCode")]
        public int UpdatePost(int PostId, string AuthenticationToken, int visibility, string title, string body, string tags) {
            object[] results = this.Invoke("UpdatePost", new object[] {
                        PostId,
                        AuthenticationToken,
                        visibility,
                        title,
                        body,
                        tags});
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Starts UpdatePost with the same six values in the same order.
        /// </summary>
        public System.IAsyncResult BeginUpdatePost(int PostId, string AuthenticationToken, int visibility, string title, string body, string tags, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("UpdatePost", new object[] {
                        PostId,
                        AuthenticationToken,
                        visibility,
                        title,
                        body,
                        tags}, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the ErrorCode only.
        /// </summary>
        public int EndUpdatePost(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Changes a blog account's Title and Description. The token leads, followed by
        /// BlogAccountId, and no provider ID is sent.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.mobilejournal.example/UpdateBlog", RequestNamespace="http://www.mobilejournal.example", ResponseNamespace="http://www.mobilejournal.example", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("ErrorCode")]
        public int UpdateBlog(string UserToken, int BlogAccountId, string Title, string Description) {
            object[] results = this.Invoke("UpdateBlog", new object[] {
                        UserToken,
                        BlogAccountId,
                        Title,
                        Description});
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Begins UpdateBlog with token, account id, title and description.
        /// </summary>
        public System.IAsyncResult BeginUpdateBlog(string UserToken, int BlogAccountId, string Title, string Description, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("UpdateBlog", new object[] {
                        UserToken,
                        BlogAccountId,
                        Title,
                        Description}, callback, asyncState);
        }
        
        /// <summary>
        /// Returns UpdateBlog's ErrorCode.
        /// </summary>
        public int EndUpdateBlog(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Looks a blog up by name and unpacks six outputs: results[1] BlogId, [2] OwenerId, [3]
        /// Title, [4] Description, [5] ProfilePhotoExists and [6] the Subscribers array.
        /// GetBlogInfobyid takes the id instead and has no BlogId output.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.mobilejournal.example/GetBlogInfo", RequestNamespace="http://www.mobilejournal.example", ResponseNamespace="http://www.mobilejournal.example", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("ErrorCode")]
        public int GetBlogInfo(string BlogName, out int BlogId, out int OwenerId, out string Title, out string Description, out bool ProfilePhotoExists, out ClientUserMini[] Subscribers) {
            object[] results = this.Invoke("GetBlogInfo", new object[] {
                        BlogName});
            BlogId = ((int)(results[1]));
            OwenerId = ((int)(results[2]));
            Title = ((string)(results[3]));
            Description = ((string)(results[4]));
            // Unboxing into bool and int requires these slots to hold exactly those types.
            ProfilePhotoExists = ((bool)(results[5]));
            Subscribers = ((ClientUserMini[])(results[6]));
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Begins the lookup with only the blog name.
        /// </summary>
        public System.IAsyncResult BeginGetBlogInfo(string BlogName, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetBlogInfo", new object[] {
                        BlogName}, callback, asyncState);
        }
        
        /// <summary>
        /// Same six slots as GetBlogInfo, unpacked once EndInvoke returns.
        /// </summary>
        public int EndGetBlogInfo(System.IAsyncResult asyncResult, out int BlogId, out int OwenerId, out string Title, out string Description, out bool ProfilePhotoExists, out ClientUserMini[] Subscribers) {
            object[] results = this.EndInvoke(asyncResult);
            BlogId = ((int)(results[1]));
            OwenerId = ((int)(results[2]));
            Title = ((string)(results[3]));
            Description = ((string)(results[4]));
            ProfilePhotoExists = ((bool)(results[5]));
            Subscribers = ((ClientUserMini[])(results[6]));
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Sends only a blog name; the ErrorCode is the whole answer.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.mobilejournal.example/ValidateBlog", RequestNamespace="http://www.mobilejournal.example", ResponseNamespace="http://www.mobilejournal.example", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("ErrorCode")]
        public int ValidateBlog(string BlogName) {
            object[] results = this.Invoke("ValidateBlog", new object[] {
                        BlogName});
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Starts the blog-name check asynchronously.
        /// </summary>
        public System.IAsyncResult BeginValidateBlog(string BlogName, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("ValidateBlog", new object[] {
                        BlogName}, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the check's ErrorCode.
        /// </summary>
        public int EndValidateBlog(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Returns six counts for one blog in slots 1 to 6: posts, videos, audios, images, generic
        /// and comments. The name starts lower-case and must stay so, since it is both the SOAP
        /// action and the request element name.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.mobilejournal.example/getPostMetrics", RequestNamespace="http://www.mobilejournal.example", ResponseNamespace="http://www.mobilejournal.example", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("ErrorCode")]
        public int getPostMetrics(int blogId, out int numberOfPosts, out int numberOfVideos, out int numberOfAudios, out int numberOfImages, out int numberOfGeneric, out int numberOfComments) {
            object[] results = this.Invoke("getPostMetrics", new object[] {
                        blogId});
            numberOfPosts = ((int)(results[1]));
            numberOfVideos = ((int)(results[2]));
            numberOfAudios = ((int)(results[3]));
            numberOfImages = ((int)(results[4]));
            numberOfGeneric = ((int)(results[5]));
            numberOfComments = ((int)(results[6]));
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// BegingetPostMetrics passes the lower-case operation name, which is how BeginInvoke finds
        /// getPostMetrics and its attributes.
        /// </summary>
        public System.IAsyncResult BegingetPostMetrics(int blogId, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getPostMetrics", new object[] {
                        blogId}, callback, asyncState);
        }
        
        /// <summary>
        /// Unpacks the six counts in the same order as getPostMetrics.
        /// </summary>
        public int EndgetPostMetrics(System.IAsyncResult asyncResult, out int numberOfPosts, out int numberOfVideos, out int numberOfAudios, out int numberOfImages, out int numberOfGeneric, out int numberOfComments) {
            object[] results = this.EndInvoke(asyncResult);
            numberOfPosts = ((int)(results[1]));
            numberOfVideos = ((int)(results[2]));
            numberOfAudios = ((int)(results[3]));
            numberOfImages = ((int)(results[4]));
            numberOfGeneric = ((int)(results[5]));
            numberOfComments = ((int)(results[6]));
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Takes no input and returns seven counts: users, posts, videos, audios, images, then
        /// comments before generics. This order differs from getPostMetrics, where generic comes
        /// before comments, so slot numbers cannot be shared between the two.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.mobilejournal.example/getSystemMetrics", RequestNamespace="http://www.mobilejournal.example", ResponseNamespace="http://www.mobilejournal.example", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("ErrorCode")]
        public int getSystemMetrics(out int numberOfUsers, out int numberOfPosts, out int numberOfVideos, out int numberOfAudios, out int numberOfImages, out int numberOfComments, out int numberOfGenerics) {
            object[] results = this.Invoke("getSystemMetrics", new object[0]);
            numberOfUsers = ((int)(results[1]));
            numberOfPosts = ((int)(results[2]));
            numberOfVideos = ((int)(results[3]));
            numberOfAudios = ((int)(results[4]));
            numberOfImages = ((int)(results[5]));
            numberOfComments = ((int)(results[6]));
            // Slot 7 is generics here, while comments sit in slot 6.
            numberOfGenerics = ((int)(results[7]));
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Starts the argument-free system metrics call.
        /// </summary>
        public System.IAsyncResult BegingetSystemMetrics(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getSystemMetrics", new object[0], callback, asyncState);
        }
        
        /// <summary>
        /// Slots 1 to 7 in the same order as getSystemMetrics: slot 6 comments, slot 7 generics.
        /// </summary>
        public int EndgetSystemMetrics(System.IAsyncResult asyncResult, out int numberOfUsers, out int numberOfPosts, out int numberOfVideos, out int numberOfAudios, out int numberOfImages, out int numberOfComments, out int numberOfGenerics) {
            object[] results = this.EndInvoke(asyncResult);
            numberOfUsers = ((int)(results[1]));
            numberOfPosts = ((int)(results[2]));
            numberOfVideos = ((int)(results[3]));
            numberOfAudios = ((int)(results[4]));
            numberOfImages = ((int)(results[5]));
            numberOfComments = ((int)(results[6]));
            numberOfGenerics = ((int)(results[7]));
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Subscribes the signed-in user to blog BlogId. SubscribtionType is a plain int here,
        /// while ChangeBlogAccountSubscriptionDelivary uses the SubscriptionType type.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.mobilejournal.example/SubscribeToBlog", RequestNamespace="http://www.mobilejournal.example", ResponseNamespace="http://www.mobilejournal.example", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("ErrorCode")]
        public int SubscribeToBlog(int UserServiceProviderId, string UserToken, int BlogId, int SubscribtionType) {
            object[] results = this.Invoke("SubscribeToBlog", new object[] {
                        UserServiceProviderId,
                        UserToken,
                        BlogId,
                        SubscribtionType});
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Begins the blog subscription with the same four inputs.
        /// </summary>
        public System.IAsyncResult BeginSubscribeToBlog(int UserServiceProviderId, string UserToken, int BlogId, int SubscribtionType, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("SubscribeToBlog", new object[] {
                        UserServiceProviderId,
                        UserToken,
                        BlogId,
                        SubscribtionType}, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the subscription's ErrorCode.
        /// </summary>
        public int EndSubscribeToBlog(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Same as SubscribeToBlog, but the user is named by Username and Password instead of a
        /// token, so no token is needed to make this call.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.mobilejournal.example/SubscribeToBlogUsingCredentials", RequestNamespace="http://www.mobilejournal.example", ResponseNamespace="http://www.mobilejournal.example", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("ErrorCode")]
        public int SubscribeToBlogUsingCredentials(int UserServiceProviderId, string Username, string Password, int BlogId, int SubscribtionType) {
            object[] results = this.Invoke("SubscribeToBlogUsingCredentials", new object[] {
                        UserServiceProviderId,
                        Username,
                        Password,
                        BlogId,
                        SubscribtionType});
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Begins the credential-based blog subscription.
        /// </summary>
        public System.IAsyncResult BeginSubscribeToBlogUsingCredentials(int UserServiceProviderId, string Username, string Password, int BlogId, int SubscribtionType, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("SubscribeToBlogUsingCredentials", new object[] {
                        UserServiceProviderId,
                        Username,
                        Password,
                        BlogId,
                        SubscribtionType}, callback, asyncState);
        }
        
        /// <summary>
        /// Returns its ErrorCode.
        /// </summary>
        public int EndSubscribeToBlogUsingCredentials(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Subscribes to a single post PostId with the same provider ID, token and int
        /// SubscribtionType as SubscribeToBlog.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.mobilejournal.example/SubscribeToPost", RequestNamespace="http://www.mobilejournal.example", ResponseNamespace="http://www.mobilejournal.example", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("ErrorCode")]
        public int SubscribeToPost(int UserServiceProviderId, string UserToken, int PostId, int SubscribtionType) {
            object[] results = this.Invoke("SubscribeToPost", new object[] {
                        UserServiceProviderId,
                        UserToken,
                        PostId,
                        SubscribtionType});
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Begins the post subscription.
        /// </summary>
        public System.IAsyncResult BeginSubscribeToPost(int UserServiceProviderId, string UserToken, int PostId, int SubscribtionType, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("SubscribeToPost", new object[] {
                        UserServiceProviderId,
                        UserToken,
                        PostId,
                        SubscribtionType}, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the post subscription's ErrorCode.
        /// </summary>
        public int EndSubscribeToPost(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Post counterpart of SubscribeToBlogUsingCredentials, with Username and Password in place
        /// of the token.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.mobilejournal.example/SubscribeToPostUsingCredentials", RequestNamespace="http://www.mobilejournal.example", ResponseNamespace="http://www.mobilejournal.example", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("ErrorCode")]
        public int SubscribeToPostUsingCredentials(int UserServiceProviderId, string Username, string Password, int PostId, int SubscribtionType) {
            object[] results = this.Invoke("SubscribeToPostUsingCredentials", new object[] {
                        UserServiceProviderId,
                        Username,
                        Password,
                        PostId,
                        SubscribtionType});
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Begins the credential-based post subscription.
        /// </summary>
        public System.IAsyncResult BeginSubscribeToPostUsingCredentials(int UserServiceProviderId, string Username, string Password, int PostId, int SubscribtionType, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("SubscribeToPostUsingCredentials", new object[] {
                        UserServiceProviderId,
                        Username,
                        Password,
                        PostId,
                        SubscribtionType}, callback, asyncState);
        }
        
        /// <summary>
        /// Returns its ErrorCode.
        /// </summary>
        public int EndSubscribeToPostUsingCredentials(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Ends the signed-in user's subscription to PostId. Three inputs, and nothing back beyond
        /// the ErrorCode.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.mobilejournal.example/UnsubscribeFromPost", RequestNamespace="http://www.mobilejournal.example", ResponseNamespace="http://www.mobilejournal.example", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("ErrorCode")]
        public int UnsubscribeFromPost(int UserServiceProviderId, string UserToken, int PostId) {
            object[] results = this.Invoke("UnsubscribeFromPost", new object[] {
                        UserServiceProviderId,
                        UserToken,
                        PostId});
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Begins the post unsubscription.
        /// </summary>
        public System.IAsyncResult BeginUnsubscribeFromPost(int UserServiceProviderId, string UserToken, int PostId, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("UnsubscribeFromPost", new object[] {
                        UserServiceProviderId,
                        UserToken,
                        PostId}, callback, asyncState);
        }
        
        /// <summary>
        /// Returns its ErrorCode.
        /// </summary>
        public int EndUnsubscribeFromPost(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Blog counterpart of UnsubscribeFromPost, keyed by BlogId.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.mobilejournal.example/UnsubscribeFromBlog", RequestNamespace="http://www.mobilejournal.example", ResponseNamespace="http://www.mobilejournal.example", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("ErrorCode")]
        public int UnsubscribeFromBlog(int UserServiceProviderId, string UserToken, int BlogId) {
            object[] results = this.Invoke("UnsubscribeFromBlog", new object[] {
                        UserServiceProviderId,
                        UserToken,
                        BlogId});
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Begins the blog unsubscription.
        /// </summary>
        public System.IAsyncResult BeginUnsubscribeFromBlog(int UserServiceProviderId, string UserToken, int BlogId, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("UnsubscribeFromBlog", new object[] {
                        UserServiceProviderId,
                        UserToken,
                        BlogId}, callback, asyncState);
        }
        
        /// <summary>
        /// Returns its ErrorCode.
        /// </summary>
        public int EndUnsubscribeFromBlog(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Deletes an attachment. The token comes first, and AttachmentId is a string, not an int
        /// like post and comment ids.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.mobilejournal.example/DeleteAttachment", RequestNamespace="http://www.mobilejournal.example", ResponseNamespace="http://www.mobilejournal.example", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("ErrorCode")]
        public int DeleteAttachment(string AuthenticationToken, string AttachmentId) {
            object[] results = this.Invoke("DeleteAttachment", new object[] {
                        AuthenticationToken,
                        AttachmentId});
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Begins the attachment deletion.
        /// </summary>
        public System.IAsyncResult BeginDeleteAttachment(string AuthenticationToken, string AttachmentId, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("DeleteAttachment", new object[] {
                        AuthenticationToken,
                        AttachmentId}, callback, asyncState);
        }
        
        /// <summary>
        /// Returns its ErrorCode.
        /// </summary>
        public int EndDeleteAttachment(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Deletes blog BlogId. Here the AuthenticationToken precedes the id, the reverse of
        /// DeletePost.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.mobilejournal.example/DeleteBlog", RequestNamespace="http://www.mobilejournal.example", ResponseNamespace="http://www.mobilejournal.example", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("ErrorCode")]
        public int DeleteBlog(string AuthenticationToken, int BlogId) {
            object[] results = this.Invoke("DeleteBlog", new object[] {
                        AuthenticationToken,
                        BlogId});
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Begins the blog deletion with token first.
        /// </summary>
        public System.IAsyncResult BeginDeleteBlog(string AuthenticationToken, int BlogId, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("DeleteBlog", new object[] {
                        AuthenticationToken,
                        BlogId}, callback, asyncState);
        }
        
        /// <summary>
        /// Returns its ErrorCode.
        /// </summary>
        public int EndDeleteBlog(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Sends a rate for attachment AttachmentId with no token or provider ID. The value goes
        /// out as given, with no range check here.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.mobilejournal.example/RateAttachment", RequestNamespace="http://www.mobilejournal.example", ResponseNamespace="http://www.mobilejournal.example", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("ErrorCode")]
        public int RateAttachment(string AttachmentId, int rate) {
            object[] results = this.Invoke("RateAttachment", new object[] {
                        AttachmentId,
                        rate});
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Begins the rating call.
        /// </summary>
        public System.IAsyncResult BeginRateAttachment(string AttachmentId, int rate, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("RateAttachment", new object[] {
                        AttachmentId,
                        rate}, callback, asyncState);
        }
        
        /// <summary>
        /// Returns its ErrorCode.
        /// </summary>
        public int EndRateAttachment(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Changes the password and receives a replacement token, UpdatedUserToken, in results[1].
        /// This method only hands it out and stores nothing, so any token the caller keeps
        /// elsewhere is left as it was.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.mobilejournal.example/UpdateUserPassword", RequestNamespace="http://www.mobilejournal.example", ResponseNamespace="http://www.mobilejournal.example", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("ErrorCode")]
        public int UpdateUserPassword(int UserServiceProviderId, int userId, string UserToken, string NewPassword, out string UpdatedUserToken) {
            object[] results = this.Invoke("UpdateUserPassword", new object[] {
                        UserServiceProviderId,
                        userId,
                        UserToken,
                        NewPassword});
            UpdatedUserToken = ((string)(results[1]));
            return ((int)(results[0]));
        }

        /// <summary>
        /// Begins the password change with the same four inputs.
        /// </summary>
        public System.IAsyncResult BeginUpdateUserPassword(int UserServiceProviderId, int userId, string UserToken, string NewPassword, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("UpdateUserPassword", new object[] {
                        UserServiceProviderId,
                        userId,
                        UserToken,
                        NewPassword}, callback, asyncState);
        }
        
        /// <summary>
        /// Gives the new token from slot 1 and the ErrorCode from slot 0.
        /// </summary>
        public int EndUpdateUserPassword(System.IAsyncResult asyncResult, out string UpdatedUserToken) {
            object[] results = this.EndInvoke(asyncResult);
            UpdatedUserToken = ((string)(results[1]));
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Lists the subscribers of PostId as ClientUserMini entries in results[1]; no token is
        /// sent.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.mobilejournal.example/ReturnPostSubscription", RequestNamespace="http://www.mobilejournal.example", ResponseNamespace="http://www.mobilejournal.example", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("ErrorCode")]
        public int ReturnPostSubscription(int PostId, out ClientUserMini[] Subscribers) {
            object[] results = this.Invoke("ReturnPostSubscription", new object[] {
                        PostId});
            Subscribers = ((ClientUserMini[])(results[1]));
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Begins the subscriber lookup for PostId.
        /// </summary>
        public System.IAsyncResult BeginReturnPostSubscription(int PostId, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("ReturnPostSubscription", new object[] {
                        PostId}, callback, asyncState);
        }
        
        /// <summary>
        /// Hands out the subscriber array from slot 1.
        /// </summary>
        public int EndReturnPostSubscription(System.IAsyncResult asyncResult, out ClientUserMini[] Subscribers) {
            object[] results = this.EndInvoke(asyncResult);
            Subscribers = ((ClientUserMini[])(results[1]));
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Deletes user userId. The first argument is named UserServiceManagerId here, but it is
        /// sent in the same leading position as the provider ID in other calls.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.mobilejournal.example/DeleteUser", RequestNamespace="http://www.mobilejournal.example", ResponseNamespace="http://www.mobilejournal.example", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("ErrorCode")]
        public int DeleteUser(int UserServiceManagerId, int userId, string UserToken) {
            object[] results = this.Invoke("DeleteUser", new object[] {
                        UserServiceManagerId,
                        userId,
                        UserToken});
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Begins the user deletion.
        /// </summary>
        public System.IAsyncResult BeginDeleteUser(int UserServiceManagerId, int userId, string UserToken, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("DeleteUser", new object[] {
                        UserServiceManagerId,
                        userId,
                        UserToken}, callback, asyncState);
        }
        
        /// <summary>
        /// Returns its ErrorCode.
        /// </summary>
        public int EndDeleteUser(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Searches posts with seventeen inputs, from SearchString to postContentType, sent in
        /// declared order. LocationList, TagList and BlogList are single strings, and the dates are
        /// plain text. The XmlArrayItem attribute makes each entry of the returned list a PostEntry
        /// element, read into the Post array in results[1]; TotalSearchResultCount is in
        /// results[2].
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.mobilejournal.example/PostSearch", RequestNamespace="http://www.mobilejournal.example", ResponseNamespace="http://www.mobilejournal.example", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("ErrorCode")]
        public int PostSearch(string SearchString, bool IncludeBody, bool IncludeComments, string LocationList, string TagList, bool UntaggedPostsOnly, string OnlyPostsFromDate, string OnlyPostsToDate, ProximityPoint Proximity, int SortBy, int SortOrder, int PageNumber, int ItemsPerPage, string BlogList, int PostVisibility, int PublishedPosts, int postContentType, [System.Xml.Serialization.XmlArrayItemAttribute("PostEntry")] out Post[] PostEntryList, out int TotalSearchResultCount) {
            // Position in this array decides which request element each value fills, so it must
            // mirror the parameter list.
            object[] results = this.Invoke("PostSearch", new object[] {
                        SearchString,
                        IncludeBody,
                        IncludeComments,
                        LocationList,
                        TagList,
                        UntaggedPostsOnly,
                        OnlyPostsFromDate,
                        OnlyPostsToDate,
                        Proximity,
                        SortBy,
                        SortOrder,
                        PageNumber,
                        ItemsPerPage,
                        BlogList,
                        PostVisibility,
                        PublishedPosts,
                        postContentType});
            PostEntryList = ((Post[])(results[1]));
            TotalSearchResultCount = ((int)(results[2]));
            return ((int)(results[0]));
        }

        /// <summary>
        /// Same seventeen inputs followed by callback and state; keep this in step with PostSearch.
        /// </summary>
        public System.IAsyncResult BeginPostSearch(string SearchString, bool IncludeBody, bool IncludeComments, string LocationList, string TagList, bool UntaggedPostsOnly, string OnlyPostsFromDate, string OnlyPostsToDate, ProximityPoint Proximity, int SortBy, int SortOrder, int PageNumber, int ItemsPerPage, string BlogList, int PostVisibility, int PublishedPosts, int postContentType, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("PostSearch", new object[] {
                        SearchString,
                        IncludeBody,
                        IncludeComments,
                        LocationList,
                        TagList,
                        UntaggedPostsOnly,
                        OnlyPostsFromDate,
                        OnlyPostsToDate,
                        Proximity,
                        SortBy,
                        SortOrder,
                        PageNumber,
                        ItemsPerPage,
                        BlogList,
                        PostVisibility,
                        PublishedPosts,
                        postContentType}, callback, asyncState);
        }
        
        /// <summary>
        /// The Post array and total count come from slots 1 and 2; element naming follows
        /// PostSearch's attributes.
        /// </summary>
        public int EndPostSearch(System.IAsyncResult asyncResult, out Post[] PostEntryList, out int TotalSearchResultCount) {
            object[] results = this.EndInvoke(asyncResult);
            PostEntryList = ((Post[])(results[1]));
            TotalSearchResultCount = ((int)(results[2]));
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Returns two arrays for a blog: Archives as DateTime values in results[1] and
        /// ArchivesCount as ints in results[2].
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.mobilejournal.example/GetBlogArchives", RequestNamespace="http://www.mobilejournal.example", ResponseNamespace="http://www.mobilejournal.example", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("ErrorCode")]
        public int GetBlogArchives(int BlogId, out System.DateTime[] Archives, out int[] ArchivesCount) {
            object[] results = this.Invoke("GetBlogArchives", new object[] {
                        BlogId});
            Archives = ((System.DateTime[])(results[1]));
            ArchivesCount = ((int[])(results[2]));
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Begins the archive lookup for BlogId.
        /// </summary>
        public System.IAsyncResult BeginGetBlogArchives(int BlogId, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetBlogArchives", new object[] {
                        BlogId}, callback, asyncState);
        }
        
        /// <summary>
        /// Unpacks both arrays from slots 1 and 2.
        /// </summary>
        public int EndGetBlogArchives(System.IAsyncResult asyncResult, out System.DateTime[] Archives, out int[] ArchivesCount) {
            object[] results = this.EndInvoke(asyncResult);
            Archives = ((System.DateTime[])(results[1]));
            ArchivesCount = ((int[])(results[2]));
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Adds the given tag strings to postId. The string array is written as a list of elements
        /// under the tags element.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.mobilejournal.example/AddTagsToPost", RequestNamespace="http://www.mobilejournal.example", ResponseNamespace="http://www.mobilejournal.example", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("ErrorCode")]
        public int AddTagsToPost(string AuthenticationToken, int postId, string[] tags) {
            object[] results = this.Invoke("AddTagsToPost", new object[] {
                        AuthenticationToken,
                        postId,
                        tags});
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Begins adding tags with the same three inputs.
        /// </summary>
        public System.IAsyncResult BeginAddTagsToPost(string AuthenticationToken, int postId, string[] tags, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("AddTagsToPost", new object[] {
                        AuthenticationToken,
                        postId,
                        tags}, callback, asyncState);
        }
        
        /// <summary>
        /// Returns its ErrorCode.
        /// </summary>
        public int EndAddTagsToPost(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Counterpart of AddTagsToPost with the same three inputs, removing the tags instead of
        /// adding them.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.mobilejournal.example/RemoveTagsFromPost", RequestNamespace="http://www.mobilejournal.example", ResponseNamespace="http://www.mobilejournal.example", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("ErrorCode")]
        public int RemoveTagsFromPost(string AuthenticationToken, int postId, string[] tags) {
            object[] results = this.Invoke("RemoveTagsFromPost", new object[] {
                        AuthenticationToken,
                        postId,
                        tags});
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Begins the tag removal.
        /// </summary>
        public System.IAsyncResult BeginRemoveTagsFromPost(string AuthenticationToken, int postId, string[] tags, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("RemoveTagsFromPost", new object[] {
                        AuthenticationToken,
                        postId,
                        tags}, callback, asyncState);
        }
        
        /// <summary>
        /// Returns its ErrorCode.
        /// </summary>
        public int EndRemoveTagsFromPost(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Takes a single MediaSearchCriteria object instead of a long argument list. results[1] is
        /// the AttachmentInfo array and results[2] the TotalSearchResultCount.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.mobilejournal.example/SearchAttachments", RequestNamespace="http://www.mobilejournal.example", ResponseNamespace="http://www.mobilejournal.example", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("ErrorCode")]
        public int SearchAttachments(MediaSearchCriteria criteria, out AttachmentInfo[] Attachments, out int TotalSearchResultCount) {
            object[] results = this.Invoke("SearchAttachments", new object[] {
                        criteria});
            Attachments = ((AttachmentInfo[])(results[1]));
            TotalSearchResultCount = ((int)(results[2]));
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Begins the attachment search with the criteria object.
        /// </summary>
        public System.IAsyncResult BeginSearchAttachments(MediaSearchCriteria criteria, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("SearchAttachments", new object[] {
                        criteria}, callback, asyncState);
        }
        
        /// <summary>
        /// Unpacks the attachments and the total from slots 1 and 2.
        /// </summary>
        public int EndSearchAttachments(System.IAsyncResult asyncResult, out AttachmentInfo[] Attachments, out int TotalSearchResultCount) {
            object[] results = this.EndInvoke(asyncResult);
            Attachments = ((AttachmentInfo[])(results[1]));
            TotalSearchResultCount = ((int)(results[2]));
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Publishes moblog moblogId using the AuthenticationToken and a TargetBlogPassword; only
        /// an ErrorCode comes back.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.mobilejournal.example/PublishMoblog", RequestNamespace="http://www.mobilejournal.example", ResponseNamespace="http://www.mobilejournal.example", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("ErrorCode")]
        public int PublishMoblog(int moblogId, string AuthenticationToken, string TargetBlogPassword) {
            object[] results = this.Invoke("PublishMoblog", new object[] {
                        moblogId,
                        AuthenticationToken,
                        TargetBlogPassword});
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Begins the publish call.
        /// </summary>
        public System.IAsyncResult BeginPublishMoblog(int moblogId, string AuthenticationToken, string TargetBlogPassword, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("PublishMoblog", new object[] {
                        moblogId,
                        AuthenticationToken,
                        TargetBlogPassword}, callback, asyncState);
        }
        
        /// <summary>
        /// Returns its ErrorCode.
        /// </summary>
        public int EndPublishMoblog(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Removes subscriber SubscriberId from moblogId. The token sent is named as the owner's,
        /// not the subscriber's.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.mobilejournal.example/UnsubscribeUserFromMoblog", RequestNamespace="http://www.mobilejournal.example", ResponseNamespace="http://www.mobilejournal.example", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("ErrorCode")]
        public int UnsubscribeUserFromMoblog(int UserServiceProvider, int SubscriberId, string OwnerAuthenticationToken, int moblogId) {
            object[] results = this.Invoke("UnsubscribeUserFromMoblog", new object[] {
                        UserServiceProvider,
                        SubscriberId,
                        OwnerAuthenticationToken,
                        moblogId});
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Begins the moblog unsubscription.
        /// </summary>
        public System.IAsyncResult BeginUnsubscribeUserFromMoblog(int UserServiceProvider, int SubscriberId, string OwnerAuthenticationToken, int moblogId, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("UnsubscribeUserFromMoblog", new object[] {
                        UserServiceProvider,
                        SubscriberId,
                        OwnerAuthenticationToken,
                        moblogId}, callback, asyncState);
        }
        
        /// <summary>
        /// Returns its ErrorCode.
        /// </summary>
        public int EndUnsubscribeUserFromMoblog(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Same inputs as UnsubscribeUserFromMoblog, with blogAccountId as the last value.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.mobilejournal.example/UnsubscribeUserFromBlogAccount", RequestNamespace="http://www.mobilejournal.example", ResponseNamespace="http://www.mobilejournal.example", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("ErrorCode")]
        public int UnsubscribeUserFromBlogAccount(int UserServiceProvider, int SubscriberId, string OwnerAuthenticationToken, int blogAccountId) {
            object[] results = this.Invoke("UnsubscribeUserFromBlogAccount", new object[] {
                        UserServiceProvider,
                        SubscriberId,
                        OwnerAuthenticationToken,
                        blogAccountId});
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Begins the blog-account unsubscription.
        /// </summary>
        public System.IAsyncResult BeginUnsubscribeUserFromBlogAccount(int UserServiceProvider, int SubscriberId, string OwnerAuthenticationToken, int blogAccountId, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("UnsubscribeUserFromBlogAccount", new object[] {
                        UserServiceProvider,
                        SubscriberId,
                        OwnerAuthenticationToken,
                        blogAccountId}, callback, asyncState);
        }
        
        /// <summary>
        /// Returns its ErrorCode.
        /// </summary>
        public int EndUnsubscribeUserFromBlogAccount(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Adds an array of Attachment objects to MoblogId. The array sits between the token and
        /// the id in the request.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.mobilejournal.example/AddMediaToMoblog", RequestNamespace="http://www.mobilejournal.example", ResponseNamespace="http://www.mobilejournal.example", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("ErrorCode")]
        public int AddMediaToMoblog(string AuthenticationToken, Attachment[] Attachments, int MoblogId) {
            object[] results = this.Invoke("AddMediaToMoblog", new object[] {
                        AuthenticationToken,
                        Attachments,
                        MoblogId});
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Begins the media upload; the attachments are serialized as the request is written.
        /// </summary>
        public System.IAsyncResult BeginAddMediaToMoblog(string AuthenticationToken, Attachment[] Attachments, int MoblogId, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("AddMediaToMoblog", new object[] {
                        AuthenticationToken,
                        Attachments,
                        MoblogId}, callback, asyncState);
        }
        
        /// <summary>
        /// Returns its ErrorCode.
        /// </summary>
        public int EndAddMediaToMoblog(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Returns the blog's tags as plain strings in results[1], unpaged. getBlogTags instead
        /// returns Tag objects with counts, page by page.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.mobilejournal.example/GetTagsPerBlog", RequestNamespace="http://www.mobilejournal.example", ResponseNamespace="http://www.mobilejournal.example", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("ErrorCode")]
        public int GetTagsPerBlog(int BlogId, out string[] Tags) {
            object[] results = this.Invoke("GetTagsPerBlog", new object[] {
                        BlogId});
            Tags = ((string[])(results[1]));
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Begins the tag lookup for BlogId.
        /// </summary>
        public System.IAsyncResult BeginGetTagsPerBlog(int BlogId, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetTagsPerBlog", new object[] {
                        BlogId}, callback, asyncState);
        }
        
        /// <summary>
        /// Hands out the tag strings from slot 1.
        /// </summary>
        public int EndGetTagsPerBlog(System.IAsyncResult asyncResult, out string[] Tags) {
            object[] results = this.EndInvoke(asyncResult);
            Tags = ((string[])(results[1]));
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Changes the delivery of a subscription to blogId. subscriptionType is the
        /// SubscriptionType enum, which the XML serializer writes by member name rather than by
        /// number. The token passed is named as the subscriber's.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.mobilejournal.example/ChangeBlogAccountSubscriptionDelivary", RequestNamespace="http://www.mobilejournal.example", ResponseNamespace="http://www.mobilejournal.example", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("ErrorCode")]
        public int ChangeBlogAccountSubscriptionDelivary(int UserManagerProviderId, int subscriberId, string SubscriberAthenticationToken, int blogId, SubscriptionType subscriptionType) {
            object[] results = this.Invoke("ChangeBlogAccountSubscriptionDelivary", new object[] {
                        UserManagerProviderId,
                        subscriberId,
                        SubscriberAthenticationToken,
                        blogId,
                        subscriptionType});
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Begins the delivery change with the same five inputs.
        /// </summary>
        public System.IAsyncResult BeginChangeBlogAccountSubscriptionDelivary(int UserManagerProviderId, int subscriberId, string SubscriberAthenticationToken, int blogId, SubscriptionType subscriptionType, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("ChangeBlogAccountSubscriptionDelivary", new object[] {
                        UserManagerProviderId,
                        subscriberId,
                        SubscriberAthenticationToken,
                        blogId,
                        subscriptionType}, callback, asyncState);
        }
        
        /// <summary>
        /// Returns its ErrorCode.
        /// </summary>
        public int EndChangeBlogAccountSubscriptionDelivary(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Sends only a Username; the ErrorCode is the only result.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.mobilejournal.example/ForgotPassword", RequestNamespace="http://www.mobilejournal.example", ResponseNamespace="http://www.mobilejournal.example", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("ErrorCode")]
        public int ForgotPassword(string Username) {
            object[] results = this.Invoke("ForgotPassword", new object[] {
                        Username});
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Begins the call with the username.
        /// </summary>
        public System.IAsyncResult BeginForgotPassword(string Username, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("ForgotPassword", new object[] {
                        Username}, callback, asyncState);
        }
        
        /// <summary>
        /// Returns its ErrorCode.
        /// </summary>
        public int EndForgotPassword(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Fetches one page of a blog's posts. PageNumber and ItemsPerPage pick the page;
        /// results[1] holds the Post array and results[2] TotalBlogPostsCount.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.mobilejournal.example/getBlogPostsComments", RequestNamespace="http://www.mobilejournal.example", ResponseNamespace="http://www.mobilejournal.example", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("ErrorCode")]
        public int getBlogPostsComments(int BlogId, int PageNumber, int ItemsPerPage, out Post[] BlogPosts, out int TotalBlogPostsCount) {
            object[] results = this.Invoke("getBlogPostsComments", new object[] {
                        BlogId,
                        PageNumber,
                        ItemsPerPage});
            BlogPosts = ((Post[])(results[1]));
            TotalBlogPostsCount = ((int)(results[2]));
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Begin method built on the lower-case operation name, like the other get calls.
        /// </summary>
        public System.IAsyncResult BegingetBlogPostsComments(int BlogId, int PageNumber, int ItemsPerPage, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getBlogPostsComments", new object[] {
                        BlogId,
                        PageNumber,
                        ItemsPerPage}, callback, asyncState);
        }
        
        /// <summary>
        /// Unpacks the page and the total from slots 1 and 2.
        /// </summary>
        public int EndgetBlogPostsComments(System.IAsyncResult asyncResult, out Post[] BlogPosts, out int TotalBlogPostsCount) {
            object[] results = this.EndInvoke(asyncResult);
            BlogPosts = ((Post[])(results[1]));
            TotalBlogPostsCount = ((int)(results[2]));
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Authenticated, paged call over a blog's posts. Provider ID and token come first, then
        /// BlogId, PageNumber and ItemsPerPage; results[1] is the Post array and results[2]
        /// TotalBlogPostsCount.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.mobilejournal.example/WhoIsLookingAtMyPosts", RequestNamespace="http://www.mobilejournal.example", ResponseNamespace="http://www.mobilejournal.example", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("ErrorCode")]
        public int WhoIsLookingAtMyPosts(int userProviderId, string AuthenticationToken, int BlogId, int PageNumber, int ItemsPerPage, out Post[] BlogPosts, out int TotalBlogPostsCount) {
            object[] results = this.Invoke("WhoIsLookingAtMyPosts", new object[] {
                        userProviderId,
                        AuthenticationToken,
                        BlogId,
                        PageNumber,
                        ItemsPerPage});
            BlogPosts = ((Post[])(results[1]));
            TotalBlogPostsCount = ((int)(results[2]));
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Begins the call with the same five inputs.
        /// </summary>
        public System.IAsyncResult BeginWhoIsLookingAtMyPosts(int userProviderId, string AuthenticationToken, int BlogId, int PageNumber, int ItemsPerPage, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("WhoIsLookingAtMyPosts", new object[] {
                        userProviderId,
                        AuthenticationToken,
                        BlogId,
                        PageNumber,
                        ItemsPerPage}, callback, asyncState);
        }
        
        /// <summary>
        /// Unpacks the posts and the total from slots 1 and 2.
        /// </summary>
        public int EndWhoIsLookingAtMyPosts(System.IAsyncResult asyncResult, out Post[] BlogPosts, out int TotalBlogPostsCount) {
            object[] results = this.EndInvoke(asyncResult);
            BlogPosts = ((Post[])(results[1]));
            TotalBlogPostsCount = ((int)(results[2]));
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Same five inputs as WhoIsLookingAtMyPosts, but results[1] is a ClientUserMini array of
        /// subscribers and results[2] TotalSearchResultCount.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.mobilejournal.example/WhoIsLookingAtMyBlog", RequestNamespace="http://www.mobilejournal.example", ResponseNamespace="http://www.mobilejournal.example", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("ErrorCode")]
        public int WhoIsLookingAtMyBlog(int userProviderId, string AuthenticationToken, int BlogId, int PageNumber, int ItemsPerPage, out ClientUserMini[] Subscribers, out int TotalSearchResultCount) {
            object[] results = this.Invoke("WhoIsLookingAtMyBlog", new object[] {
                        userProviderId,
                        AuthenticationToken,
                        BlogId,
                        PageNumber,
                        ItemsPerPage});
            Subscribers = ((ClientUserMini[])(results[1]));
            TotalSearchResultCount = ((int)(results[2]));
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Begins the subscriber page request.
        /// </summary>
        public System.IAsyncResult BeginWhoIsLookingAtMyBlog(int userProviderId, string AuthenticationToken, int BlogId, int PageNumber, int ItemsPerPage, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("WhoIsLookingAtMyBlog", new object[] {
                        userProviderId,
                        AuthenticationToken,
                        BlogId,
                        PageNumber,
                        ItemsPerPage}, callback, asyncState);
        }
        
        /// <summary>
        /// Unpacks the subscribers and the total from slots 1 and 2.
        /// </summary>
        public int EndWhoIsLookingAtMyBlog(System.IAsyncResult asyncResult, out ClientUserMini[] Subscribers, out int TotalSearchResultCount) {
            object[] results = this.EndInvoke(asyncResult);
            Subscribers = ((ClientUserMini[])(results[1]));
            TotalSearchResultCount = ((int)(results[2]));
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Returns the SubscriptionInfo array for UserId in results[1]. It takes no page arguments,
        /// unlike PostsIAMLookingAt.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.mobilejournal.example/BlogsIAMLookingAt", RequestNamespace="http://www.mobilejournal.example", ResponseNamespace="http://www.mobilejournal.example", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("ErrorCode")]
        public int BlogsIAMLookingAt(int UserServiceProvider, string AuthenticationToken, int UserId, out SubscriptionInfo[] BlogSubscriptions) {
            object[] results = this.Invoke("BlogsIAMLookingAt", new object[] {
                        UserServiceProvider,
                        AuthenticationToken,
                        UserId});
            BlogSubscriptions = ((SubscriptionInfo[])(results[1]));
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Begins the subscription list request.
        /// </summary>
        public System.IAsyncResult BeginBlogsIAMLookingAt(int UserServiceProvider, string AuthenticationToken, int UserId, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("BlogsIAMLookingAt", new object[] {
                        UserServiceProvider,
                        AuthenticationToken,
                        UserId}, callback, asyncState);
        }
        
        /// <summary>
        /// Hands out the SubscriptionInfo array from slot 1.
        /// </summary>
        public int EndBlogsIAMLookingAt(System.IAsyncResult asyncResult, out SubscriptionInfo[] BlogSubscriptions) {
            object[] results = this.EndInvoke(asyncResult);
            BlogSubscriptions = ((SubscriptionInfo[])(results[1]));
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Paged counterpart for posts: results[1] is the Post array and results[2]
        /// TotalNumberOfPosts.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.mobilejournal.example/PostsIAMLookingAt", RequestNamespace="http://www.mobilejournal.example", ResponseNamespace="http://www.mobilejournal.example", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("ErrorCode")]
        public int PostsIAMLookingAt(int UserServiceProvider, string AuthenticationToken, int UserId, int PageNumber, int ItemsPerPage, out Post[] PostEntryList, out int TotalNumberOfPosts) {
            object[] results = this.Invoke("PostsIAMLookingAt", new object[] {
                        UserServiceProvider,
                        AuthenticationToken,
                        UserId,
                        PageNumber,
                        ItemsPerPage});
            PostEntryList = ((Post[])(results[1]));
            TotalNumberOfPosts = ((int)(results[2]));
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Begins the paged request with the same five inputs.
        /// </summary>
        public System.IAsyncResult BeginPostsIAMLookingAt(int UserServiceProvider, string AuthenticationToken, int UserId, int PageNumber, int ItemsPerPage, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("PostsIAMLookingAt", new object[] {
                        UserServiceProvider,
                        AuthenticationToken,
                        UserId,
                        PageNumber,
                        ItemsPerPage}, callback, asyncState);
        }
        
        /// <summary>
        /// Unpacks the posts and TotalNumberOfPosts from slots 1 and 2.
        /// </summary>
        public int EndPostsIAMLookingAt(System.IAsyncResult asyncResult, out Post[] PostEntryList, out int TotalNumberOfPosts) {
            object[] results = this.EndInvoke(asyncResult);
            PostEntryList = ((Post[])(results[1]));
            TotalNumberOfPosts = ((int)(results[2]));
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Maps a title to an attachment id, returned as a string in results[1]. That is the same
        /// string form that DeleteAttachment and RateAttachment take.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.mobilejournal.example/GetAttachmentIdByTitle", RequestNamespace="http://www.mobilejournal.example", ResponseNamespace="http://www.mobilejournal.example", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("ErrorCode")]
        public int GetAttachmentIdByTitle(string title, out string Id) {
            object[] results = this.Invoke("GetAttachmentIdByTitle", new object[] {
                        title});
            Id = ((string)(results[1]));
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Begins the title lookup.
        /// </summary>
        public System.IAsyncResult BeginGetAttachmentIdByTitle(string title, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetAttachmentIdByTitle", new object[] {
                        title}, callback, asyncState);
        }
        
        /// <summary>
        /// Gives the id string from slot 1.
        /// </summary>
        public int EndGetAttachmentIdByTitle(System.IAsyncResult asyncResult, out string Id) {
            object[] results = this.EndInvoke(asyncResult);
            Id = ((string)(results[1]));
            return ((int)(results[0]));
        }

        /// <summary>
        /// No input; results[1] is a string array named dataLayerSessions.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.mobilejournal.example/GetDataLayerOpenedSessions", RequestNamespace="http://www.mobilejournal.example", ResponseNamespace="http://www.mobilejournal.example", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("ErrorCode")]
        public int GetDataLayerOpenedSessions(out string[] dataLayerSessions) {
            object[] results = this.Invoke("GetDataLayerOpenedSessions", new object[0]);
            dataLayerSessions = ((string[])(results[1]));
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Begins the argument-free session query.
        /// </summary>
        public System.IAsyncResult BeginGetDataLayerOpenedSessions(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetDataLayerOpenedSessions", new object[0], callback, asyncState);
        }
        
        /// <summary>
        /// Hands out the string array from slot 1.
        /// </summary>
        public int EndGetDataLayerOpenedSessions(System.IAsyncResult asyncResult, out string[] dataLayerSessions) {
            object[] results = this.EndInvoke(asyncResult);
            dataLayerSessions = ((string[])(results[1]));
            return ((int)(results[0]));
        }

        /// <summary>
        /// No input and no outputs; the ErrorCode is the whole reply.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.mobilejournal.example/killOrphanSessions", RequestNamespace="http://www.mobilejournal.example", ResponseNamespace="http://www.mobilejournal.example", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("ErrorCode")]
        public int killOrphanSessions() {
            object[] results = this.Invoke("killOrphanSessions", new object[0]);
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Begins the argument-free call.
        /// </summary>
        public System.IAsyncResult BeginkillOrphanSessions(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("killOrphanSessions", new object[0], callback, asyncState);
        }
        
        /// <summary>
        /// Returns its ErrorCode.
        /// </summary>
        public int EndkillOrphanSessions(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Pages through all tags. results[1] is a Tag array and results[2] an int array named
        /// numberOfAssociatedPosts, returned as two separate arrays.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.mobilejournal.example/getSystemTags", RequestNamespace="http://www.mobilejournal.example", ResponseNamespace="http://www.mobilejournal.example", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("ErrorCode")]
        public int getSystemTags(int pageNumber, int ItemsPerPage, out Tag[] tags, out int[] numberOfAssociatedPosts) {
            object[] results = this.Invoke("getSystemTags", new object[] {
                        pageNumber,
                        ItemsPerPage});
            tags = ((Tag[])(results[1]));
            numberOfAssociatedPosts = ((int[])(results[2]));
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Begins the paged tag request.
        /// </summary>
        public System.IAsyncResult BegingetSystemTags(int pageNumber, int ItemsPerPage, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getSystemTags", new object[] {
                        pageNumber,
                        ItemsPerPage}, callback, asyncState);
        }
        
        /// <summary>
        /// Unpacks both arrays from slots 1 and 2.
        /// </summary>
        public int EndgetSystemTags(System.IAsyncResult asyncResult, out Tag[] tags, out int[] numberOfAssociatedPosts) {
            object[] results = this.EndInvoke(asyncResult);
            tags = ((Tag[])(results[1]));
            numberOfAssociatedPosts = ((int[])(results[2]));
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Same outputs as getSystemTags, for blogId only, with the same two page arguments after
        /// it.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.mobilejournal.example/getBlogTags", RequestNamespace="http://www.mobilejournal.example", ResponseNamespace="http://www.mobilejournal.example", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("ErrorCode")]
        public int getBlogTags(int blogId, int pageNumber, int ItemsPerPage, out Tag[] tags, out int[] numberOfAssociatedPosts) {
            object[] results = this.Invoke("getBlogTags", new object[] {
                        blogId,
                        pageNumber,
                        ItemsPerPage});
            tags = ((Tag[])(results[1]));
            numberOfAssociatedPosts = ((int[])(results[2]));
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Begins the blog tag request.
        /// </summary>
        public System.IAsyncResult BegingetBlogTags(int blogId, int pageNumber, int ItemsPerPage, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getBlogTags", new object[] {
                        blogId,
                        pageNumber,
                        ItemsPerPage}, callback, asyncState);
        }
        
        /// <summary>
        /// Unpacks both arrays from slots 1 and 2.
        /// </summary>
        public int EndgetBlogTags(System.IAsyncResult asyncResult, out Tag[] tags, out int[] numberOfAssociatedPosts) {
            object[] results = this.EndInvoke(asyncResult);
            tags = ((Tag[])(results[1]));
            numberOfAssociatedPosts = ((int[])(results[2]));
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Marks PostId as featured. The first parameter is spelled UserSeviceProviderId but is
        /// sent in the usual leading provider-ID position.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.mobilejournal.example/SetPostAsFeatured", RequestNamespace="http://www.mobilejournal.example", ResponseNamespace="http://www.mobilejournal.example", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("ErrorCode")]
        public int SetPostAsFeatured(int UserSeviceProviderId, string UserToken, int PostId) {
            object[] results = this.Invoke("SetPostAsFeatured", new object[] {
                        UserSeviceProviderId,
                        UserToken,
                        PostId});
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Begins the call with the same three inputs.
        /// </summary>
        public System.IAsyncResult BeginSetPostAsFeatured(int UserSeviceProviderId, string UserToken, int PostId, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("SetPostAsFeatured", new object[] {
                        UserSeviceProviderId,
                        UserToken,
                        PostId}, callback, asyncState);
        }
        
        /// <summary>
        /// Returns its ErrorCode.
        /// </summary>
        public int EndSetPostAsFeatured(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Sends Message to the user named Username, with the sender's provider ID, token and
        /// ApplicationInfo; only an ErrorCode returns.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.mobilejournal.example/SendMessage", RequestNamespace="http://www.mobilejournal.example", ResponseNamespace="http://www.mobilejournal.example", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("ErrorCode")]
        public int SendMessage(int UserServiceProviderId, string UserToken, string Username, string Message, ApplicationInfo ApplicationInfo) {
            object[] results = this.Invoke("SendMessage", new object[] {
                        UserServiceProviderId,
                        UserToken,
                        Username,
                        Message,
                        ApplicationInfo});
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Begins sending the message with the same five inputs.
        /// </summary>
        public System.IAsyncResult BeginSendMessage(int UserServiceProviderId, string UserToken, string Username, string Message, ApplicationInfo ApplicationInfo, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("SendMessage", new object[] {
                        UserServiceProviderId,
                        UserToken,
                        Username,
                        Message,
                        ApplicationInfo}, callback, asyncState);
        }
        
        /// <summary>
        /// Returns its ErrorCode.
        /// </summary>
        public int EndSendMessage(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Removes message messageId for the user identified by provider ID and token.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.mobilejournal.example/RemoveMessageFromUser", RequestNamespace="http://www.mobilejournal.example", ResponseNamespace="http://www.mobilejournal.example", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("ErrorCode")]
        public int RemoveMessageFromUser(int userServiceProviderId, string AuthenticationToken, int messageId) {
            object[] results = this.Invoke("RemoveMessageFromUser", new object[] {
                        userServiceProviderId,
                        AuthenticationToken,
                        messageId});
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Begins the message removal.
        /// </summary>
        public System.IAsyncResult BeginRemoveMessageFromUser(int userServiceProviderId, string AuthenticationToken, int messageId, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("RemoveMessageFromUser", new object[] {
                        userServiceProviderId,
                        AuthenticationToken,
                        messageId}, callback, asyncState);
        }
        
        /// <summary>
        /// Returns its ErrorCode.
        /// </summary>
        public int EndRemoveMessageFromUser(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// The only operation here that returns a bool and lacks the ErrorCode return attribute, so
        /// its result is read from the serializer's default result element. It takes no inputs.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.mobilejournal.example/SetAllowUnsafeHeaderParsing20", RequestNamespace="http://www.mobilejournal.example", ResponseNamespace="http://www.mobilejournal.example", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool SetAllowUnsafeHeaderParsing20() {
            object[] results = this.Invoke("SetAllowUnsafeHeaderParsing20", new object[0]);
            return ((bool)(results[0]));
        }
        
        /// <summary>
        /// Begins the argument-free call.
        /// </summary>
        public System.IAsyncResult BeginSetAllowUnsafeHeaderParsing20(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("SetAllowUnsafeHeaderParsing20", new object[0], callback, asyncState);
        }
        
        /// <summary>
        /// Unboxes slot 0 as bool, not int.
        /// </summary>
        public bool EndSetAllowUnsafeHeaderParsing20(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((bool)(results[0]));
        }

        /// <summary>
        /// Looks a blog up by numeric id. With no BlogId output the slots run [1] OwenerId, [2]
        /// Title, [3] Description, [4] ProfilePhotoExists and [5] Subscribers, one lower than in
        /// GetBlogInfo.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.mobilejournal.example/GetBlogInfobyid", RequestNamespace="http://www.mobilejournal.example", ResponseNamespace="http://www.mobilejournal.example", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("ErrorCode")]
        public int GetBlogInfobyid(int id, out int OwenerId, out string Title, out string Description, out bool ProfilePhotoExists, out ClientUserMini[] Subscribers) {
            object[] results = this.Invoke("GetBlogInfobyid", new object[] {
                        id});
            OwenerId = ((int)(results[1]));
            Title = ((string)(results[2]));
            Description = ((string)(results[3]));
            ProfilePhotoExists = ((bool)(results[4]));
            Subscribers = ((ClientUserMini[])(results[5]));
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Begins the lookup with the id only.
        /// </summary>
        public System.IAsyncResult BeginGetBlogInfobyid(int id, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetBlogInfobyid", new object[] {
                        id}, callback, asyncState);
        }
        
        /// <summary>
        /// Unpacks the same five slots as GetBlogInfobyid.
        /// </summary>
        public int EndGetBlogInfobyid(System.IAsyncResult asyncResult, out int OwenerId, out string Title, out string Description, out bool ProfilePhotoExists, out ClientUserMini[] Subscribers) {
            object[] results = this.EndInvoke(asyncResult);
            OwenerId = ((int)(results[1]));
            Title = ((string)(results[2]));
            Description = ((string)(results[3]));
            ProfilePhotoExists = ((bool)(results[4]));
            Subscribers = ((ClientUserMini[])(results[5]));
            return ((int)(results[0]));
        }

        /// <summary>
        /// Sends applicationId and the version string. results[1] is newBuildExists, results[2]
        /// newApplicationVersion and results[3] applicationSize.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.mobilejournal.example/checkForUpdatedClientVersion", RequestNamespace="http://www.mobilejournal.example", ResponseNamespace="http://www.mobilejournal.example", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("ErrorCode")]
        public int checkForUpdatedClientVersion(int applicationId, string applicationVersion, out bool newBuildExists, out string newApplicationVersion, out int applicationSize) {
            object[] results = this.Invoke("checkForUpdatedClientVersion", new object[] {
                        applicationId,
                        applicationVersion});
            newBuildExists = ((bool)(results[1]));
            newApplicationVersion = ((string)(results[2]));
            applicationSize = ((int)(results[3]));
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Begins the version check.
        /// </summary>
        public System.IAsyncResult BegincheckForUpdatedClientVersion(int applicationId, string applicationVersion, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("checkForUpdatedClientVersion", new object[] {
                        applicationId,
                        applicationVersion}, callback, asyncState);
        }
        
        /// <summary>
        /// Unpacks the three outputs from slots 1 to 3.
        /// </summary>
        public int EndcheckForUpdatedClientVersion(System.IAsyncResult asyncResult, out bool newBuildExists, out string newApplicationVersion, out int applicationSize) {
            object[] results = this.EndInvoke(asyncResult);
            newBuildExists = ((bool)(results[1]));
            newApplicationVersion = ((string)(results[2]));
            applicationSize = ((int)(results[3]));
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Fetches one post. The four booleans choose whether attachments, comments, subscribers
        /// and the parent blog's subscribers are included, and results[1] is the Post.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.mobilejournal.example/GetPost", RequestNamespace="http://www.mobilejournal.example", ResponseNamespace="http://www.mobilejournal.example", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("ErrorCode")]
        public int GetPost(int PostId, bool includeAttachments, bool includeComments, bool includeSubscribers, bool includeparentblogSubscribers, out Post post) {
            object[] results = this.Invoke("GetPost", new object[] {
                        PostId,
                        includeAttachments,
                        includeComments,
                        includeSubscribers,
                        includeparentblogSubscribers});
            post = ((Post)(results[1]));
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Begins the post fetch with the id and the four flags.
        /// </summary>
        public System.IAsyncResult BeginGetPost(int PostId, bool includeAttachments, bool includeComments, bool includeSubscribers, bool includeparentblogSubscribers, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetPost", new object[] {
                        PostId,
                        includeAttachments,
                        includeComments,
                        includeSubscribers,
                        includeparentblogSubscribers}, callback, asyncState);
        }
        
        /// <summary>
        /// Gives the Post from slot 1.
        /// </summary>
        public int EndGetPost(System.IAsyncResult asyncResult, out Post post) {
            object[] results = this.EndInvoke(asyncResult);
            post = ((Post)(results[1]));
            return ((int)(results[0]));
        }

        /// <summary>
        /// Checks a Username and returns only an ErrorCode.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.mobilejournal.example/ValidateUsername", RequestNamespace="http://www.mobilejournal.example", ResponseNamespace="http://www.mobilejournal.example", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("ErrorCode")]
        public int ValidateUsername(string Username) {
            object[] results = this.Invoke("ValidateUsername", new object[] {
                        Username});
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Begins the username check.
        /// </summary>
        public System.IAsyncResult BeginValidateUsername(string Username, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("ValidateUsername", new object[] {
                        Username}, callback, asyncState);
        }
        
        /// <summary>
        /// Returns its ErrorCode.
        /// </summary>
        public int EndValidateUsername(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((int)(results[0]));
        }
    }
}
