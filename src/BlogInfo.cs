/*
 * Bundles one blog account's identifiers, address, host and sign-in strings as a plain value with
 * public fields.
 */
namespace PicoBlogger
{
    public struct BlogInfo
    {
        public int BlogID;
        public string BlogName;
        public string BlogURL;
        public string SiteUserName;
        public string SitePassword;
        public string HostName;
        public int BlogServiceProviderID;
        public string Password;
    }
}
