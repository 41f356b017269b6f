/*
 * Plain data holders: each class has only public fields, with no methods or constructors. They
 * carry posts, attachments, comments, downloads, page labels, blog identity, a login pair and post
 * upload data. Field names are used as spelled.
 */
namespace PicoBlogger
{
    using MTAThread = System.MTAThreadAttribute;
    using System;
    using System.Web.Services.Protocols;
    using System.Drawing;
    using System.Collections;

    public class PostInfo
    {
        public int ID;
        public String Title;
        public String Content;
        public System.DateTime Date;
        public int Status;
    }

    /// <summary>
    /// The three lists are created with each instance, so they start empty rather than null.
    /// ArrayList does not fix what type their elements are.
    /// </summary>
    public class PostEntry
    {
        public int id;
        public string titel;
        public DateTime creationTime;
        public int contentType;
        public int targetBlogId;
        public int commentsCount;
        public int attachmentCount;
        public string thumbnailId;

        public bool Published;
        public long size;
        public ArrayList attachmentList = new ArrayList();
        public ArrayList commentList = new ArrayList();
        public ArrayList tagsList = new ArrayList();
        public string AuthorName;
        public string AuthorId;
        public string body;
    }

    public class AttachmentInfo
    {
        public string attachId;
        public int contentType;
        public int views;
        public int rate;
        public int size;
        public string ext;
        public string titel;
        public string creationTime;
        public string state;
        public int width;
        public int height;
    }

    public class CommentInfo
    {
        public int commentId;
        public string content;
        public DateTime creationTime;
        public int postId;
        public string postTitel;
        public int authorId;
        public string authorUserName;
        public int profilePhotoExists;
        public string PostThumbnailPath;
        public int ContentType;
        public int PostAuthorID;
    }

    public class DownLoadInfo
    {
        public string attachId;
        public int contentType;
        public string attachTitel;
        public long attachSize;
        public string creationTime;
        public string attachExt;
        public string status;
        public int postId;
    }

    public class PageNumber
    {
        public string text;
        public bool selected;
        public Point startPostion;
        public Point endPostion;
    }

    /// <summary>
    /// BlogAccounts fills only blogUserName and blogId when it opens the viewer; the other fields
    /// keep their defaults of null, 0 and false.
    /// </summary>
    public class UserBlogInfo
    {
        public string blogUserName;
        public int blogId;
        public int blogUserId;
        public string Title;
        public string description;
        public bool photoExist;
    }

    public class miniUser
    {
        public string UserName;
        public string Password;
    }

    /// <summary>
    /// Unlike in PostEntry, these ArrayList fields have no initializer, so they are null until
    /// something assigns them.
    /// </summary>
    public class UserPostInfo
    {
        public int index;
        public string titel;
        public string body;
        public string tags;
        public string creationTime;
        public int targetBlogID;
        public string targetBlogPass;
        public bool published;
        public bool showOnPico;
        public string sizeString;
        public ArrayList attachmentPaths;
        public ArrayList attachmentInfo;
        public ArrayList mimeTypes;
        public string state;
        public ThumbnailType postType;
    }
}
