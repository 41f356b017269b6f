/*
 * Declares the enumerations and the small site record shared by the program. None of these types
 * carries any logic.
 */
using System.Xml.Serialization;

namespace PicoBlogger
{
    public enum InputMode
    {
        Spell,
        T9,
        Numbers,
        Text
    }

    /// <summary>
    /// Every member except Text is a distinct single bit, so members can be OR-ed together. Text is
    /// zero, so masking any value with Text always yields zero.
    /// </summary>
    public enum ThumbnailType
    {
        Text = 0,
        Photo = 0x1,
        Video = 0x2,
        Audio = 0x4,
        Sis = 0x8,
        Generic = 0x10
    }

    /// <summary>
    /// Which folder a file name is looked up in; PicoDB.GetPath keeps every file in the program's folder.
    /// </summary>
    public enum checkFolder
    {
        Main,
        My
    }

    public enum blogAccountParent
    {
        NewPost,
        ViewBlogs,
        MyFans
    }

    /// <summary>
    /// Values are neither contiguous nor in order. Each member needs its own number, because two
    /// members with the same value would compare equal.
    /// </summary>
    public enum ProcessPorts
    {
        FinishGetImagePort = 15016,
        GetImagePort = 15015,
        GetPostData = 15017,
        ProgressSendingData = 15021,
        MainApp = 15032,
        Signout = 15029,
        StopDownloading = 15030,
        RemoveDownloading = 15031,
        ProgressDownLoad = 15023,
        DownLoadRuning = 15037,
        GetDownLoadData = 15038,
        SettingChanged = 15040,
        DeleteSavedPosts = 15034,
        StopRunningPost = 15041
    }

    public struct Sites
    {
        public int SiteID;
        public string SiteName;
        public bool Edited;
    }

}
